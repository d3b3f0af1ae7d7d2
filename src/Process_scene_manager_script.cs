/*
 * Sets up progress indicators from the saved progress. Awake reads PROCESS and, for each
 * recognised value, fades in the matching Process_in entry and hides the sprites of every later
 * entry. Go_Waiting_Room returns to the BASE_08_TO_01_VER2 scene after a one-second pause.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Process_scene_manager_script : MonoBehaviour {
	public GameObject[] Process_in;
	void Awake() { 
		// Values 1.4, 2.41, 2.99, 3.7, 4.8, 5.9, 6.8 and 7.99 map to indexes 0 to 7. For example,
		// 3.7 fades in index 3, hides 4 to 7 and leaves 0 to 2 as they are. Every branch touches
		// index 7, so Process_in needs at least eight entries, and other values change nothing.
		if (PlayerPrefs.GetFloat ("PROCESS")== 1.4f) {
			Process_in [0].GetComponent<TweenAlpha> ().PlayForward ();
			Process_in [1].GetComponent<UISprite> ().enabled = false;
			Process_in [2].GetComponent<UISprite> ().enabled = false;
			Process_in [3].GetComponent<UISprite> ().enabled = false;
			Process_in [4].GetComponent<UISprite> ().enabled = false;
			Process_in [5].GetComponent<UISprite> ().enabled = false;
			Process_in [6].GetComponent<UISprite> ().enabled = false;
			Process_in [7].GetComponent<UISprite> ().enabled = false;
		}else if (PlayerPrefs.GetFloat ("PROCESS")== 2.41f) {
			Process_in [1].GetComponent<TweenAlpha> ().PlayForward ();
			Process_in [2].GetComponent<UISprite> ().enabled = false;
			Process_in [3].GetComponent<UISprite> ().enabled = false;
			Process_in [4].GetComponent<UISprite> ().enabled = false;
			Process_in [5].GetComponent<UISprite> ().enabled = false;
			Process_in [6].GetComponent<UISprite> ().enabled = false;
			Process_in [7].GetComponent<UISprite> ().enabled = false;
		}else   if (PlayerPrefs.GetFloat ("PROCESS")== 2.99f) {
			Process_in [2].GetComponent<TweenAlpha> ().PlayForward ();
			Process_in [3].GetComponent<UISprite> ().enabled = false;
			Process_in [4].GetComponent<UISprite> ().enabled = false;
			Process_in [5].GetComponent<UISprite> ().enabled = false;
			Process_in [6].GetComponent<UISprite> ().enabled = false;
			Process_in [7].GetComponent<UISprite> ().enabled = false;
			}else  if (PlayerPrefs.GetFloat ("PROCESS")== 3.7f) {
		Process_in [3].GetComponent<TweenAlpha> ().PlayForward ();
			Process_in [4].GetComponent<UISprite> ().enabled = false;
			Process_in [5].GetComponent<UISprite> ().enabled = false;
			Process_in [6].GetComponent<UISprite> ().enabled = false;
			Process_in [7].GetComponent<UISprite> ().enabled = false;
		}else   if (PlayerPrefs.GetFloat ("PROCESS")== 4.8f) {
			Process_in [4].GetComponent<TweenAlpha> ().PlayForward ();
			Process_in [5].GetComponent<UISprite> ().enabled = false;
			Process_in [6].GetComponent<UISprite> ().enabled = false;
			Process_in [7].GetComponent<UISprite> ().enabled = false;
		}else   if (PlayerPrefs.GetFloat ("PROCESS")== 5.9f) {
			Process_in [5].GetComponent<TweenAlpha> ().PlayForward ();
			Process_in [6].GetComponent<UISprite> ().enabled = false;
			Process_in [7].GetComponent<UISprite> ().enabled = false;
		}else  if (PlayerPrefs.GetFloat ("PROCESS")== 6.8f) {
			Process_in [6].GetComponent<TweenAlpha> ().PlayForward ();
			Process_in [7].GetComponent<UISprite> ().enabled = false;
		}else   if (PlayerPrefs.GetFloat ("PROCESS")== 7.99f) {
			Process_in [7].GetComponent<TweenAlpha> ().PlayForward ();
		}
		}
	public void Go_Waiting_Room(){
		// Started by name, so StopCoroutine with the same string can cancel it during the wait.
		StartCoroutine ("Go_Waiting_Room_Coroutine");
	}
	IEnumerator Go_Waiting_Room_Coroutine(){
		yield return new WaitForSeconds (1f);
		SceneManager.LoadScene ("BASE_08_TO_01_VER2");
		yield return null;
	}
		}
