/*
 * Chooses the scene to resume from the saved PROCESS value as soon as this object awakes, after
 * asking the music manager to load its music. Exact values are checked first and select fixed
 * scenes; after them, inclusive ranges select the stage scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class loading_manager_script_02 : MonoBehaviour {
	private Music_manager_script Music_Manager;

	void Awake(){
		Music_Manager = GameObject.Find ("Music_manager").GetComponent<Music_manager_script> ();
		Music_Manager.LoadMusic ();
		loading_02 ();
	}

	public void loading_02 () {
		// Exact matches: 0 loads BASEMENT, 0.25 loads GALLERY, 0.5 loads BASE_09, and the eight
		// hall values shared with the docent script and the progress indicators load
		// BASE_08_TO_01_VER2.
		if (PlayerPrefs.GetFloat ("PROCESS") == 0f) {
			SceneManager.LoadSceneAsync ("BASEMENT");
		} else if (PlayerPrefs.GetFloat ("PROCESS") == 0.25f) {
			SceneManager.LoadSceneAsync ("GALLERY");
		} else if (PlayerPrefs.GetFloat ("PROCESS") == 0.5f) {
			SceneManager.LoadSceneAsync ("BASE_09");
		} else if (PlayerPrefs.GetFloat ("PROCESS") == 1.4f || PlayerPrefs.GetFloat ("PROCESS") == 2.41f || PlayerPrefs.GetFloat ("PROCESS") == 2.99f || PlayerPrefs.GetFloat ("PROCESS") == 3.7f || PlayerPrefs.GetFloat ("PROCESS") == 4.8f || PlayerPrefs.GetFloat ("PROCESS") == 5.9f || PlayerPrefs.GetFloat ("PROCESS") == 6.8f || PlayerPrefs.GetFloat ("PROCESS") == 7.99f) {
			SceneManager.LoadSceneAsync ("BASE_08_TO_01_VER2");
		} else if (PlayerPrefs.GetFloat ("PROCESS") >= 1f && PlayerPrefs.GetFloat ("PROCESS") <= 1.3f) {
			SceneManager.LoadSceneAsync ("3.FIRST_STAGE");
		} else if (PlayerPrefs.GetFloat ("PROCESS") >= 2 && PlayerPrefs.GetFloat ("PROCESS") <= 2.4f) {
			SceneManager.LoadSceneAsync ("4.SECOND_STAGE");
		} else if (PlayerPrefs.GetFloat ("PROCESS") >= 2.5 && PlayerPrefs.GetFloat ("PROCESS") <= 2.9f) {
			SceneManager.LoadSceneAsync ("11.SECOND_ADD_STAGE");
		} else if (PlayerPrefs.GetFloat ("PROCESS") >= 3 && PlayerPrefs.GetFloat ("PROCESS") <= 3.6f) {
			SceneManager.LoadSceneAsync ("5.THIRD_STAGE");
		} else if (PlayerPrefs.GetFloat ("PROCESS") >= 4 && PlayerPrefs.GetFloat ("PROCESS") <= 4.7f) {
			SceneManager.LoadSceneAsync ("6.FOURTH_STAGE");
		} else if (PlayerPrefs.GetFloat ("PROCESS") >= 5 && PlayerPrefs.GetFloat ("PROCESS") <= 5.8f) {
			SceneManager.LoadSceneAsync ("7.FIFTH_STAGE");
		} else if (PlayerPrefs.GetFloat ("PROCESS") >= 6 && PlayerPrefs.GetFloat ("PROCESS") <= 6.7f) {
			SceneManager.LoadSceneAsync ("8.SIXTH_STAGE");
		} else if (PlayerPrefs.GetFloat ("PROCESS") >= 7 && PlayerPrefs.GetFloat ("PROCESS") <= 7.91f) {
			SceneManager.LoadSceneAsync ("9.SEVENTH_STAGE");
		}		
	}


}
