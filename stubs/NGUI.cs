// Stand-in for the NGUI interface kit: a small working replacement of the members that src/
// calls, written from its callers. There is no atlas or renderer: a sprite is its name, and a
// label's size comes from its text laid out at a fixed number of characters a line.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int minimumHeight;
	public int maximumHeight;
}

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UISprite : UIWidget
{
	public string spriteName;

	// Sizes the widget to its sprite's pixels; with no atlas its size stays as it is.
	public void MakePixelPerfect () { }
}

public class UILabel : UIWidget
{
	public static int charactersPerLine = 24;
	public string text = "";

	// Only the height is laid out: each line of text, a blank one too, is 25 high, the whole
	// rounded up to an even height, so one to six lines give 26, 50, 76, 100, 126 and 150.
	public Vector2 localSize
	{
		get
		{
			int lines = 0;
			foreach (string line in text.Split ('\n')) lines += System.Math.Max (1, (line.Length + charactersPerLine - 1) / charactersPerLine);
			int height = lines * 25;
			return new Vector2 (0f, height + height % 2);
		}
	}
}

public class EventDelegate
{
	public delegate void Callback ();

	readonly Callback callback;

	public EventDelegate (Callback callback) { this.callback = callback; }

	public static void Add (List<EventDelegate> list, Callback callback) { list.Add (new EventDelegate (callback)); }

	public static void Remove (List<EventDelegate> list, Callback callback) { list.RemoveAll (d => d.callback == callback); }

	public static void Execute (List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray ()) d.callback ();
	}
}

// An enabled tweener plays a pass from its start to its end over duration; Loop repeats the pass,
// Once ends it, disables the tweener and then runs onFinished. Enabling it again plays a new pass.
public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop }

	public Style style = Style.Once;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate> ();
	float factor;

	public void PlayForward ()
	{
		factor = 0f;
		enabled = true;
		Sample (0f);
	}

	protected void Update ()
	{
		factor += Time.deltaTime / duration;
		if (factor < 1f || style == Style.Loop)
		{
			factor %= 1f;
			Sample (factor);
			return;
		}
		Sample (1f);
		factor = 0f;
		enabled = false;
		EventDelegate.Execute (onFinished);
	}

	protected abstract void Sample (float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample (float factor)
	{
		transform.localPosition = factor >= 1f ? to : Vector3.Lerp (from, to, factor);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 0f, to = 1f;

	protected override void Sample (float factor)
	{
		GetComponent<UIWidget> ().alpha = Mathf.Lerp (from, to, factor);
	}
}

// Reveals its label's text at charsPerSecond, then runs onFinished once. The reveal is only
// shown on a screen, so the label keeps its whole text.
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	public List<EventDelegate> onFinished = new List<EventDelegate> ();
	float revealed;
	int length = -1;

	public void ResetToBeginning ()
	{
		revealed = 0f;
		length = GetComponent<UILabel> ().text.Length;
	}

	protected void Update ()
	{
		if (length < 0) return;
		revealed += Time.deltaTime * charsPerSecond;
		if (revealed < length) return;
		length = -1;
		EventDelegate.Execute (onFinished);
	}
}

// Plays the sprites named namePrefix followed by a frame number once; with no atlas to count
// them in, frameCount says how many there are.
public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix = "";
	public int framesPerSecond = 30;
	public int frameCount = 4;
	float frame = -1f;

	public bool isPlaying { get { return frame >= 0f; } }

	public void ResetToBeginning ()
	{
		frame = 0f;
		Show ();
	}

	protected void Update ()
	{
		if (!isPlaying) return;
		frame += Time.deltaTime * framesPerSecond;
		if (frame >= frameCount) frame = -1f;
		else Show ();
	}

	void Show ()
	{
		UISprite sprite = GetComponent<UISprite> ();
		if (sprite) sprite.spriteName = namePrefix + (int)frame;
	}
}

public static class Localization
{
	public static string language = "ENGLISH";
}
