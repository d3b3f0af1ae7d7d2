using UnityEngine;

/// <summary>
/// On the object "Clear_manager". Clearing the room saves the progress value that its scene gives
/// it, so the tiles, the hall display and the loading scene see the room as cleared.
/// </summary>
public class Clear_manager : MonoBehaviour
{
	public float process;

	public void Clear_Room ()
	{
		PlayerPrefs.SetFloat ("PROCESS", process);
	}
}
