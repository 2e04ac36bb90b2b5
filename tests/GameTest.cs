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
	}

	protected string Play(params string[] lines)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string line in lines) Commands.Run(line);
		return output.ToString().Substring(from);
	}

	protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
