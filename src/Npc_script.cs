/*
 * Shows an NPC's dialogue lines, loaded from a localized text asset, in a speech balloon, and
 * walks the NPC one diagonal grid step whenever a line carries a direction marker. Update drives a
 * two-field state machine: any code writes next_step, Update commits it to step and runs that
 * step's entry action once, then does per-frame work for the current step (only MOVE has any).
 * Sentence_number is the one cursor into lines, advanced by Conversation, Monolouge_Coroutine and
 * the end of each move. done_tt reads the line at the cursor to choose the next step, and
 * Upgrade_Event reports a finished block to Event_Manager.
 */
using UnityEngine;
using System.Collections;

public class Npc_script : MonoBehaviour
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
	/// step is the state being run; next_step is a pending request, and NONE there means nothing is
	/// queued.
	/// </summary>
	public STEP step = STEP.NONE;
	public STEP next_step = STEP.NONE;
	/// <summary>
	/// Cursor into lines; no code in this class resets it, so each NPC reads its text once, front
	/// to back.
	/// </summary>
	int Sentence_number = 0;
	/// <summary>
	/// Filled by loadText; an empty entry marks the end of a dialogue block.
	/// </summary>
	string[] lines;

	public Vector3 Now_position;
	public Vector3 Next_position;
	/// <summary>
	/// Lerp factor for MOVE: it rises by 2 per second and is zeroed on entering MOVE, so a step
	/// takes about 0.5 s before Lerp clamps at 1.
	/// </summary>
	float speed = 0;
	Player_Controller_script player = null;
	TypewriterEffect Text_Ani;
	UILabel Text;

	Event_Manager_Script Event_Manager = null;

	public int Ani_int = 0;
	UISpriteAnimation Npc_ani;
	public GameObject Text_Object; 
	public UISprite Balloon;

	public TextAsset TEXT_KR, TEXT_EN;

	/// <summary>
	/// Gates both whether CONVERSATION shows text and whether Upgrade_Event reports to
	/// Event_Manager.
	/// </summary>
	public bool Ready;
    

	/// <summary>
	/// Index 0 is shown for the Korean language setting and index 1 for English, once the cursor
	/// sits on an empty line.
	/// </summary>
	public string[] Done_Text;

	/// <summary>
	/// Set by Upgrade_Event so that done_tt reports a finished block only once.
	/// </summary>
	public bool done;
	// Use this for initialization
	void Start ()
	{
		// Relies on scene objects named exactly "Player" and "Event_Manager"; Find returns null if
		// either is missing.
		player = GameObject.Find ("Player").GetComponent<Player_Controller_script> ();
		Text = Text_Object.GetComponent<UILabel> ();
		Text_Ani = Text_Object.GetComponent<TypewriterEffect> ();
		Now_position = GetComponent<Transform>().localPosition;
		Npc_ani = GetComponent<UISpriteAnimation>();

		Event_Manager = GameObject.Find ("Event_Manager").GetComponent<Event_Manager_Script> ();
		NPC_LOAD_TEXT(Localization.language);
		done = false;
	}

	// Update is called once per frame
	void Update ()
	{
		speed += Time.deltaTime*2;
		// Idle reactions run only when nothing is queued: from NONE any set np flag requests
		// CONVERSATION_READY, and from a MOVE_* or CONVERSATION_READY step, all flags clear hides
		// the balloon and returns to NONE.
		if (next_step == STEP.NONE)
        {
			switch (step)
			{
			case STEP.NONE:
				if (player.np.up || player.np.down || player.np.left || player.np.right)
				{
					next_step = STEP.CONVERSATION_READY;
				}
				break;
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
			case STEP.CONVERSATION_READY:
				if (!player.np.up && !player.np.down && !player.np.left && !player.np.right)
				{
					Disappear ();
					step = STEP.NONE;
				}
				break;

			}
		}
		// A loop rather than an if, so an entry action that queues another step (CONVERSATION
		// without Ready) has that step committed in the same frame.
		while (next_step != STEP.NONE)
		{
			step = next_step;
			next_step = STEP.NONE;
			switch (step)
			{
			// Entry only records the direction and target; nothing moves until MOVE is requested.
			// Example: from (0,0,0) the target is (128,64,0).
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
			// Ani_int 1 and 4 pick the up-right walk frames, 2 and 3 the down-left ones; the
			// balloon is cleared and speed zeroed so the lerp starts at Now_position.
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
				if(Ready)
				{
					Conversation();
				}
				else if(!Ready)
				{
					// Without Ready the player's forced input is released and the NPC goes back to
					// waiting.
					player.C_I = Player_Controller_script.Compulsion_Input.NONE;
					next_step = STEP.CONVERSATION_READY;
				}
				break;
			case STEP.MONOLOGUE:
				Monolouge();
				break;
			case STEP.MONOLOGUE_DONE:
				StartCoroutine(Monologue_Done_Coroutine());
				break;
			}
		}

		switch (step)
		{
		case STEP.MOVE:
			GetComponent<Transform>().localPosition = Vector3.Lerp (Now_position, Next_position, speed);
			// Exact equality holds once speed reaches 1, because Lerp then returns Next_position
			// itself; the walk animation must also have finished.
			if (transform.localPosition == Next_position && !Npc_ani.isPlaying)
			{
				Now_position = GetComponent<Transform>().localPosition;

				// On arrival the cursor moves to the next line: a direction marker sets a new
				// target and queues MOVE directly, skipping the MOVE_* entries; an empty line ends
				// the block and calls Upgrade_Event; any other line returns to NONE.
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
					else if (lines [Sentence_number] == string.Empty)
					{
						Upgrade_Event ();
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

    /// <summary>
    /// Shows the line at the cursor and advances it; on an empty line it shows Done_Text without
    /// advancing, so later calls keep showing it, and releases the player's forced input.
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
		// The balloon sprite is picked from the label's rounded height just after the text is set,
		// e.g. 50 gives Balloon_02; other heights keep the previous sprite.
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

		// Resizes the balloon to the chosen sprite's native size before showing it.
		Balloon.MakePixelPerfect ();
		Balloon.enabled = true;
		Text_Ani.ResetToBeginning ();
	}
	public void Monolouge()
	{
		// Every call starts its own coroutine, so two calls within a second each show a line.
		StartCoroutine (Monolouge_Coroutine ());
	}
    

	public void Disappear()
	{
		Balloon.enabled = false;
		Text.text = string.Empty;
		step = STEP.NONE;
	}
    
    public void Upgrade_Event()
    {
		// Only objects named "19" or "17" report, and only while Ready; any other name does
		// nothing.
		if (this.name == "19")
		{
			if (Ready)
			{
				done = true;
                Event_Manager.next_step = Event_Manager_Script.STEP.NPC_19_DONE;				
			}
		}
		else if (this.name == "17")
		{
			if (Ready)
			{
				done = true;
                Event_Manager.next_step = Event_Manager_Script.STEP.NPC_17_DONE;				
			}
		}        
    }

    /// <summary>
    /// Picks the next step from the line at the cursor: an empty line reports the block if not
    /// done, releases input and waits; in CONVERSATION a direction marker queues the matching
    /// MOVE_* step, else waiting; in MONOLOGUE a [FFFFF0] line queues another monologue, else
    /// MONOLOGUE_DONE. In any other step it does nothing.
    /// </summary>
    public void done_tt()
    {
		if (lines [Sentence_number] == string.Empty)
		{
			if(!done)
			{
				Upgrade_Event ();
			}
			player.C_I = Player_Controller_script.Compulsion_Input.NONE;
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
					next_step = STEP.MONOLOGUE;
				}
				else
				{
					next_step = STEP.MONOLOGUE_DONE;
				}
			}
		}
    }

    /// <summary>
    /// Any other language string leaves lines unset.
    /// </summary>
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
		// A blank line in the asset becomes an empty entry, which the rest of the class reads as
		// the end of a block.
		lines = text_data.text.Split('\n');        
	}

	/// <summary>
	/// Waits one second, then shows and sizes the line at the cursor and advances the cursor.
	/// </summary>
	IEnumerator Monolouge_Coroutine()
	{
		yield return new WaitForSeconds(1);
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

	IEnumerator Monologue_Done_Coroutine()
	{
		// Skips the one-second pause while any np flag is set; the request made here is committed
		// by the next Update.
		if (player.np.up || player.np.down || player.np.left || player.np.right)
		{
			
		}
		else
		{
			yield return new WaitForSeconds(1);
		}
			
		next_step = STEP.CONVERSATION_READY;
		yield return null;		
	}

}
