/*
 * Plays the Game_Over clip through its object's AudioSource, which Awake stores first.
 */
using UnityEngine;

public class Sfx_manager_script_2 : MonoBehaviour
{
	public static Sfx_manager_script_2 Instance;

	public AudioClip Game_Over;
	AudioSource Sfx;

	void Awake ()
	{
		Instance = this;
		Sfx = GetComponent<AudioSource> ();
	}

	public void Game_Over_Sfx ()
	{
		Sfx.PlayOneShot (Game_Over);
	}
}
