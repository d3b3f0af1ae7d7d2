/*
 * Shows an NPC's localized dialogue lines in a speech balloon and moves it one diagonal grid step
 * when a line carries a direction marker, through a state machine run in Update. Other code or
 * this class writes next_step; Update commits it to step and runs the entry action once, then
 * lerps the position while in MOVE. Talk starts when the object named "Player" enters this
 * object's trigger while the NPC is idle, either as a monologue or, at stage 8 for the object
 * named "WhiteDew", as a one-step walk with a changed animation. done_tt reads the line at the
 * cursor to choose the next step, and [FFFFF0] lines chain further monologue lines half a second
 * apart.
 */
using UnityEngine;
using System.Collections;

public class WhiteDewNpc : MonoBehaviour
{
	public enum STEP
	{
		NONE = -1,
		MOVE_UP,
		MOVE_DOWN,
		MOVE_LEFT,
		MOVE_RIGHT,
		MOVE,
		CONVERSATION,
		CONVERSATION_READY,
		MONOLOGUE,
		MONOLOGUE_DONE,
		NUM,
	}

	/// <summary>
	/// step is the state being run; next_step is a pending request, with NONE meaning nothing is
	/// queued.
	/// </summary>
	public STEP step = STEP.NONE;
	public STEP next_step = STEP.NONE;
	/// <summary>
	/// Cursor into lines, advanced by Conversation, Monolouge_Coroutine and the end of each move;
	/// never reset here.
	/// </summary>
	int Sentence_number = 0;
	string[] lines;

	public Vector3 Now_position;
	public Vector3 Next_position;
	/// <summary>
	/// Lerp factor for MOVE, rising by 2 per second and zeroed on entering MOVE, so a step lasts
	/// about 0.5 s.
	/// </summary>
	float speed = 0;
	Player_Controller_script player = null;
	TypewriterEffect Text_Ani;
	UILabel Text;

	public int Ani_int = 0;
	UISpriteAnimation Npc_ani;
	public GameObject Text_Object;
	public UISprite Balloon;

	public TextAsset TEXT_KR, TEXT_EN;

	/// <summary>
	/// Index 0 is used for the Korean setting, index 1 for English.
	/// </summary>
	public string[] Done_Text;

	// Use this for initialization
	void Start ()
	{
		// Needs a scene object named exactly "Player"; it is also the name OnTriggerEnter2D
		// checks.
		player = GameObject.Find ("Player").GetComponent<Player_Controller_script> ();
		Text = Text_Object.GetComponent<UILabel> ();
		Text_Ani = Text_Object.GetComponent<TypewriterEffect> ();
		Now_position = GetComponent<Transform>().localPosition;
		Npc_ani = GetComponent<UISpriteAnimation>();

		NPC_LOAD_TEXT(Localization.language);
	}


