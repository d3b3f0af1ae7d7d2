/*
 * Sends the player to another scene when the object named Player enters this trigger while
 * Possible is set, passing Next_Scene_Name to the matching Game_manager_script method; unmatched
 * names do nothing.
 */
using UnityEngine;

public class Stage_Move_Script : MonoBehaviour {
    public string Next_Scene_Name;    // Scene Name

    public bool Possible;

    private Game_manager_script Game_Manager;


    private void Awake() {
        // Looks up the manager once by object name, so an object named GameManager must exist when
        // this awakes.
        Game_Manager = GameObject.Find("GameManager").GetComponent<Game_manager_script>();
    }


    private void OnTriggerEnter2D(Collider2D other) {
        if (Possible == true) {
            if (other.gameObject.name == "Player") {
                if (Next_Scene_Name == "STAGE") {
                    Game_Manager.Go_Stage();
                }
                else if (Next_Scene_Name == "Gallery") {
                    Game_Manager.Go_Gallery();
                }
                else if (Next_Scene_Name == "BASE_09") {
                    Game_Manager.Go_BASE_09();
                }
                else if (Next_Scene_Name == "BASE_08_TO_01_VER2") {
                    Game_Manager.Go_BASE_01_08_VER2();
                }
                else if (Next_Scene_Name == "ELEVATOR") {
					// At PROCESS 7.99 the elevator exit leads to the ending instead.
					if (PlayerPrefs.GetFloat ("PROCESS") == 7.99f) {
						Game_Manager.GoEnding ();
					} else {
						Game_Manager.Go_ELEVATOR ();
					}
                }
            }
        }
    }


}
