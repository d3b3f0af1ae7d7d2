/*
 * Drives character dialogue through scripted contacts and frame runs, then checks label text,
 * balloon sprite, position, played sounds and the event manager's step. Guide and WhiteDew
 * assemble a character from the body, text object and balloon that Room.Body returns, fill its
 * script assets and hook the text's TypewriterEffect onFinished to the character's done handler.
 * That hook is how a finished line hands control back to the character. Each test sets PROCESS,
 * language, scene or stage before building the character, sets np.up, runs a short settle, then
 * alternates Talk calls with assertions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CharacterTests : Scene
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test gets its own player and sound
	/// source, and Scene.Dispose resets the host afterwards.
	/// </summary>
	readonly Player_Controller_script player = Room.Player ();
	readonly AudioSource sounds = Room.Sounds ();

	static UILabel Text (GameObject text_object)
	{
		return text_object.GetComponent<UILabel> ();
	}

	// The guide with a script for each hall in each language, "kr0" … "en9" but for the one given.
	static Docent_script Guide (string name, int index, string script)
	{
		GameObject text;
		UISprite balloon;
		GameObject body = Room.Body (name, out text, out balloon);
		// The tween starts disabled, so the fade test can set alpha to 0 and expect 1 only after
		// contact with D_Tween.
		body.AddComponent<TweenAlpha> ().enabled = false;
		Docent_script guide = body.AddComponent<Docent_script> ();
		guide.Text_Object = text;
		guide.Balloon = balloon;
		// Ten assets per language, each holding one line that names its language and slot.
		guide.Docent_TextAsset_Kr = Enumerable.Range (0, 10).Select (i => new TextAsset ("kr" + i + "\n")).ToArray ();
		// Only the English slot at index gets the given script. For example, Guide(name, 2, s)
		// yields en0, en1, s, en3 … en9, and an index of -1 leaves every slot generic.
		guide.Docent_TextAsset_En = Enumerable.Range (0, 10).Select (i => new TextAsset (i == index ? script : "en" + i + "\n")).ToArray ();
		guide.Ready = true;
		EventDelegate.Add (text.GetComponent<TypewriterEffect> ().onFinished, guide.done);
		return guide;
	}

	static WhiteDewNpc WhiteDew (string name, string dialogue)
	{
		GameObject text;
		UISprite balloon;
		GameObject body = Room.Body (name, out text, out balloon);
		body.GetComponent<UISprite> ().spriteName = "WPlayerN";
		WhiteDewNpc dew = body.AddComponent<WhiteDewNpc> ();
		dew.Text_Object = text;
		dew.Balloon = balloon;
		dew.TEXT_KR = dew.TEXT_EN = new TextAsset (dialogue);
		dew.Done_Text = new string[] { "또 만나요.", "See you again." };
		EventDelegate.Add (text.GetComponent<TypewriterEffect> ().onFinished, dew.done_tt);
		return dew;
	}

	[Fact]
	public void The_guide_talks_walks_speaks_its_monologue_closes_and_fades_in_at_D_Tween ()
	{
		PlayerPrefs.SetFloat ("PROCESS", 1.4f);
		// With PROCESS 1.4 in English, the assertions expect slot 2, the supplied script. The
		// [FFFFF1] line moves the guide to (128, 64) by the second Talk, and a line starting with
		// [FFFFF0] is shown with its tag kept.
		Docent_script guide = Guide ("Docent", 2, "Welcome to the first hall.\n[FFFFF1]\n[FFFFF0]Mind the puddles on the way.\n");
		GameObject fade = new GameObject ("D_Tween");
		fade.AddComponent<CircleCollider2D> ();
		guide.GetComponent<UISprite> ().alpha = 0f;
		player.np.up = true;
		// Two 0.05 s frames let the components start before the first contact.
		Host.Run (0.1f, 0.05f);

		Talk (player, guide);
		Assert.Equal ("Welcome to the first hall.", Text (guide.Text_Object).text);
		Assert.Equal ("Balloon_02", guide.Balloon.spriteName);
		Talk (player, guide);
		Assert.Equal (new Vector3 (128f, 64f, 0f), guide.transform.localPosition);
		Assert.Equal ("[FFFFF0]Mind the puddles on the way.", Text (guide.Text_Object).text);
		Talk (player, guide);
		// "Good luck." is not in the script, so the third Talk shows a closing line once the
		// monologue ends, and three sounds have played by then.
		Assert.Equal ("Good luck.", Text (guide.Text_Object).text);
		Assert.Equal (3, sounds.Played.Count);

		Host.Contact (guide.gameObject, fade);
		Host.Run (1f, 0.05f);
		Assert.Equal (1f, guide.GetComponent<UISprite> ().alpha);
	}

	/// <summary>
	/// The two 0.5 rows differ only in language and scene, and expect slot 0 for BASE_09 but slot 1
	/// for ELEVATOR.
	/// </summary>
	[Theory]
	[InlineData (0.5f, "ENGLISH", "BASE_09", "en0")]
	[InlineData (0.5f, "한국어", "ELEVATOR", "kr1")]
	[InlineData (6.8f, "한국어", "", "kr8")]
	public void The_guide_loads_the_script_of_its_PROCESS_language_and_at_half_its_scene (float process, string language, string scene, string first)
	{
		PlayerPrefs.SetFloat ("PROCESS", process);
		Localization.language = language;
		SceneManager.LoadScene (scene);
		// Index -1 keeps every slot generic, so the first line shown names the slot that was
		// picked.
		Docent_script guide = Guide ("Docent", -1, "");
		player.np.up = true;
		Host.Run (0.1f, 0.05f);
		Talk (player, guide);
		Assert.Equal (first, Text (guide.Text_Object).text);
	}

	[Fact]
	public void The_guide_hands_DOCENT_MIDDLE_to_the_endings_Event_Manager_at_FFFFF9 ()
	{
		PlayerPrefs.SetFloat ("PROCESS", 7.99f);
		SceneManager.LoadScene ("ENDING");
		// The event manager is added before the guide, so it already exists when the [FFFFF9] line
		// is reached in slot 9 at PROCESS 7.99.
		EventManagerEnding events = Room.Add<EventManagerEnding> ("Event_Manager");
		Docent_script guide = Guide ("Docent", 9, "You came a long way.\n[FFFFF9]\n");
		player.np.up = true;
		Host.Run (0.1f, 0.05f);
		Talk (player, guide);
		Assert.Equal (EventManagerEnding.STEP.DOCENT_MIDDLE, events.step);
	}

	[Fact]
	public void A_map_character_talks_and_walks_line_by_line_sends_its_event_once_at_the_end_and_then_repeats_its_Done_Text ()
	{
		Event_Manager_Script events = Room.Add<Event_Manager_Script> ("Event_Manager");
		// The final argument sets whether the character is Ready; the not-Ready test passes false.
		Npc_script npc = Room.Npc ("19", "Hello, little dew. Welcome to the first hall of our museum.\n[FFFFF1]Follow me.\nBye.\n", true);
		player.np.up = true;
		Host.Run (0.1f, 0.05f);

		Talk (player, npc);
		Assert.Equal ("Balloon_03", npc.Balloon.spriteName);
		Talk (player, npc);
		Assert.Equal (new Vector3 (128f, 64f, 0f), npc.transform.localPosition);
		// The event is not sent midway: the step is still NONE after the walk line.
		Assert.Equal (Event_Manager_Script.STEP.NONE, events.step);
		Talk (player, npc);
		Assert.Equal ("Bye.", Text (npc.Text_Object).text);
		Assert.Equal (Event_Manager_Script.STEP.NPC_19_DONE, events.step);
		// Clearing the step proves that later Talks send no second event.
		events.step = Event_Manager_Script.STEP.NONE;
		// The fourth Talk is spent before the fifth shows Done_Text with Balloon_01.
		Talk (player, npc);
		Talk (player, npc);
		Assert.Equal ("See you again.", Text (npc.Text_Object).text);
		Assert.Equal ("Balloon_01", npc.Balloon.spriteName);
		Assert.Equal (Event_Manager_Script.STEP.NONE, events.step);
	}

	[Fact]
	public void A_walk_tag_moves_one_tile_its_way_and_chains_the_next_tag ()
	{
		Room.Add<Event_Manager_Script> ("Event_Manager");
		// The three chained tags leave the guard at (-128, -64) after one Talk, with its step back
		// at CONVERSATION_READY.
		Npc_script npc = Room.Npc ("Guard", "Stand back.\n[FFFFF3]\n[FFFFF4]\n[FFFFF2]\nThere.\n", true);
		player.np.up = true;
		Host.Run (0.1f, 0.05f);
		Talk (player, npc);
		Talk (player, npc);
		Assert.Equal (new Vector3 (-128f, -64f, 0f), npc.transform.localPosition);
		Assert.Equal (Npc_script.STEP.CONVERSATION_READY, npc.step);
	}

	[Fact]
	public void A_character_that_is_not_Ready_says_nothing_and_sends_no_event ()
	{
		Event_Manager_Script events = Room.Add<Event_Manager_Script> ("Event_Manager");
		Npc_script npc = Room.Npc ("19", "Hello.\n", false);
		player.np.up = true;
		Host.Run (0.1f, 0.05f);
		Talk (player, npc);
		Talk (player, npc);
		Assert.Equal ("", Text (npc.Text_Object).text);
		Assert.Empty (sounds.Played);
		Assert.Equal (Event_Manager_Script.STEP.NONE, events.step);
	}

	[Fact]
	public void A_touched_character_chains_its_monologue_half_a_second_apart_and_later_shows_Done_Text ()
	{
		Localization.language = "한국어";
		// A WhiteDew starts on touch rather than on a Talk, so the contact alone starts the
		// monologue.
		WhiteDewNpc dew = WhiteDew ("Drop", "안녕.\n[FFFFF0]잘 가.\n");
		Host.Frame (0.05f);
		Host.Contact (player.gameObject, dew.gameObject);
		Host.Frame (0.05f);
		Assert.Equal ("안녕.", Text (dew.Text_Object).text);
		// After 0.5 s the first line still shows; the next line appears only after another 0.5 s.
		Host.Run (0.5f, 0.05f);
		Assert.Equal ("안녕.", Text (dew.Text_Object).text);
		Host.Run (0.5f, 0.05f);
		Assert.Equal ("[FFFFF0]잘 가.", Text (dew.Text_Object).text);
		Host.Run (1f, 0.05f);
		Talk (player, dew);
		Assert.Equal ("또 만나요.", Text (dew.Text_Object).text);
	}

	[Fact]
	public void WhiteDew_at_STAGE_8_walks_one_tile_up_left_with_its_collider_off ()
	{
		player.STAGE = 8;
		WhiteDewNpc dew = WhiteDew ("WhiteDew", "...\n");
		// Starting at (256, 128, 5), one tile up-left ends at (128, 192, 0), which is x − 128 and
		// y + 64 with z dropped to 0.
		dew.transform.localPosition = new Vector3 (256f, 128f, 5f);
		Host.Frame (0.05f);
		Host.Contact (player.gameObject, dew.gameObject);
		// At STAGE 8 the contact turns the collider off at once and switches the animation prefix
		// to WG; no sound is played.
		Assert.False (dew.GetComponent<Collider2D> ().enabled);
		Assert.Equal ("WG", dew.GetComponent<UISpriteAnimation> ().namePrefix);
		Host.Run (1f, 0.05f);
		Assert.Equal (new Vector3 (128f, 192f, 0f), dew.transform.localPosition);
		Assert.Empty (sounds.Played);
	}
}
