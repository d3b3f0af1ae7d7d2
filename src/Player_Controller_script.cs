using UnityEngine;

/// <summary>
/// The dew drop on the object "Player". It holds what the rest of the room reads of it, and when it
/// runs into a character it hands the talk on.
/// </summary>
public class Player_Controller_script : MonoBehaviour
{
	// The directions pressed on the on-screen pad; the pad sets them.
	public class Pad
	{
		public bool up, down, left, right;
	}

	public enum Compulsion_Input
	{
		NONE = -1,
	}

	public enum PLAYER_COLOR
	{
		WHITE = 0,
		BLACK = 1,
	}

	public Pad np = new Pad ();
	public Compulsion_Input C_I = Compulsion_Input.NONE;
	public PLAYER_COLOR color_step = PLAYER_COLOR.WHITE;

	public int Collected_dew;
	public int countdown;
	public int STAGE;

	// A character waiting for the player says its next line; one whose line named a direction
	// walks that tile.
	void OnTriggerEnter2D (Collider2D other)
	{
		Docent_script docent = other.GetComponent<Docent_script> ();
		Npc_script npc = other.GetComponent<Npc_script> ();
		WhiteDewNpc white_dew = other.GetComponent<WhiteDewNpc> ();

		if (docent != null)
		{
			if (docent.step == Docent_script.STEP.CONVERSATION_READY)
			{
				docent.next_step = Docent_script.STEP.CONVERSATION;
			}
			else if (docent.step >= Docent_script.STEP.MOVE_UP && docent.step <= Docent_script.STEP.MOVE_RIGHT)
			{
				docent.next_step = Docent_script.STEP.MOVE;
			}
		}
		if (npc != null)
		{
			if (npc.step == Npc_script.STEP.CONVERSATION_READY)
			{
				npc.next_step = Npc_script.STEP.CONVERSATION;
			}
			else if (npc.step >= Npc_script.STEP.MOVE_UP && npc.step <= Npc_script.STEP.MOVE_RIGHT)
			{
				npc.next_step = Npc_script.STEP.MOVE;
			}
		}
		if (white_dew != null)
		{
			if (white_dew.step == WhiteDewNpc.STEP.CONVERSATION_READY)
			{
				white_dew.next_step = WhiteDewNpc.STEP.CONVERSATION;
			}
			else if (white_dew.step >= WhiteDewNpc.STEP.MOVE_UP && white_dew.step <= WhiteDewNpc.STEP.MOVE_RIGHT)
			{
				white_dew.next_step = WhiteDewNpc.STEP.MOVE;
			}
		}
	}
}
