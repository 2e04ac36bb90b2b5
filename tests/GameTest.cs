using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a new run of the game through the host's commands and reads what it prints.</summary>
public abstract class GameTest
{
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(output);
		Scenes.NewGame();
		Engine.Frame();
	}

	protected string Printed => output.ToString();

	protected string Play(params string[] lines)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string line in lines) Commands.Run(line);
		return output.ToString().Substring(from);
	}

	/// <summary>Plays arena 1 from level selection; the arena's time is then about 0.1 s.</summary>
	protected void StartRound(string seconds)
	{
		PlayerPrefs.SetString("PlayerName", "Bob");
		Play("load LevelSelection", "click LevelSelection.ButtonActions Next", "wait 0.6", "wait " + seconds);
	}

	protected static RCC_CarControllerV3[] AICars() =>
		GameObject.Find("AI").transform.Cast<Transform>().Select(t => t.GetComponent<RCC_CarControllerV3>()).ToArray();

	protected static RCC_CarControllerV3 Player() => GameObject.FindGameObjectWithTag("MainPlayer").GetComponent<RCC_CarControllerV3>();

	protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
