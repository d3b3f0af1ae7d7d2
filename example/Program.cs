// The start: does the host's part for one room. Arguments, all optional: the saved PROCESS
// (default 1), the language (ENGLISH or 한국어) and a dialogue file (default sample.txt).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	/// <summary>
	/// Seconds per frame: Host.Run (1f, Step) plays 50 frames, and a 1000-frame wait lasts at most
	/// 20 seconds.
	/// </summary>
	const float Step = 0.02f;

	public static void Main (string[] args)
	{
		// The invariant culture reads "1.5" the same way on any machine.
		float process = args.Length > 0 ? float.Parse (args [0], CultureInfo.InvariantCulture) : 1f;
		Localization.language = args.Length > 1 ? args [1] : "ENGLISH";
		string dialogue = File.ReadAllText (args.Length > 2 ? args [2] : Path.Combine (AppContext.BaseDirectory, "sample.txt"));
		// Saved before any frame is played, because the loading scene's components get Awake and
		// Start only in the first Host.Frame.
		PlayerPrefs.SetFloat ("PROCESS", process);

		AudioSource music = Room.Loading ();
		Host.Frame (Step);
		string scene = SceneManager.GetActiveScene ().name;
		Console.WriteLine ("PROCESS " + process + ", " + Localization.language + ": the loading scene plays " + Played (music) + " and opens " + scene);

		Player_Controller_script player = Room.Player ();
		Camera_manager_script cameras = Room.Cameras (player.transform);
		Event_Manager_Script events = Room.Add<Event_Manager_Script> ("Event_Manager");
		AudioSource sounds = Room.Sounds ();
		Npc_script npc = Room.Npc ("19", dialogue, true);
		npc.transform.localPosition = new Vector3 (256f, 128f, 0f);
		UILabel text = npc.Text_Object.GetComponent<UILabel> ();
		// Room.Npc lists the Korean closing line first and the English one second.
		string done_text = npc.Done_Text [Localization.language == "한국어" ? 0 : 1];
		// A progress a tenth past the saved one, rounded to two places: 1 gives 1.1.
		Clear_bloack_script tile = Room.Tile (1, (float)Math.Round (process + 0.1f, 2), 512f, 256f);
		Stage_Move_Script exit = Room.Exit ("STAGE", true);
		exit.transform.localPosition = new Vector3 (768f, 384f, 0f);
		// Runs Awake and Start for the room built above, after its fields were set.
		Host.Frame (Step);

		Event_Manager_Script.STEP told = Event_Manager_Script.STEP.NONE;
		player.np.up = true;
		Host.Frame (Step);
		for (int talk = 0; talk < 50 && text.text != done_text; talk++)
		{
			// Taken before the contact and the frames, which move the character on from this step.
			bool walk = Walk_Named (npc);
			// Player_Controller_script answers by setting next_step to CONVERSATION or MOVE.
			Host.Contact (player.gameObject, npc.gameObject);
			for (int frame = 0; frame < 1000 && !Waiting (npc); frame++) Host.Frame (Step);
			Host.Frame (Step); // the Event_Manager takes an event on the frame after it is sent
			if (walk) Console.WriteLine ("\"19\" walks to " + npc.transform.localPosition);
			else Console.WriteLine ("\"19\" says \"" + text.text + "\" in " + npc.Balloon.spriteName);
			if (events.step != told) Console.WriteLine ("Event_Manager: " + (told = events.step));
		}
		player.np.up = false;

		player.Collected_dew = tile.goal;
		// Host.Contact does nothing while the tile's collider is off.
		for (int frame = 0; frame < 1000 && !tile.GetComponent<CircleCollider2D> ().enabled; frame++) Host.Frame (Step);
		Console.WriteLine ("The tile has risen to " + tile.transform.localPosition);
		// Host.Contact ignores positions; the move is for Camera_Chasing, which follows the
		// player.
		player.transform.localPosition = tile.transform.localPosition;
		Host.Contact (player.gameObject, tile.gameObject);
		Host.Run (1f, Step);
		Console.WriteLine ("On the tile: PROCESS saved " + PlayerPrefs.GetFloat ("PROCESS") + ", sounds " + Played (sounds));
		Camera camera = cameras.m_pCam [0];
		Console.WriteLine ("Camera at " + camera.transform.localPosition + ", size " + camera.orthographicSize);
		player.transform.localPosition = exit.transform.localPosition;
		Host.Contact (player.gameObject, exit.gameObject);
		Console.WriteLine ("The exit opens " + SceneManager.GetActiveScene ().name);
	}

	// The character's last line named a direction: the next run into it starts the walk.
	static bool Walk_Named (Npc_script npc)
	{
		// Player_Controller_script sends MOVE for the same range, MOVE_UP to MOVE_RIGHT.
		return npc.step >= Npc_script.STEP.MOVE_UP && npc.step <= Npc_script.STEP.MOVE_RIGHT;
	}

	// The character waits for the player: to say its next line, or to walk.
	static bool Waiting (Npc_script npc)
	{
		// A next_step of NONE means the last step sent has been taken.
		return npc.next_step == Npc_script.STEP.NONE && (npc.step == Npc_script.STEP.CONVERSATION_READY || Walk_Named (npc));
	}

	/// <summary>
	/// Clip names in the order played, such as "Music".
	/// </summary>
	static string Played (AudioSource source)
	{
		return string.Join (", ", source.Played.Select (clip => clip.name));
	}
}
