/*
 * Checks the clear tile built by Room.Tile. The Tile helper saves a PROCESS value, builds the tile
 * and runs one frame, so the tile reads that progress before a test changes the player. Tests then
 * set Collected_dew, colour or countdown, run frames, and check the sound, sprite visibility, rise
 * position, collider and the PROCESS written when the player enters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ClearTileTests : Scene
{
	readonly Player_Controller_script player = Room.Player ();
	readonly AudioSource sounds = Room.Sounds ();

	Clear_bloack_script Tile (float saved)
	{
		PlayerPrefs.SetFloat ("PROCESS", saved);
		// In the assertions, 7.7 is the PROCESS written on entry, (512, 256) is the rest position,
		// and 1 matches the Collected_dew that the tests set.
		Clear_bloack_script tile = Room.Tile (1, 7.7f, 512f, 256f);
		Host.Frame (0.1f);
		return tile;
	}

	static bool Collider (Component tile)
	{
		return tile.GetComponent<CircleCollider2D> ().enabled;
	}

	[Fact]
	public void A_white_player_with_the_goals_dew_raises_the_tile_and_entering_it_clears_the_room_once ()
	{
		Clear_bloack_script tile = Tile (7f);
		player.Collected_dew = 1;
		Host.Frame (0.1f);
		// Reaching the dew count plays Clear_tile exactly once and shows the sprite on the next
		// frame.
		Assert.Equal ("Clear_tile", sounds.Played.Single ().name);
		Assert.True (tile.GetComponent<UISprite> ().enabled);
		Host.Run (0.5f, 0.1f);
		// Half a second into the rise, the tile is still below its rest height and its collider
		// stays off.
		Assert.InRange (tile.transform.localPosition.y, 0f, 255f);
		Assert.False (Collider (tile));
		Host.Run (0.5f, 0.1f);
		Assert.Equal (new Vector3 (512f, 256f, 0f), tile.transform.localPosition);
		Assert.Equal (1f, tile.GetComponent<UISprite> ().alpha);
		Assert.True (Collider (tile));

		Host.Contact (player.gameObject, tile.gameObject);
		Assert.Equal (7.7f, PlayerPrefs.GetFloat ("PROCESS"));
		// A second entry after PROCESS is reset writes nothing, so clearing happens only once.
		PlayerPrefs.SetFloat ("PROCESS", 7f);
		Host.Contact (player.gameObject, tile.gameObject);
		Assert.Equal (7f, PlayerPrefs.GetFloat ("PROCESS"));
	}

	[Fact]
	public void A_player_of_the_other_colour_hears_game_over_and_no_tile_rises ()
	{
		Clear_bloack_script tile = Tile (7f);
		// A black player with the dew hears Game_over instead, and the tile stays hidden.
		player.color_step = Player_Controller_script.PLAYER_COLOR.BLACK;
		player.Collected_dew = 1;
		Host.Run (2f, 0.1f);
		Assert.Equal ("Game_over", sounds.Played.Single ().name);
		Assert.False (tile.GetComponent<UISprite> ().enabled);
		Assert.False (Collider (tile));
	}

	[Fact]
	public void A_countdown_room_shows_Fail_when_run_out_and_the_seventh_stage_restarts_it_on_the_tile ()
	{
		SceneManager.LoadScene ("9.SEVENTH_STAGE");
		Clear_bloack_script tile = Tile (7.6f);
		tile.countdownN = 30;
		player.Collected_dew = 1;
		// A negative countdown shows "Fail"; a later countdown of 3 lets the tile clear, and in
		// 9.SEVENTH_STAGE entering resets the countdown to countdownN (30) and isclear to false.
		player.countdown = -1;
		Host.Run (2f, 0.1f);
		Assert.Equal ("Fail", tile.countdownLabel.text);
		Assert.False (tile.GetComponent<UISprite> ().enabled);

		player.countdown = 3;
		Host.Run (2f, 0.1f);
		Assert.True (tile.isclear);
		Host.Contact (player.gameObject, tile.gameObject);
		Assert.Equal (30, player.countdown);
		Assert.False (tile.isclear);
		Assert.Equal (7.7f, PlayerPrefs.GetFloat ("PROCESS"));
	}

	[Fact]
	public void A_tile_of_a_cleared_room_stands_in_place_at_once_silent ()
	{
		Clear_bloack_script tile = Tile (7.7f);
		Assert.True (tile.GetComponent<UISprite> ().enabled);
		Assert.Equal (new Vector3 (512f, 256f, 0f), tile.transform.localPosition);
		Assert.True (Collider (tile));
		// An already cleared room's tile is in place without rising, and touching it neither plays
		// sound nor overwrites the newer PROCESS 7.8.
		PlayerPrefs.SetFloat ("PROCESS", 7.8f);
		player.Collected_dew = 1;
		Host.Contact (player.gameObject, tile.gameObject);
		Host.Run (1f, 0.1f);
		Assert.Empty (sounds.Played);
		Assert.Equal (7.8f, PlayerPrefs.GetFloat ("PROCESS"));
	}
}
