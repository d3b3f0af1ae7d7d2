/*
 * Sizes two orthographic cameras so a 1600x900 area fits the screen, keeping that fitting size in
 * v. The first camera eases toward a size chosen by stats (0: saved ORTHO, 1: 1.75×v, 2: v), and
 * the second is set to v.
 */
using UnityEngine;

public class Camera_manager_script : MonoBehaviour 
{
	public Camera[] m_pCam;
	float perx;
	float pery;
	public float v;

	public int stats;
	
	public float speed;
	
	void Awake()
	{
		UIRoot Droot = GameObject.FindGameObjectWithTag ("UI_ROOT").GetComponent<UIRoot>();
		Droot.minimumHeight = 320;
		Droot.maximumHeight = 2048;
		
		perx = 1600f / Screen.width;
		pery = 900f / Screen.height;
		
		// The larger ratio makes both dimensions fit; a 1280x720 screen gives 1.25 for each ratio,
		// so v is 1.26 after the margin.
		v = (perx > pery) ? perx:pery;
		v = v + 0.01f;

		if (PlayerPrefs.GetFloat ("ORTHO") == 0)
		{
			PlayerPrefs.SetFloat ("ORTHO", v);
		}

		if (stats == 0)
		{
		m_pCam [0].GetComponent<Camera> ().orthographicSize = PlayerPrefs.GetFloat ("ORTHO");
		} else if (stats == 2)
		{
			m_pCam [0].GetComponent<Camera> ().orthographicSize = v;
		}	
		
		m_pCam [1].GetComponent<Camera> ().orthographicSize = v;
	}
	void Update ()
	{
		// speed only grows, and Lerp clamps it at 1, so from zero the first camera snaps to its
		// target after five seconds.
		speed += Time.deltaTime * 0.2f;
		
		
		perx = 1600f / Screen.width;
		pery = 900f / Screen.height;
		
		v = (perx > pery) ? perx:pery;
		v = v + 0.01f;

		if (stats == 0)
		{
		m_pCam [0].GetComponent<Camera> ().orthographicSize = Mathf.Lerp(m_pCam [0].GetComponent<Camera> ().orthographicSize, PlayerPrefs.GetFloat ("ORTHO"), speed);
		}
		else if(stats == 1)
		{
			m_pCam[0].GetComponent <Camera> ().orthographicSize = Mathf.Lerp(m_pCam [0].GetComponent<Camera> ().orthographicSize, v * 1.75f, speed);	
		}
		else if(stats == 2)
		{
			m_pCam[0].GetComponent <Camera> ().orthographicSize = Mathf.Lerp(m_pCam [0].GetComponent<Camera> ().orthographicSize, v, speed);	
		}

		m_pCam[1].GetComponent <Camera> ().orthographicSize = v;
	}
}
