/*
 * Plays the clear-tile and conversation clips as one-shots through its own object's AudioSource,
 * which Awake stores first.
 */
using UnityEngine;

public class Sfx_manager_script : MonoBehaviour
{
	public static Sfx_manager_script Instance;

	public AudioClip Clear_tile_sound;
	public AudioClip Normal_npc_conversation;
	AudioSource Sfx;

	void Awake ()
	{
		Instance = this;
		Sfx = GetComponent<AudioSource> ();
	}

	public void Clear_tile_sound_sfx ()
	{
		Sfx.PlayOneShot (Clear_tile_sound);
	}

	public void Normal_npc_conversation_sfx ()
	{
		Sfx.PlayOneShot (Normal_npc_conversation);
	}
}
