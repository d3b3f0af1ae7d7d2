/*
 * Drives a scripted NPC that speaks lines from a text asset and walks diagonal steps between them.
 * Start picks the asset from the saved PROCESS value and the Localization language, and each line
 * is shown in a speech balloon sized to fit it. Each frame, Update first polls the player's np
 * flags if nothing is queued, then drains next_step and runs each entered step's setup once, then
 * moves the sprite while step is MOVE. Markers inside lines steer what follows: [FFFFF1] to
 * [FFFFF4] pick a direction, [FFFFF0] chains a monologue line and [FFFFF9] raises the ending
 * event. Sentence_number is the shared cursor into lines, and an empty entry ends the script.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Docent_script : MonoBehaviour {
    /// <summary>
    /// MOVE_UP to MOVE_RIGHT only record the direction and target of a step, while MOVE performs
    /// the walk; in next_step, NONE means no transition is pending.
    /// </summary>
    public enum STEP {
        NONE = -1,
        MOVE_UP = 0,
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
    /// next_step is a request that the loop in Update copies into step before resetting it to NONE;
    /// writing next_step instead of step is what makes a state's entry setup run.
    /// </summary>
    public STEP step = STEP.NONE;
    public STEP next_step = STEP.NONE;
    /// <summary>
    /// Cursor into lines; showing a line advances it, so done() inspects the line after the one on
    /// screen, which is where the markers sit.
    /// </summary>
    int Sentence_number;
    string[] lines;

    /// <summary>
    /// Start point of the current walk, updated only on arrival, so each step is offset from where
    /// the previous one ended.
    /// </summary>
    public Vector3 Now_position;
    public Vector3 Next_position;

    /// <summary>
    /// Interpolation factor for the walk, not a velocity: it grows by 2.25 per second and is zeroed
    /// on entering MOVE.
    /// </summary>
    float speed;

    Player_Controller_script player;
    TypewriterEffect Text_Ani;
    UILabel Text;
    /// <summary>
    /// Direction code 1 to 4 matching MOVE_UP, MOVE_DOWN, MOVE_LEFT and MOVE_RIGHT, read on
    /// entering MOVE to pick the walk animation.
    /// </summary>
    public int Ani_int = 0;
    UISpriteAnimation Npc_ani;
    public GameObject Text_Object;
    public UISprite Balloon;
    public TextAsset[] Docent_TextAsset_Kr;
    public TextAsset[] Docent_TextAsset_En;
    /// <summary>
    /// Checked on entering CONVERSATION: false shows no line, resets player.C_I to NONE and returns
    /// straight to CONVERSATION_READY.
    /// </summary>
    public bool Ready = false;
    /// <summary>
    /// Shown instead of a script line once the cursor reaches an empty entry; it is set together
    /// with lines in Docent_Load_Text.
    /// </summary>
    string Done_text;
    string language;
    void Start() {
        player = GameObject.Find("Player").GetComponent<Player_Controller_script>();
        Text = Text_Object.GetComponent<UILabel>();
        Text_Ani = Text_Object.GetComponent<TypewriterEffect>();
        Now_position = this.GetComponent<Transform>().localPosition;
        Npc_ani = this.GetComponent<UISpriteAnimation>();
        // The language is read only once here, so a later change of Localization.language does not
        // reload the script.
        language = Localization.language;
        // Must follow the language read above, because Docent_Load_Text branches on it.
        Docent_Load_Text (PlayerPrefs.GetFloat ("PROCESS"));
    }



    void Update() {
        // Grows every frame in every state, but only the MOVE step reads it, and that step first
        // resets it to 0.
        speed += Time.deltaTime * 2.25f;
        // Input is polled only when nothing is queued, so a pending transition always takes
        // priority over player input in that frame.
        if (next_step == STEP.NONE) {
            switch (step) {
                case STEP.NONE:
                    // Any set np flag wakes the idle NPC into CONVERSATION_READY.
                    if (player.np.up == true || player.np.down == true || player.np.left == true || player.np.right == true) {
                        next_step = STEP.CONVERSATION_READY;
                    }

                    break;
            case STEP.MOVE_UP:
                // Once every np flag is clear, a direction step that has not started walking, or a
                // ready state, hides the balloon and returns to idle.
                if (player.np.up == false && player.np.down == false && player.np.left == false && player.np.right == false) {
                        Disappear();

                        step = STEP.NONE;
                    }
                break;
            case STEP.MOVE_DOWN:
                if (player.np.up == false && player.np.down == false && player.np.left == false && player.np.right == false) {
                        Disappear();

                        step = STEP.NONE;
                    }

                break;
            case STEP.MOVE_LEFT:
                if (player.np.up == false && player.np.down == false && player.np.left == false && player.np.right == false) {
                        Disappear();

                        step = STEP.NONE;
                    }

                break;
            case STEP.MOVE_RIGHT:
                if (player.np.up == false && player.np.down == false && player.np.left == false && player.np.right == false) {
                        Disappear();

                        step = STEP.NONE;
                    }

                break;
            case STEP.CONVERSATION_READY:
                if (player.np.up == false && player.np.down == false && player.np.left == false && player.np.right == false) {
                        Disappear();

                        step = STEP.NONE;
                    }

                break;

                    

                    
            }
        }
        // A loop rather than a single test, so a step's setup can queue another step in the same
        // frame: entering CONVERSATION with Ready false queues CONVERSATION_READY, and that is
        // applied on the next pass before the frame ends.
        while (next_step != STEP.NONE) {
            step = next_step;
            next_step = STEP.NONE;
            switch (step) {
                case STEP.MOVE_UP:
                    Ani_int = 1;
                    // A diagonal step of 128 by 64 units; the other three cases flip the signs so
                    // that together they cover all four diagonals.
                    Next_position = new Vector3(Now_position.x+ 128f, Now_position.y + 64f , Now_position.z );
                    break;
                case STEP.MOVE_DOWN:
                    Ani_int = 2;
                    Next_position = new Vector3(Now_position.x - 128f, Now_position.y - 64f, Now_position.z);
                    break;
                case STEP.MOVE_LEFT:
                    Ani_int = 3;
                    Next_position = new Vector3(Now_position.x - 128f, Now_position.y + 64f, Now_position.z);
                    break;
                case STEP.MOVE_RIGHT:
                    Ani_int = 4;
                    Next_position = new Vector3(Now_position.x + 128f, Now_position.y - 64f, Now_position.z);
                    break;
                case STEP.MOVE:
                    // Directions 1 and 4 share the up-right sprite set, and 2 and 3 share the
                    // down-left one; an Ani_int of 0 keeps the previous prefix.
                    switch (Ani_int) {
                        case 1:
                            Npc_ani.namePrefix = "PPlayerUR";
                            break;
                        case 2:
                            Npc_ani.namePrefix = "PPlayerDL";
                            break;
                        case 3:
                            Npc_ani.namePrefix = "PPlayerDL";
                            break;
                        case 4:
                            Npc_ani.namePrefix = "PPlayerUR";
                            break;

                    }
                    // Restarts the walk cycle from its first frame; the arrival check also waits
                    // for this animation to stop.
                    Npc_ani.ResetToBeginning();
                    Balloon.enabled = false;
                    Text.text = string.Empty;
                    // Zeroing speed restarts the interpolation at Now_position.
                    speed = 0;
                    break;
                case STEP.CONVERSATION:
                    if (Ready == true) {
                        Conversation();

                    }
                    else if (Ready == false) {
                        player.C_I = Player_Controller_script.Compulsion_Input.NONE;
                        next_step = STEP.CONVERSATION_READY;
                    }
                    break;
                case STEP.MONOLOGUE:
                    // Starts a coroutine, so the line appears after that coroutine's delay rather
                    // than during this loop.
                    Monolouge();

                    break;
                case STEP.MONOLOGUE_DONE:
                    // The coroutine can set next_step before its first yield, and when it does,
                    // this same loop applies the change at once.
                    StartCoroutine(Monologue_Done_Coroutine());
                    break;
            }
        }
        switch (step) {
            case STEP.MOVE:
            // Vector3.Lerp clamps speed to 1, so a walk takes about 1 / 2.25 ≈ 0.44 s and then
            // lands exactly on Next_position, which lets the equality test below succeed.
            this.GetComponent<Transform>().localPosition = Vector3.Lerp(Now_position, Next_position, speed);
            // Arrival needs both the exact target position and a walk animation that has stopped
            // playing.
            if (this.transform.localPosition == Next_position && Npc_ani.isPlaying == false) {
                    Now_position = this.GetComponent<Transform>().localPosition;
                    if (lines[Sentence_number] == string.Empty) {



                    }
                    else {
                        // Advances past the line that prompted this walk and tests the following
                        // one: another direction marker chains a further step from the new
                        // Now_position, and [FFFFF0] starts a monologue.
                        Sentence_number = Sentence_number + 1;
                        if (lines[Sentence_number].Contains("[FFFFF1]")) {
                            Ani_int = 1;
                            Next_position = new Vector3(Now_position.x + 128f, Now_position.y + 64f, Now_position.z);
                            // Queued rather than assigned, so the MOVE entry setup runs again,
                            // picking the new sprite prefix and zeroing speed; it is applied at
                            // the start of the next frame.
                            next_step = STEP.MOVE;
                        }
                        else if (lines[Sentence_number].Contains("[FFFFF2]")) {
                            Ani_int = 2;
                            Next_position = new Vector3(Now_position.x - 128f, Now_position.y - 64f, Now_position.z);
                            next_step = STEP.MOVE;
                        }
                        else if (lines[Sentence_number].Contains("[FFFFF3]")) {
                            Ani_int = 3;
                            Next_position = new Vector3(Now_position.x - 128f, Now_position.y + 64f, Now_position.z);
                            next_step = STEP.MOVE;
                        }
                        else if (lines[Sentence_number].Contains("[FFFFF4]")) {
                            Ani_int = 4;
                            Next_position = new Vector3(Now_position.x + 128f, Now_position.y - 64f, Now_position.z);
                            next_step = STEP.MOVE;
                        }
                        else if (lines[Sentence_number].Contains("[FFFFF0]")) {
                            next_step = STEP.MONOLOGUE;
                        } else if (lines[Sentence_number].Contains(string.Empty))
                        {
                            // Any line without a marker ends the walk and returns to idle, and the
                            // balloon stays hidden because entering MOVE cleared it.
                            step = STEP.NONE;
                        }

                        else {
                            step = STEP.NONE;
                        }
                    }
                }
                break;

        }
    }

    /// <summary>
    /// Touching an object named D_Tween plays this object's TweenAlpha forward.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.name == "D_Tween") {
            this.GetComponent<TweenAlpha>().PlayForward();
        }
    }
    /// <summary>
    /// Shows the line at the cursor and advances the cursor. At an empty entry it shows Done_text
    /// instead, leaves the cursor in place and resets player.C_I to NONE, so later calls keep
    /// showing Done_text.
    /// </summary>
    public void Conversation() {

        if (lines[Sentence_number] == string.Empty) {
            Text.text = Done_text;
            player.C_I = Player_Controller_script.Compulsion_Input.NONE;
        }
        else {
            Text.text = lines[Sentence_number];
            Sentence_number = Sentence_number + 1;
        }
        Sfx_manager_script.Instance.Normal_npc_conversation_sfx();
        // The rounded label height picks the balloon: 26 gives Balloon_01, 50 gives Balloon_02,
        // and so on up to 150 for Balloon_06; any other height keeps the previous sprite.
        float Text_y = Mathf.Round(Text.localSize.y);
        if (Text_y == 26f) {
            Balloon.spriteName = "Balloon_01";
        }
        else if (Text_y == 50f) {
            Balloon.spriteName = "Balloon_02";
        }
        else if (Text_y == 76f) {
            Balloon.spriteName = "Balloon_03";
        }
        else if (Text_y == 100f) {
            Balloon.spriteName = "Balloon_04";
        }
        else if (Text_y == 126f) {
            Balloon.spriteName = "Balloon_05";
        }
        else if (Text_y == 150f) {
            Balloon.spriteName = "Balloon_06";
        }
        // Resizes the balloon to the chosen sprite's native size before it is shown.
        Balloon.MakePixelPerfect();
        Balloon.enabled = true;
        // Restarts the typewriter so the new text types out from its first character.
        Text_Ani.ResetToBeginning();
    }

    public void Monolouge() {
        StartCoroutine(Monolouge_Coroutine());
    }
    /// <summary>
    /// Hides the balloon and text and forces idle; the cursor is kept, so the next exchange
    /// continues where this one stopped.
    /// </summary>
    public void Disappear() {
        Balloon.enabled = false;

        Text.text = string.Empty;
        step = STEP.NONE;
    }

    /// <summary>
    /// Chooses the next step from the line at the cursor, which is the one after the line just
    /// shown. An empty entry ends the exchange in any state; otherwise the result depends on
    /// whether a conversation or a monologue is running, and in any other state nothing is queued.
    /// </summary>
    public void done() {
        if (lines[Sentence_number] == string.Empty) {
            player.C_I = Player_Controller_script.Compulsion_Input.NONE;
            next_step = STEP.CONVERSATION_READY;

        }
        else if (step == STEP.CONVERSATION) {
            // A direction marker queues a direction step, which only records the target, and the
            // cursor stays on the marker line.
            if (lines[Sentence_number].Contains("[FFFFF1]")) {

                next_step = STEP.MOVE_UP;
            }
            else if (lines[Sentence_number].Contains("[FFFFF2]")) {

                next_step = STEP.MOVE_DOWN;

            }
            else if (lines[Sentence_number].Contains("[FFFFF3]")) {

                next_step = STEP.MOVE_LEFT;

            }
            else if (lines[Sentence_number].Contains("[FFFFF4]")) {

                next_step = STEP.MOVE_RIGHT;


            }
            else if (lines[Sentence_number].Contains("[FFFFF9]")) {
                // [FFFFF9] has an effect only in the ENDING scene, where it moves the ending event
                // manager to DOCENT_MIDDLE; in other scenes it behaves like a plain line.
                if (SceneManager.GetActiveScene().name == "ENDING")
                {
                    GameObject.Find("Event_Manager").GetComponent<EventManagerEnding>().next_step = EventManagerEnding.STEP.DOCENT_MIDDLE;
                }
                next_step = STEP.CONVERSATION_READY;
            }
            else {
                next_step = STEP.CONVERSATION_READY;

            }
        }
        else if (step == STEP.MONOLOGUE) {

            // A monologue keeps going while each following line carries [FFFFF0]; assigning
            // MONOLOGUE again still re-runs its entry, because the Update loop tests next_step and
            // not a change of step.
            if (lines[Sentence_number].Contains("[FFFFF0]")) {

                next_step = STEP.MONOLOGUE;
            }
            else {
                // Otherwise the monologue ends through MONOLOGUE_DONE, which decides how long to
                // wait.
                next_step = STEP.MONOLOGUE_DONE;
            }

        }
    }
    /// <summary>
    /// Maps exact PROCESS values to a script index and a closing line. 0.5 uses index 0 in BASE_09
    /// and index 1 in ELEVATOR, then 1.4, 2.41, 2.99, 3.7, 4.8, 5.9, 6.8 and 7.99 use indexes 2 to
    /// 9 in that order, so the Korean and English arrays must share this layout. Any other value,
    /// scene or language leaves lines and Done_text unchanged.
    /// </summary>
    public void Docent_Load_Text (float Process){
		if (Process == 0.5f) {
			if (SceneManager.GetActiveScene ().name == "BASE_09") {
				if (language == "한국어") {
					Done_text = "...";
					loadText (Docent_TextAsset_Kr [0]);
				} else if (language == "ENGLISH") {
					Done_text = "...";
					loadText (Docent_TextAsset_En [0]);
				}				
			} else if (SceneManager.GetActiveScene ().name == "ELEVATOR") {
				if (language == "한국어") {
					Done_text = "1관입니다. 좋은 시간되시길.";
					loadText (Docent_TextAsset_Kr [1]);
				} else if (language == "ENGLISH") {
					Done_text = "This is number 1 hall. I hope you have good time.";
					loadText (Docent_TextAsset_En [1]);
				}				
			}
		} 
		else if (Process == 1.4f) {
			if (language == "한국어") {
				Done_text = "건투를 빌어요.";
				loadText (Docent_TextAsset_Kr [2]);
			} else if (language == "ENGLISH") {
				Done_text = "Good luck.";
				loadText (Docent_TextAsset_En [2]);
			}				
		} 
		else if (Process == 2.41f) {
			if (language == "한국어") {
				Done_text = "부디 긴장을 늦추지 마세요.";
				loadText (Docent_TextAsset_Kr [3]);
			} else if (language == "ENGLISH") {
				Done_text = "Please don’t ease your tension.";
				loadText (Docent_TextAsset_En [3]);
			}				
		} 
		else if (Process == 2.99f) {
			if (language == "한국어") {
				Done_text = "이번에도 잘 해낼 거라 믿을게요.";
				loadText (Docent_TextAsset_Kr [4]);
			} else if (language == "ENGLISH") {
				Done_text = "I believe you can do it this time as well.";
				loadText (Docent_TextAsset_En [4]);
			}				
		}
		else if (Process == 3.7f) {
			if (language == "한국어") {
				Done_text = "힘들겠지만 포기하지 말아요.";
				loadText (Docent_TextAsset_Kr [5]);
			} else if (language == "ENGLISH") {
				Done_text = "It must be tough but don’t give up.";
				loadText (Docent_TextAsset_En [5]);
			}				
		}
		else if (Process == 4.8f) {
			if (language == "한국어") {
				Done_text = "좋아요. 벌써 6관이군요.";
				loadText (Docent_TextAsset_Kr [6]);
			} else if (language == "ENGLISH") {
				Done_text = "Great. It is already 6 hall.";
				loadText (Docent_TextAsset_En [6]);
			}				
		}
		else if (Process == 5.9f) {
			if (language == "한국어") {
				Done_text = "거의 다 왔네요. 힘내요.";
				loadText (Docent_TextAsset_Kr [7]);
			} else if (language == "ENGLISH") {
				Done_text = "You are almost there. Cheer up.";
				loadText (Docent_TextAsset_En [7]);
			}				
		}
		else if (Process == 6.8f) {
			if (language == "한국어") {
				Done_text = "마지막 관이에요.";
				loadText (Docent_TextAsset_Kr [8]);
			} else if (language == "ENGLISH") {
				Done_text = "This is the last hall.";
				loadText (Docent_TextAsset_En [8]);
			}				
		}
		else if (Process == 7.99f) {
			if (language == "한국어") {
				Done_text = "제가 해줄 수 있는 말은 여기까지예요. 잘 가요, 가여운 이슬.";
				loadText (Docent_TextAsset_Kr [9]);
			} else if (language == "ENGLISH") {
				Done_text = "This is all I can say to you. Goodbye, my poor dew.";
				loadText (Docent_TextAsset_En [9]);
			}				
		}
	}
    /// <summary>
    /// Splitting on '\n' turns blank lines and a trailing newline into empty entries, which are the
    /// end markers the other methods test for.
    /// </summary>
    public void loadText(TextAsset text_data) {
        lines = text_data.text.Split('\n');
    }
    IEnumerator Monolouge_Coroutine() {
        // The delay before the line appears depends on object name and scene: an object named
        // Docent waits 2 s in ELEVATOR or ENDING and not at all in other scenes, and any other
        // object waits 1 s.
        if (name == "Docent") {
            if (SceneManager.GetActiveScene().name == "BASE_09") {
            }
            else if (SceneManager.GetActiveScene().name == "ELEVATOR" || SceneManager.GetActiveScene().name == "ENDING") {
                    yield return new WaitForSeconds(2f);

                
            }


        }
        else {
            yield return new WaitForSeconds(1f);

        }
        Sfx_manager_script.Instance.Normal_npc_conversation_sfx();
        Text.text = lines[Sentence_number];
        // Uses the same balloon sizing as Conversation, applied after the delay.
        float Text_y = Mathf.Round(Text.localSize.y);
        if (Text_y == 26f) {
            Balloon.spriteName = "Balloon_01";
        }
        else if (Text_y == 50f) {
            Balloon.spriteName = "Balloon_02";
        }
        else if (Text_y == 76f) {
            Balloon.spriteName = "Balloon_03";
        }
        else if (Text_y == 100f) {
            Balloon.spriteName = "Balloon_04";
        }
        else if (Text_y == 126f) {
            Balloon.spriteName = "Balloon_05";
        }
        else if (Text_y == 150f) {
            Balloon.spriteName = "Balloon_06";
        }
        Balloon.MakePixelPerfect();
        Balloon.enabled = true;
        Text_Ani.ResetToBeginning();
        // The cursor moves only after the line is shown, so done() then tests the line that
        // follows it.
        Sentence_number = Sentence_number + 1;
        yield return null;
    }
    IEnumerator Monologue_Done_Coroutine() {
        // If any np flag is still set, there is no wait and next_step is set before the first
        // yield, so the Update loop that started this coroutine moves to CONVERSATION_READY in the
        // same frame; otherwise the change comes after 1 s.
        if (player.np.up == true || player.np.down == true || player.np.left == true || player.np.right == true) {

        }
        else {
            yield return new WaitForSeconds(1f);

        }
        next_step = STEP.CONVERSATION_READY;

        yield return null;
    }
}
