using UnityEngine;

/// <summary>
/// On the object "Music_manager". The loading scene asks for the music in its own Awake, which may
/// come before this one's, so LoadMusic finds its AudioSource itself.
/// </summary>
public class Music_manager_script : MonoBehaviour
{
	public AudioClip Music;

	public void LoadMusic ()
	{
		AudioSource source = GetComponent<AudioSource> ();
		source.clip = Music;
		source.Play ();
	}
}
