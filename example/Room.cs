// The host's part of a scene (Unity would build it from the scene file): makes the objects of a
// room, sets their inspector fields and wires the callbacks, as a scene of the game does.
using UnityEngine;

public static class Room
{
	public static T Add<T> (string name) where T : Component, new()
	{
		return new GameObject (name).AddComponent<T> ();
	}

	// The loading scene; returns the music's AudioSource.
	public static AudioSource Loading ()
	{
		GameObject music = new GameObject ("Music_manager");
		AudioSource source = music.AddComponent<AudioSource> ();
		music.AddComponent<Music_manager_script> ().Music = new AudioClip ("Music");
		Add<loading_manager_script_02> ("Loading_manager");
		return source;
	}

	public static Player_Controller_script Player ()
	{
		GameObject player = new GameObject ("Player");
		player.AddComponent<CircleCollider2D> ();
		return player.AddComponent<Player_Controller_script> ();
	}

	// Both sound managers on one object; returns the AudioSource that they play through.
	public static AudioSource Sounds ()
	{
		GameObject sfx = new GameObject ("Sfx_manager");
		AudioSource source = sfx.AddComponent<AudioSource> ();
		Sfx_manager_script sounds = sfx.AddComponent<Sfx_manager_script> ();
		sounds.Clear_tile_sound = new AudioClip ("Clear_tile");
		sounds.Normal_npc_conversation = new AudioClip ("Conversation");
		sfx.AddComponent<Sfx_manager_script_2> ().Game_Over = new AudioClip ("Game_over");
		return source;
	}

	// The UI root and the camera rig: the first camera follows the player and takes the pinch.
	public static Camera_manager_script Cameras (Transform player)
	{
		Add<UIRoot> ("UI_ROOT").gameObject.tag = "UI_ROOT";
		GameObject main = new GameObject ("Main Camera");
		Camera first = main.AddComponent<Camera> ();
		first.orthographic = true;
		main.AddComponent<Camera_Chasing> ().Player = player;
		main.AddComponent<TouchCamera> ();
		Camera_manager_script manager = Add<Camera_manager_script> ("Camera_manager");
		manager.m_pCam = new Camera[] { first, Add<Camera> ("UI Camera") };
		return manager;
	}

	// A character's body with its collider, sprite and walk animation, its balloon and its label.
	public static GameObject Body (string name, out GameObject text, out UISprite balloon)
	{
		text = new GameObject (name + " text");
		text.AddComponent<UILabel> ();
		text.AddComponent<TypewriterEffect> ();
		balloon = Add<UISprite> (name + " balloon");
		GameObject body = new GameObject (name);
		body.AddComponent<CircleCollider2D> ();
		body.AddComponent<UISprite> ();
		body.AddComponent<UISpriteAnimation> ();
		return body;
	}

	public static Npc_script Npc (string name, string dialogue, bool ready)
	{
		GameObject text;
		UISprite balloon;
		Npc_script npc = Body (name, out text, out balloon).AddComponent<Npc_script> ();
		npc.Text_Object = text;
		npc.Balloon = balloon;
		npc.TEXT_KR = npc.TEXT_EN = new TextAsset (dialogue);
		npc.Done_Text = new string[] { "또 만나요.", "See you again." };
		npc.Ready = ready;
		EventDelegate.Add (text.GetComponent<TypewriterEffect> ().onFinished, npc.done_tt);
		return npc;
	}

	// A clear tile resting at (x, y), its tweens and collider off as in a scene, and the room's
	// Clear_manager, both with the progress value that clearing the room saves.
	public static Clear_bloack_script Tile (int goal, float process, float x, float y)
	{
		Add<Clear_manager> ("Clear_manager").process = process;
		GameObject tile = new GameObject ("Clear_block");
		tile.transform.localPosition = new Vector3 (x, y, 0f);
		tile.AddComponent<UISprite> ();
		tile.AddComponent<TweenPosition> ().enabled = false;
		tile.AddComponent<TweenAlpha> ().enabled = false;
		tile.AddComponent<CircleCollider2D> ().enabled = false;
		Clear_bloack_script block = tile.AddComponent<Clear_bloack_script> ();
		block.goal = goal;
		block.process = process;
		block.frist_block = true;
		block.countdownLabel = Add<UILabel> ("Countdown");
		return block;
	}

	public static Stage_Move_Script Exit (string next_scene, bool possible)
	{
		Add<Game_manager_script> ("GameManager");
		GameObject exit = new GameObject ("Exit");
		exit.AddComponent<CircleCollider2D> ();
		Stage_Move_Script move = exit.AddComponent<Stage_Move_Script> ();
		move.Next_Scene_Name = next_scene;
		move.Possible = possible;
		return move;
	}
}
