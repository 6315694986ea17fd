using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, on a save folder of its own, and drives it with the
/// start's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string save = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest ()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", save);
	}

	/// <summary>
	/// What the game logged since the last start.
	/// </summary>
	protected StringWriter log = new StringWriter();

	protected void Start ()
	{
		Engine.Reset();
		log = new StringWriter();
		Console.SetOut(log);
		Scene.Build();
	}

	/// <summary>
	/// Starts a save whose tutorial is done, as the debug panel's "Skip Tutorial" leaves it, and
	/// runs until Home is on.
	/// </summary>
	protected void StartAfterTutorial ()
	{
		Start();
		Run("step 3");
		Get<TutorialManager>().Complete();
		Models.Save();
		Restart();
		Run("step 3", "wait 2");
	}

	/// <summary>
	/// Quits, as the start does, and starts again on the same save.
	/// </summary>
	protected void Restart ()
	{
		Run("quit");
		Start();
	}

	protected string Run (params string[] lines)
	{
		var output = "";
		foreach (var line in lines) {
			output += Program.Run(line);
		}
		return output;
	}

	protected static T Get<T> () where T : MonoBehaviour
	{
		return Linker.Get<T>();
	}

	public void Dispose ()
	{
		Engine.Reset();
		if (Directory.Exists(save)) {
			Directory.Delete(save, true);
		}
	}
}
