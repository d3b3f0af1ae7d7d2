/*
 * Each late frame, eases this object toward the player, raised 64 units in the waiting room or 240
 * otherwise. Following pauses while Zoom_out is set or no player is assigned.
 */
using UnityEngine;

public class Camera_Chasing : MonoBehaviour 
{
	public Transform Player;
	Transform my_position;
	
	public bool Zoom_out;
	public bool Waiting_room;

	public void Awake ()
	{
		Zoom_out = false;
		my_position = this.GetComponent<Transform> ();
	}
	Vector3 position;
	
	public void LateUpdate ()
	{
		if (!Zoom_out) 
		{
			if (Player) 
			{
				if(Waiting_room)
				{
				position = new Vector3 (Player.localPosition.x, Player.localPosition.y + 64, 0);
				}
				else
				{
					
				position = new Vector3 (Player.localPosition.x, Player.localPosition.y + 240, 0);
					
				}
				my_position.localPosition = Vector3.Lerp (my_position.localPosition, position, 0.05f);
			}
		} 
	}
}
