using System;
using UnityEngine;
using Xunit;

// The engine stand-in is one host for the whole process, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test builds its scene on the stand-in host, as the example does, and leaves a new game
// behind it.
public abstract class Scene : IDisposable
{
	public void Dispose ()
	{
		Host.Reset ();
		Localization.language = "ENGLISH";
	}

	// Runs the Player into a character and plays frames until it has had its say or its walk.
	protected static void Talk (Player_Controller_script player, Component character)
	{
		Host.Contact (player.gameObject, character.gameObject);
		Host.Run (4f, 0.05f);
	}
}
