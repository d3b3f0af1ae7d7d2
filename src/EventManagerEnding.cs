using UnityEngine;

/// <summary>
/// On the object "Event_Manager" in ENDING: the story events that the guide sends.
/// </summary>
public class EventManagerEnding : MonoBehaviour
{
	public enum STEP
	{
		NONE = -1,
		DOCENT_MIDDLE = 0,
	}

	public STEP step = STEP.NONE;
	public STEP next_step = STEP.NONE;

	void Update ()
	{
		if (next_step != STEP.NONE)
		{
			step = next_step;
			next_step = STEP.NONE;
		}
	}
}
