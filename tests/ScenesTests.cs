/*
 * Checks scene routing by PROCESS. Loaded writes PROCESS, builds the loading room, runs one frame,
 * asserts the music played once and returns the active scene's name. The other tests cover the
 * hall progress manager fading entries and delaying the waiting room, and exits loading a scene on
 * the player's contact.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ScenesTests : Scene
{
	static string Loaded (float process)
	{
		PlayerPrefs.SetFloat ("PROCESS", process);
		AudioSource music = Room.Loading ();
		Host.Frame (0.02f);
		Assert.Equal ("Music", music.Played.Single ().name);
		return SceneManager.GetActiveScene ().name;
	}

	[Fact]
	public void Loading_starts_the_music_and_opens_the_room_that_PROCESS_names ()
	{
		Assert.Equal ("4.SECOND_STAGE", Loaded (2.4f));
	}

	[Fact]
	public void Loading_routes_a_finished_halls_exact_value_before_the_ranges ()
	{
		// 2.41 opens a different scene than 2.4, so that exact value is matched before any range.
		Assert.Equal ("BASE_08_TO_01_VER2", Loaded (2.41f));
	}

	[Fact]
	public void Hall_progress_fades_in_the_finished_hall_hides_later_ones_and_opens_the_waiting_room_after_a_second ()
	{
		PlayerPrefs.SetFloat ("PROCESS", 2.41f);
		GameObject[] entries = new GameObject[8];
		for (int i = 0; i < entries.Length; i++)
		{
			entries [i] = new GameObject ("Hall " + i);
			entries [i].AddComponent<UISprite> ().alpha = 0f;
			entries [i].AddComponent<TweenAlpha> ().enabled = false;
		}
		Process_scene_manager_script halls = Room.Add<Process_scene_manager_script> ("Process_manager");
		halls.Process_in = entries;
		Host.Run (1f, 0.25f);

		// At PROCESS 2.41, hall 1 fades in to full alpha, hall 0 stays visible at alpha 0, and
		// halls 2 to 7 are hidden.
		Assert.Equal (1f, entries [1].GetComponent<UISprite> ().alpha);
		Assert.Equal (0f, entries [0].GetComponent<UISprite> ().alpha);
		Assert.True (entries [0].GetComponent<UISprite> ().enabled);
		Assert.All (entries.Skip (2), entry => Assert.False (entry.GetComponent<UISprite> ().enabled));

		halls.Go_Waiting_Room ();
		Host.Frame (0.5f);
		// Half a second after Go_Waiting_Room nothing is loaded yet; the room opens after the full
		// second.
		Assert.Equal ("", SceneManager.GetActiveScene ().name);
		Host.Frame (0.5f);
		Assert.Equal ("BASE_08_TO_01_VER2", SceneManager.GetActiveScene ().name);
	}

	/// <summary>
	/// STAGE leads to LOADING and Gallery to GALLERY, while ELEVATOR opens ENDING only at PROCESS
	/// 7.99.
	/// </summary>
	[Theory]
	[InlineData ("STAGE", 1f, "LOADING")]
	[InlineData ("Gallery", 1f, "GALLERY")]
	[InlineData ("BASE_09", 1f, "BASE_09")]
	[InlineData ("BASE_08_TO_01_VER2", 1f, "BASE_08_TO_01_VER2")]
	[InlineData ("ELEVATOR", 7.9f, "ELEVATOR")]
	[InlineData ("ELEVATOR", 7.99f, "ENDING")]
	public void The_Player_entering_an_open_exit_goes_where_it_leads (string next, float process, string opened)
	{
		PlayerPrefs.SetFloat ("PROCESS", process);
		Player_Controller_script player = Room.Player ();
		Stage_Move_Script exit = Room.Exit (next, true);
		Host.Frame (0.02f);
		Host.Contact (player.gameObject, exit.gameObject);
		Assert.Equal (opened, SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void A_closed_exit_or_another_object_opens_nothing ()
	{
		Player_Controller_script player = Room.Player ();
		Stage_Move_Script closed = Room.Exit ("Gallery", false);
		Stage_Move_Script open = Room.Exit ("Gallery", true);
		GameObject stone = new GameObject ("Stone");
		stone.AddComponent<CircleCollider2D> ();
		Host.Frame (0.02f);
		Host.Contact (player.gameObject, closed.gameObject);
		// Neither the player touching a closed exit nor a non-player object touching an open exit
		// loads any scene.
		Host.Contact (stone, open.gameObject);
		Assert.Equal ("", SceneManager.GetActiveScene ().name);
	}
}
