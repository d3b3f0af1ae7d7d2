/*
 * Builds a Player and the camera rig through Room and drives them with screen sizes, saved ORTHO
 * values, stats and touches, checking sizes and positions after Host frames; at the default 1600
 * by 900 screen, the fit size is 1.01.
 */
using UnityEngine;
using Xunit;

public class CameraTests : Scene
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets its own Player.
	/// </summary>
	readonly Player_Controller_script player = Room.Player ();

	/// <summary>
	/// stats is set before the first frame, in which the rig's components get Awake and Start.
	/// </summary>
	Camera_manager_script Cameras (int stats)
	{
		Camera_manager_script cameras = Room.Cameras (player.transform);
		cameras.stats = stats;
		Host.Frame (0.02f);
		return cameras;
	}

	[Fact]
	public void The_fit_size_holds_the_whole_area_and_is_saved_once_for_the_first_camera ()
	{
		Screen.width = 800;
		Screen.height = 600;
		Camera_manager_script cameras = Cameras (0);
		UIRoot root = GameObject.Find ("UI_ROOT").GetComponent<UIRoot> ();
		Assert.Equal (320, root.minimumHeight);
		Assert.Equal (2048, root.maximumHeight);
		Assert.Equal (2.01f, cameras.v, 4);
		Assert.Equal (2.01f, PlayerPrefs.GetFloat ("ORTHO"), 4);
		Assert.Equal (2.01f, cameras.m_pCam [0].orthographicSize, 4);
		Assert.Equal (2.01f, cameras.m_pCam [1].orthographicSize, 4);
	}

	[Fact]
	public void A_saved_size_is_kept_and_stats_choose_what_the_first_camera_eases_to ()
	{
		PlayerPrefs.SetFloat ("ORTHO", 1.2f);
		Camera_manager_script cameras = Cameras (0);
		Assert.Equal (1.2f, PlayerPrefs.GetFloat ("ORTHO"));
		Assert.Equal (1.2f, cameras.m_pCam [0].orthographicSize);

		cameras.stats = 1;
		Host.Run (6f, 0.1f);
		Assert.Equal (1.01f * 1.75f, cameras.m_pCam [0].orthographicSize, 4);
		cameras.stats = 2;
		Host.Frame (0.1f);
		Assert.Equal (1.01f, cameras.m_pCam [0].orthographicSize, 4);
		Assert.Equal (1.01f, cameras.m_pCam [1].orthographicSize, 4);
	}

	[Fact]
	public void The_camera_eases_towards_a_point_above_the_Player ()
	{
		player.transform.localPosition = new Vector3 (100f, 20f, 0f);
		Camera_Chasing chasing = Cameras (0).m_pCam [0].GetComponent<Camera_Chasing> ();
		// After one 0.02 s frame the camera is at 5 and 13, a twentieth of the way to 100 and 260,
		// the point 240 above the player.
		Assert.Equal (5f, chasing.transform.localPosition.x, 4);
		Assert.Equal (13f, chasing.transform.localPosition.y, 4);
		Host.Run (10f, 0.02f);
		Assert.Equal (100f, chasing.transform.localPosition.x, 2);
		Assert.Equal (260f, chasing.transform.localPosition.y, 2);
	}

	[Fact]
	public void The_waiting_room_follows_closer_and_a_zoom_out_stops_the_follow ()
	{
		Camera_Chasing chasing = Cameras (0).m_pCam [0].GetComponent<Camera_Chasing> ();
		chasing.Waiting_room = true;
		Host.Run (10f, 0.02f);
		// With the player at the origin, the waiting room's target sits 64 above it, not 240.
		Assert.Equal (64f, chasing.transform.localPosition.y, 2);
		chasing.Zoom_out = true;
		player.transform.localPosition = new Vector3 (500f, 500f, 0f);
		Host.Run (1f, 0.02f);
		Assert.Equal (0f, chasing.transform.localPosition.x);
	}

	[Fact]
	public void A_pinch_changes_and_saves_the_size_within_half_to_one_and_a_half_fit_sizes ()
	{
		Camera camera = Cameras (0).m_pCam [0];
		Pinch (200f, 190f);
		// The fingers came 10 closer, so the size grows by 0.06 to 1.07.
		Assert.Equal (1.01f + 10f * 0.006f, camera.orthographicSize, 4);
		Assert.Equal (camera.orthographicSize, PlayerPrefs.GetFloat ("ORTHO"));
		Pinch (400f, 100f);
		// Coming 300 closer would add 1.8; the size stops at 1.5 times 1.01, which is 1.515.
		Assert.Equal (1.01f * 1.5f, camera.orthographicSize, 4);
		Assert.Equal (camera.orthographicSize, PlayerPrefs.GetFloat ("ORTHO"));
	}

	// Two touches that were before apart by one distance and now by another, for one frame.
	static void Pinch (float before, float now)
	{
		// The first touch stays at the origin; the second moved by now minus before, so the
		// distance went from before to now.
		Input.touches = new Touch[] {
			new Touch (),
			new Touch { position = new Vector2 (now, 0f), deltaPosition = new Vector2 (now - before, 0f) },
		};
		Host.Frame (0.02f);
		Input.touches = new Touch[0];
	}
}
