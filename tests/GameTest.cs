using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Boots the game as the start does, on a fresh save folder, and drives it with the start's typed lines.
public abstract class GameTest : IDisposable
{
	protected readonly string saves = Path.Combine(Path.GetTempPath(), "dino-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Host.Reset();
		Program.Boot(saves);
	}

	public void Dispose()
	{
		Host.Reset();
		if (Directory.Exists(saves)) Directory.Delete(saves, true);
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines) Program.Do(line);
	}

	protected static GameManager.GameState State { get { return GameManager.Instance.GetCurrentGameState(); } }

	protected static GameObject Screen(string tag) { return GameObject.FindGameObjectWithTag(tag); }

	protected static string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
}
