/*
 * Drives a tile that reacts once the player holds exactly goal dew. With a white player it slides
 * up 512 units and fades in; any other colour marks it not cleared. Tiles whose process is at or
 * below the saved PROCESS start already revealed. Touching a first tile tells Clear_manager the
 * room is cleared, and in the seventh stage it also restarts the player's countdown.
 */
using UnityEngine;

public class Clear_bloack_script : MonoBehaviour 
{
	public int goal;
	public float process;
	public bool frist_block;
	
	public int countdownN;
	public UILabel countdownLabel;
	
	Player_Controller_script Player;
	Clear_manager clear_manager;


	
	//--------------------------------------
	//bool
	public bool isclear;
	
	public enum CLEAR
	{
		NONE = -1, //NO VALUE
		CLEAR = 0, //블럭 상태 - 클리어
		NOT_CLEAR = 1, //블럭 상태 - 미클리어
		
		NUM
	}
	
	CLEAR step = CLEAR.NONE; //현재 상태
	CLEAR next_step = CLEAR.NONE; //다음 상태

	void Awake()
	{
		Player = GameObject.Find ("Player").GetComponent<Player_Controller_script> ();
		clear_manager = GameObject.Find ("Clear_manager").GetComponent<Clear_manager> ();

		this.GetComponent<UISprite> ().enabled = false;

		// The tween rises from 512 units below the placed position to the placed position, and the
		// alpha fade lasts as long.
		this.GetComponent<TweenPosition> ().from.x = this.GetComponent<Transform> ().localPosition.x;
		this.GetComponent<TweenPosition> ().to.x = this.GetComponent<Transform> ().localPosition.x;

		this.GetComponent<TweenPosition> ().from.y = this.GetComponent<Transform> ().localPosition.y - 512;
		this.GetComponent<TweenPosition> ().to.y = this.GetComponent<Transform> ().localPosition.y;
		this.GetComponent<TweenAlpha> ().duration = this.GetComponent<TweenPosition> ().duration;

		// Tiles already reached skip the animation and sound and start in CLEAR, so Update's NONE
		// check never runs for them.
		if (PlayerPrefs.GetFloat ("PROCESS") >= process)
		{
			frist_block = false;
			this.GetComponent<UISprite> ().enabled = true;
			this.GetComponent<UISprite> ().color = Color.white;
			this.GetComponent<Transform> ().localPosition = this.GetComponent<TweenPosition> ().to;
			this.GetComponent<CircleCollider2D> ().enabled = true;
			step = CLEAR.CLEAR;
		}
	}



	void Update ()
	{
		if (step == CLEAR.NONE)
		{
			if (Player.Collected_dew == goal) 
			{
				if (Player.color_step == Player_Controller_script.PLAYER_COLOR.WHITE)
				{	
					// PROCESS values in (7.5, 7.9] also need a non-negative countdown; otherwise
					// the label shows Fail and the step stays NONE, so the check repeats next
					// frame.
					if(PlayerPrefs.GetFloat("PROCESS") > 7.5 && PlayerPrefs.GetFloat("PROCESS") <= 7.9f)
					{
						if(Player.countdown >= 0)
						{
							next_step = CLEAR.CLEAR;
							isclear = true;
						}
						else
						{
							countdownLabel.text = "Fail";
						}
					}
					else
					{
						next_step = CLEAR.CLEAR;
					}
				} 
				else
				{
					next_step = CLEAR.NOT_CLEAR;
				}
			}
		}
		
		// Applies a pending transition once, so the sound and tween start only when the state is
		// entered.
		while (next_step != CLEAR.NONE)
		{
			step = next_step;
			next_step = CLEAR.NONE;
			
			switch (step)
			{
			case CLEAR.CLEAR:
				if (frist_block) 
				{
					Sfx_manager_script.Instance.Clear_tile_sound_sfx();
				}

				this.GetComponent<UISprite> ().enabled = true;
				this.GetComponent<UISprite> ().color = Color.white;
				this.GetComponent<TweenPosition> ().PlayForward ();
				this.GetComponent<TweenAlpha> ().PlayForward ();

				break;

			case CLEAR.NOT_CLEAR:
				if (frist_block) 
				{
					Sfx_manager_script_2.Instance.Game_Over_Sfx();
				}

				break;
			}
		}
		switch (step)
		{
		case CLEAR.CLEAR:
			// The collider turns on only after the tween reaches its end position.
			if (this.GetComponent<Transform> ().localPosition == this.GetComponent<TweenPosition> ().to)
			{
				this.GetComponent<CircleCollider2D> ().enabled = true;
			}

			break;
		}
	}

	//--------------------------------------
	void OnTriggerEnter2D(Collider2D other) 
	{
		if (frist_block) 
		{
			if (other.gameObject.name == "Player") 
			{
				frist_block = false;
				clear_manager.Clear_Room ();
				if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "9.SEVENTH_STAGE")
				{
					Player.countdown = countdownN;
					countdownLabel.color = Color.white;
					isclear = false;
				}
			}
		}
	}
}
