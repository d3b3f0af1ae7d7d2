using UnityEngine;

/// <summary>
/// On the object "Event_Manager": the story events that the map characters send.
/// </summary>
public class Event_Manager_Script : MonoBehaviour
{
	public enum STEP
	{
		NONE = -1,
		NPC_19_DONE = 0,
		NPC_17_DONE,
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
