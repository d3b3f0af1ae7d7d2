using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// On the object "GameManager": opens the scene that an exit leads to. The stages are reached
/// through the loading scene, which picks the room from the saved PROCESS.
/// </summary>
public class Game_manager_script : MonoBehaviour
{
	public void Go_Stage ()
	{
		SceneManager.LoadScene ("LOADING");
	}

	public void Go_Gallery ()
	{
		SceneManager.LoadScene ("GALLERY");
	}

	public void Go_BASE_09 ()
	{
		SceneManager.LoadScene ("BASE_09");
	}

	public void Go_BASE_01_08_VER2 ()
	{
		SceneManager.LoadScene ("BASE_08_TO_01_VER2");
	}

	public void Go_ELEVATOR ()
	{
		SceneManager.LoadScene ("ELEVATOR");
	}

	public void GoEnding ()
	{
		SceneManager.LoadScene ("ENDING");
	}
}