	// Update is called once per frame
	void Update ()
	{
		speed += Time.deltaTime*2;
		// Only the MOVE_* steps react here, returning to NONE once all np flags are clear; there
		// is no NONE case, so player flags alone never start talk.
		if (next_step == STEP.NONE)
		{
			switch (step)
			{
			case STEP.MOVE_UP:
				if (!player.np.up && !player.np.down && !player.np.left && !player.np.right)
				{
					Disappear ();
					step = STEP.NONE;
				}
				break;
			case STEP.MOVE_DOWN:
				if (!player.np.up && !player.np.down && !player.np.left && !player.np.right)
				{
					Disappear ();
					step = STEP.NONE;
				}
				break;
			case STEP.MOVE_LEFT:
				if (!player.np.up && !player.np.down && !player.np.left && !player.np.right)
				{
					Disappear ();
					step = STEP.NONE;
				}
				break;
			case STEP.MOVE_RIGHT:
				if (!player.np.up && !player.np.down && !player.np.left && !player.np.right)
				{
					Disappear ();
					step = STEP.NONE;
				}
				break;
			}
		}
		// Loops so that a step queued by an entry action is committed in the same frame.
		while (next_step != STEP.NONE)
		{
			step = next_step;
			next_step = STEP.NONE;
			switch (step)
			{
			// Sets only direction and target; e.g. from (0,0,0) the target is (128,64,0), with no
			// motion until MOVE.
			case STEP.MOVE_UP:
				Ani_int = 1;
				Next_position = new Vector3 (Now_position.x + 128, Now_position.y + 64, Now_position.z);
				break;
			case STEP.MOVE_DOWN:
				Ani_int = 2;
				Next_position = new Vector3 (Now_position.x - 128, Now_position.y - 64, Now_position.z);
				break;
			case STEP.MOVE_LEFT:
				Ani_int = 3;
				Next_position = new Vector3 (Now_position.x - 128, Now_position.y + 64, Now_position.z);
				break;
			case STEP.MOVE_RIGHT:
				Ani_int = 4;
				Next_position = new Vector3 (Now_position.x + 128, Now_position.y - 64, Now_position.z);
				break;
			// Ani_int 1 and 4 select up-right frames, 2 and 3 down-left; the balloon is cleared
			// and speed zeroed before the lerp.
			case STEP.MOVE:
				switch (Ani_int)
				{
				case 1:
					Npc_ani.namePrefix = "BPPlayerUR";
					break;
				case 2:
					Npc_ani.namePrefix = "BPPlayerDL";
					break;
				case 3:
					Npc_ani.namePrefix = "BPPlayerDL";
					break;
				case 4:
					Npc_ani.namePrefix = "BPPlayerUR";
					break;
				}
				Npc_ani.ResetToBeginning ();
				Balloon.enabled = false;
				Text.text = string.Empty;
				speed = 0;
				break;
			case STEP.CONVERSATION:
				// Unlike the trigger path, this has no readiness check and always shows text.
				Conversation ();
				break;
			case STEP.MONOLOGUE:
				Monolouge ();
				break;
			// No entry action: the NPC stays in MONOLOGUE_DONE until another step is requested.
			case STEP.MONOLOGUE_DONE:
				
				break;
			}
		}

		switch (step)
		{
		case STEP.MOVE:
			GetComponent<Transform>().localPosition = Vector3.Lerp (Now_position, Next_position, speed);
			// Exact equality holds once speed reaches 1, since Lerp then returns Next_position;
			// the walk animation must also be done.
			if (transform.localPosition == Next_position && !Npc_ani.isPlaying)
			{
				Now_position = GetComponent<Transform>().localPosition;

				// After arriving, the cursor moves on: markers 1 to 4 chain another MOVE, [FFFFF0]
				// queues a monologue, and every other line, empty or not, returns to NONE, as
				// Contains("") matches any string.
				if (lines [Sentence_number] != string.Empty)
				{
					Sentence_number++;
					if (lines [Sentence_number].Contains ("[FFFFF1]"))
					{
						Ani_int = 1;
						Next_position = new Vector3 (Now_position.x + 128, Now_position.y + 64, Now_position.z);
						next_step = STEP.MOVE;
					}
					else if (lines [Sentence_number].Contains ("[FFFFF2]"))
					{
						Ani_int = 2;
						Next_position = new Vector3 (Now_position.x - 128, Now_position.y - 64, Now_position.z);
						next_step = STEP.MOVE;
					}
					else if (lines [Sentence_number].Contains ("[FFFFF3]"))
					{
						Ani_int = 3;
						Next_position = new Vector3 (Now_position.x - 128, Now_position.y + 64, Now_position.z);
						next_step = STEP.MOVE;
					}
					else if (lines [Sentence_number].Contains ("[FFFFF4]"))
					{
						Ani_int = 4;
						Next_position = new Vector3 (Now_position.x + 128, Now_position.y - 64, Now_position.z);
						next_step = STEP.MOVE;
					}
					else if (lines [Sentence_number].Contains ("[FFFFF0]"))
					{
						next_step = STEP.MONOLOGUE;
					}
					else if (lines [Sentence_number].Contains (""))
					{
						step = STEP.NONE;						
					}
					else
					{
						step = STEP.NONE;
					}
				}
			}
                
			break;
		}
	}
	void OnTriggerEnter2D (Collider2D other)
	{
		// Reacts only to the object named "Player" and only while idle, so a trigger during a move
		// or monologue is ignored.
		if (other.gameObject.name == "Player" && step == STEP.NONE)
		{
			if (player.STAGE == 8)
			{
				if (this.name == "WhiteDew")
				{
					// Disabling its own collider keeps it from triggering again; the target is one
					// step down-left in screen terms, (-128,+64), with z forced to 0.
					GetComponent<Collider2D>().enabled = false;
					Now_position = GetComponent<Transform>().localPosition;
					Next_position = new Vector3 (GetComponent<Transform>().localPosition.x - 128, GetComponent<Transform>().localPosition.y + 64, 0);
					next_step = STEP.MOVE;
				}
				else
				{
					next_step = STEP.MONOLOGUE;
				}
				// The current sprite name picks the replacement animation frames, played at 15
				// frames per second.
				if (GetComponent<UISprite> ().spriteName == "WPlayerN")
				{
					GetComponent<UISpriteAnimation>().framesPerSecond = 15;
					GetComponent<UISpriteAnimation>().namePrefix = "WG";
					GetComponent<UISpriteAnimation>().ResetToBeginning ();
				}
				else if (GetComponent<UISprite> ().spriteName == "BPlayerN")
				{
					GetComponent<UISpriteAnimation>().framesPerSecond = 15;
					GetComponent<UISpriteAnimation>().namePrefix = "BG";
					GetComponent<UISpriteAnimation>().ResetToBeginning ();
				}

			}
			else
			{
				next_step = STEP.MONOLOGUE;
			}
		}
	}

	/// <summary>
	/// Shows and advances the line at the cursor, or on an empty line shows Done_Text, without
	/// advancing, and releases the player's forced input.
	/// </summary>
	public void Conversation()

