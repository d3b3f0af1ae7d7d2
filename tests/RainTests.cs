/*
 * Builds eight TweenPosition drops, each rising from -3000 to 1000 over 2 s at x = 100·i, and
 * hooks each one's onFinished to its own RainManager handler in list order. The tests run
 * quarter-second frames and check how those handlers reset the drops and how StopRain ends them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RainTests : Scene
{
	readonly RainManager rain = Room.Add<RainManager> ("Rain_manager");

	public RainTests ()
	{
		EventDelegate.Callback[] handlers = {
			rain.RainDone1, rain.RainDone12, rain.RainDone2, rain.RainDone22,
			rain.RainDone3, rain.RainDone32, rain.RainDone4, rain.RainDone42,
		};
		rain.Rain = new TweenPosition[handlers.Length];
		for (int i = 0; i < handlers.Length; i++)
		{
			rain.Rain [i] = Room.Add<TweenPosition> ("Rain " + i);
			rain.Rain [i].from = new Vector3 (i * 100f, -3000f, 0f);
			rain.Rain [i].to = new Vector3 (i * 100f, 1000f, 0f);
			rain.Rain [i].duration = 2f;
			EventDelegate.Add (rain.Rain [i].onFinished, handlers [i]);
		}
	}

	[Fact]
	public void Each_drop_loops_every_second_from_its_start_height_after_its_first_fall ()
	{
		Host.Run (2f, 0.25f);
		// After the first fall, the drops in pairs restart from -2200, -2000, -2335 and -2500 and
		// loop with a 1 s duration.
		Assert.Equal (new float[] { -2200f, -2200f, -2000f, -2000f, -2335f, -2335f, -2500f, -2500f }, rain.Rain.Select (drop => drop.from.y));
		Assert.All (rain.Rain, drop => Assert.Equal (UITweener.Style.Loop, drop.style));
		Assert.All (rain.Rain, drop => Assert.Equal (1f, drop.duration));
		Host.Run (10.5f, 0.25f);
		// At 12.5 s, drop 0 is half a period into its loop, at (-2200 + 1000) / 2 = -600.
		Assert.Equal ((-2200f + 1000f) / 2f, rain.Rain [0].transform.localPosition.y);
	}

	[Fact]
	public void Stopped_rain_finishes_its_pass_unhooked_and_is_gone_after_one_and_a_half_seconds ()
	{
		Host.Run (2.5f, 0.25f);
		rain.StopRain ();
		Host.Run (0.5f, 0.25f);
		// Half a second after StopRain every tween is disabled but each object still exists; one
		// second later all are gone.
		Assert.All (rain.Rain, drop => Assert.False (drop.enabled));
		Assert.All (rain.Rain, drop => Assert.True (GameObject.Find (drop.name)));
		Host.Run (1f, 0.25f);
		Assert.All (rain.Rain, drop => Assert.Null (GameObject.Find (drop.name)));
	}
}
