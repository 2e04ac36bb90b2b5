/*
 * Checks which car each AI car chases, read from the targetChase of its RCC_AICarController, and
 * the front-hit markers that appear as Text children of the player's car. Targets are checked
 * after waits, because they are picked while frames run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The spawn points stand on a line (x = 0, 10, 30, 60, 100, 150) and the player's car at (0, 0, -40).</summary>
public class TargetTests : GameTest
{
	/// <summary>
	/// Returns the transform this AI car is currently chasing.
	/// </summary>
	static Transform Chase(RCC_CarControllerV3 car) => car.GetComponent<RCC_AICarController>().targetChase;

	[Fact]
	public void EachAICarChasesTheNearestOtherCarUntilTheRoundEnds()
	{
		StartRound("2.5");
		RCC_CarControllerV3[] cars = AICars();
		Transform player = Player().transform;
		Assert.Same(cars[1].transform, Chase(cars[0]));
		Assert.Same(cars[2].transform, Chase(cars[3]));
		Assert.Same(player, Chase(cars[2]));
		// No car ever chases itself.
		Assert.All(cars, c => Assert.NotSame(c.transform, Chase(c)));

		// Once cars[1] is out, cars[0] switches to another target after the wait.
		cars[1].hits = cars[1].requiredhits - 1;
		Play("collide " + cars[1].name + " " + cars[5].name, "wait 3");
		Assert.Same(cars[2].transform, Chase(cars[0]));

		// After these collisions cars[5] is the only AI car left, so the player is the only car it
		// can chase.
		foreach (RCC_CarControllerV3 car in cars) car.hits = car.requiredhits - 1;
		Play("collide " + cars[0].name + " " + cars[2].name, "collide " + cars[3].name + " " + cars[4].name, "wait 4");
		Assert.Same(player, Chase(cars[5]));

		// Once the round has ended, moving the player far away leaves cars[5]'s target unchanged.
		Play("click GameManager.ShowRestart");
		player.position = new Vector3(1000, 0, 0);
		Play("wait 3");
		Assert.Same(player, Chase(cars[5]));

		StartRound("2.5");
		// Destroying the player's car in the middle of a round must not make AI targeting throw.
		UnityEngine.Object.Destroy(Player().gameObject);
		Assert.DoesNotContain("Exception", Play("wait 7"));
	}

	[Fact]
	public void AFrontHitShowsThePlusMarkerAtMostOnceInFiveSeconds()
	{
		StartRound("6");
		GameObject player = Player().gameObject;
		string hit = "trigger " + player.name + " " + AICars()[0].name;
		Text[] Markers() => player.transform.Cast<Transform>().Select(t => t.GetComponent<Text>()).Where(t => t).ToArray();
		// Two triggers in a row leave a single + marker, and another trigger after 5.5 s adds a
		// second one.
		Play(hit, hit);
		Assert.Equal(new[] { "+" }, Markers().Select(m => m.text));
		Play("wait 5.5", hit);
		Assert.Equal(new[] { "+", "+" }, Markers().Select(m => m.text));
		// ShowDamage adds a - marker as the last child.
		Play("click Testing.ShowDamage");
		Assert.Equal("-", Markers().Last().text);
	}
}