	{
		if (lines [Sentence_number] == string.Empty)
		{
			if(Localization.language == "한국어")
			{
				Text.text = Done_Text[0];
			}
			
			else if(Localization.language == "ENGLISH")
			{
				Text.text = Done_Text[1];
			}
			player.C_I = Player_Controller_script.Compulsion_Input.NONE;
		}
		else
		{
			Text.text = lines [Sentence_number];
			Sentence_number++;
		}
		Sfx_manager_script.Instance.Normal_npc_conversation_sfx();
		// Balloon sprite follows the rounded label height, e.g. 126 gives Balloon_05; unlisted
		// heights keep the old sprite.
		float Text_y = Mathf.Round (Text.localSize.y);
		if (Text_y == 26)
		{
			Balloon.spriteName = "Balloon_01";
		}
		else if (Text_y == 50)
		{
			Balloon.spriteName = "Balloon_02";
		}
		else if (Text_y == 76)
		{
			Balloon.spriteName = "Balloon_03";
		}
		else if (Text_y == 100)
		{
			Balloon.spriteName = "Balloon_04";
		}
		else if (Text_y == 126)
		{
			Balloon.spriteName = "Balloon_05";
		}
		else if (Text_y == 150)
		{
			Balloon.spriteName = "Balloon_06";
		}

		Balloon.MakePixelPerfect ();
		Balloon.enabled = true;
		Text_Ani.ResetToBeginning ();
	}
	public void Monolouge()
	{
		StartCoroutine (Monolouge_Coroutine ());
	}

	public void Disappear()
	{
		Balloon.enabled = false;
		Text.text = string.Empty;
		step = STEP.NONE;
	}
	/// <summary>
	/// An empty line queues CONVERSATION_READY without releasing input; in CONVERSATION a direction
	/// marker queues its MOVE_* step; in MONOLOGUE a [FFFFF0] line continues after MonologueDone's
	/// delay, else MONOLOGUE_DONE.
	/// </summary>
	public void done_tt()
	{
		if (lines [Sentence_number] == string.Empty)
		{			
			next_step = STEP.CONVERSATION_READY;
		}
		else
		{
			if (step == STEP.CONVERSATION)
			{
				if (lines [Sentence_number].Contains ("[FFFFF1]"))
				{
					next_step = STEP.MOVE_UP;
				}
				else if (lines [Sentence_number].Contains ("[FFFFF2]"))
				{
					next_step = STEP.MOVE_DOWN;
				}
				else if (lines [Sentence_number].Contains ("[FFFFF3]"))
				{
					next_step = STEP.MOVE_LEFT;
				}
				else if (lines [Sentence_number].Contains ("[FFFFF4]"))
				{
					next_step = STEP.MOVE_RIGHT;
				}
				else
				{
					next_step = STEP.CONVERSATION_READY;
				}
			}
			else if (step == STEP.MONOLOGUE)
			{
				if (lines [Sentence_number].Contains ("[FFFFF0]"))
				{
					StartCoroutine(MonologueDone());
				}
				else
				{
					next_step = STEP.MONOLOGUE_DONE;
				}
			}
		}
	}

	public void NPC_LOAD_TEXT(string language)
	{
		if(language == "한국어")
		{
			loadText (TEXT_KR);
		}
		else if(language == "ENGLISH")
		{
			loadText (TEXT_EN);
		}
	}

	public void loadText(TextAsset text_data)
	{
		// A blank line in the asset becomes an empty entry, read elsewhere as a block's end.
		lines = text_data.text.Split('\n');        
	}
	/// <summary>
	/// Half-second pause before the next monologue line is requested; the next Update commits it.
	/// </summary>
	IEnumerator MonologueDone()
	{
		yield return new WaitForSeconds (0.5f);
		next_step = STEP.MONOLOGUE;
		yield return null;
	}

	/// <summary>
	/// Has no initial wait, so the line is shown, sized and the cursor advanced in the frame it
	/// starts.
	/// </summary>
	IEnumerator Monolouge_Coroutine()
	{
		Sfx_manager_script.Instance.Normal_npc_conversation_sfx();
		Text.text = lines[Sentence_number];
		float Text_y = Mathf.Round (Text.localSize.y);

		if(Text_y == 26)
		{
			Balloon.spriteName = "Balloon_01";
		}
		else if(Text_y == 50)
		{
			Balloon.spriteName = "Balloon_02";
		}
		else if(Text_y == 76)
		{
			Balloon.spriteName = "Balloon_03";
		}
		else if(Text_y == 100)
		{
			Balloon.spriteName = "Balloon_04";
		}
		else if(Text_y == 126)
		{
			Balloon.spriteName = "Balloon_05";
		}
		else if(Text_y == 150)
		{
			Balloon.spriteName = "Balloon_06";
		}

		Balloon.MakePixelPerfect ();
		Balloon.enabled = true;
		Text_Ani.ResetToBeginning();
		Sentence_number++;

		yield return null;
	}

}
