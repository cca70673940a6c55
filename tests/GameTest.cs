using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh on the menu, as the start does, and reads what it printed.</summary>
public abstract class GameTest
{
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		SA_Singleton<GooglePlayConnection>.Reset();
		SA_Singleton<GooglePlayManager>.Reset();
		SA_Singleton<SPFacebook>.Reset();
		SA_Singleton<AndroidAdMobController>.Reset();
		SA_Singleton<AndroidNotificationManager>.Reset();
		GameplayLogic.gameOver = GameplayLogic.gameStart = GameplayLogic.upsideDown = false;
		MultiplayerGameplayLogic.gameOver = MultiplayerGameplayLogic.gameStart = false;
		MultiplayerGameplayLogic.gameOverText = null;
		ScoreManager.score = 0;
		System.Console.SetOut(output);
		Commands.Launch();
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Commands.Run(line);
	}

	/// <summary>Loads the scene and runs its countdown, so the run has just started.</summary>
	protected static void StartRun(string scene)
	{
		Run("load " + scene, "frames 101");
	}

	protected static GameObject Find(string name)
	{
		return Engine.objects.Find(o => o.name == name);
	}

	protected static void Place(string name, float x, float y)
	{
		Find(name).transform.position = new Vector3(x, y, 0);
	}

	protected int Said(string text)
	{
		return Regex.Matches(output.ToString(), Regex.Escape(text)).Count;
	}
}
