using UnityEngine;

public class TouchCamera : MonoBehaviour 
{
	Camera_manager_script Camera_Manager;
	public float change_ortho;


	float orthoZoomSpeed = 0.006f;        // The rate of change of the orthographic size in orthographic mode.
	
	void Start()
	{
		// Needs an object named "Camera_manager", because its v sets the zoom limits.
		Camera_Manager = GameObject.Find("Camera_manager").GetComponent<Camera_manager_script>();
	}

	void Update()
	{

		// If there are two touches on the device...
		if (Input.touchCount == 2)
		{
			// Store both touches.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
			
			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
			
			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

			// ... change the orthographic size based on the change in distance between the touches.
			if(GetComponent<Camera>().orthographic)
			{
				GetComponent<Camera>().orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
				
				// Keep the orthographic size between half and one and a half times the base size.
				GetComponent<Camera>().orthographicSize = Mathf.Min (GetComponent<Camera>().orthographicSize, Camera_Manager.v * 1.5f);
				GetComponent<Camera>().orthographicSize = Mathf.Max(GetComponent<Camera>().orthographicSize, Camera_Manager.v * 0.5f);
				
				change_ortho = GetComponent<Camera>().orthographicSize;
				// Saved on every pinch frame. With stats 0, Camera_manager lerps toward this value
				// each frame, so an unsaved zoom would be pulled back.
				PlayerPrefs.SetFloat ("ORTHO", change_ortho);
			}		
		}
	}
}
