/*
 * Restarts and stops eight falling-rain tweens. Each RainDone handler switches one TweenPosition
 * to looping with a fixed start height and a one-second period, and the two handlers of each pair
 * use the same height. StopRain unhooks every handler from its tween's onFinished list, lets each
 * tween end after its current pass and destroys the rain objects.
 */
using UnityEngine;

public class RainManager : MonoBehaviour {
	public TweenPosition[] Rain;
	public void RainDone1(){
					// With Loop style, the tween keeps repeating from the new from.y without
					// needing the handler again.
					Rain[0].style = UITweener.Style.Loop;
					Rain[0].from.y = -2200f;
					Rain[0].duration = 1.0f;
		Rain[0].enabled = true;
			}
	public void RainDone12(){
		Rain[1].style = UITweener.Style.Loop;
		Rain[1].from.y = -2200f;
		Rain[1].duration = 1.0f;
		Rain[1].enabled = true;
	}
	public void RainDone2(){
					Rain[2].style = UITweener.Style.Loop;
					Rain[2].from.y = -2000f;
					Rain[2].duration = 1.0f;
		Rain[2].enabled = true;
			}
	public void RainDone22(){
		Rain[3].style = UITweener.Style.Loop;
		Rain[3].from.y = -2000f;
		Rain[3].duration = 1.0f;
		Rain[3].enabled = true;
	}
	public void RainDone3(){
					Rain[4].style = UITweener.Style.Loop;
					Rain[4].from.y = -2335f;
					Rain[4].duration =1.0f;
		Rain[4].enabled = true;
			}
	public void RainDone32(){
		Rain[5].style = UITweener.Style.Loop;
		Rain[5].from.y = -2335f;
		Rain[5].duration =1.0f;
		Rain[5].enabled = true;
	}
	public void RainDone4(){
					Rain[6].style = UITweener.Style.Loop;
					Rain[6].from.y = -2500f;
					Rain[6].duration =1.0f;
		Rain[6].enabled = true;
			}
	public void RainDone42(){
		Rain[7].style = UITweener.Style.Loop;
		Rain[7].from.y = -2500f;
		Rain[7].duration =1.0f;
		Rain[7].enabled = true;
	}
	public void StopRain(){
		// Removing the handlers first stops a finishing tween from switching itself back to
		// looping.
		EventDelegate.Remove (Rain [0].onFinished, RainDone1);
		EventDelegate.Remove (Rain [1].onFinished, RainDone12);
		EventDelegate.Remove (Rain [2].onFinished, RainDone2);
		EventDelegate.Remove (Rain [3].onFinished, RainDone22);
		EventDelegate.Remove (Rain [4].onFinished, RainDone3);
		EventDelegate.Remove (Rain [5].onFinished, RainDone32);
		EventDelegate.Remove (Rain [6].onFinished, RainDone4);
		EventDelegate.Remove (Rain [7].onFinished, RainDone42);
		foreach (TweenPosition rain in Rain) {
			rain.style = UITweener.Style.Once;
			// The 1.5 s delay is longer than the 1 s duration the handlers set, so a running pass
			// can finish before its object is destroyed.
			Destroy (rain.gameObject, 1.5f);
		}
	}
	}
