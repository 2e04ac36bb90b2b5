/*
 * Plays arena 1 rounds through StartRound and the host's collide, wait and click commands, then
 * checks car setup, countdown, damage, standings, payouts and the pause and end buttons. AICars
 * and Player are read again each time because cars are removed as they are knocked out. Several
 * tests set hits to one below requiredhits so that a single collision knocks a car out. Coin
 * checks are made against the starting 500.
 */
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests : GameTest
{
	[Fact]
	public void ARoundStartsWithSixNamedCarsACountdownAndTheTimer()
	{
		StartRound("1");
		// Each AI car gets its own required hit count in spawn order, and the player needs 55.
		Assert.Equal(new[] { 65, 75, 60, 80, 85, 70 }, AICars().Select(c => c.requiredhits));
		Assert.Equal(55, Player().requiredhits);
		// Help shows during a first visit and is gone five seconds later, by which time all six
		// cars have names that no longer contain AICar.
		Assert.True(GameObject.Find("Help"));
		Play("wait 5");
		Assert.False(GameObject.Find("Help"));
		Assert.Equal(6, AICars().Select(c => c.name).Distinct().Count(n => !n.Contains("AICar")));
		// The countdown shows one label per second, and control passes to every car only once it
		// reads GO.
		Assert.Contains("Counting: \"2\"", Play("wait 1", "show"));
		Assert.Contains("Counting: \"1\"", Play("wait 1", "show"));
		Assert.False(Player().canControl);
		Assert.Contains("Counting: \"GO\"", Play("wait 1", "show"));
		Assert.True(Player().canControl && AICars().All(c => c.canControl));
		Assert.Equal("Cars: 6", Find<Text>("Cars").text);
		Play("wait 4");
		Assert.Equal("179", Find<Text>("Timer").text);
	}

	[Fact]
	public void TheHelpShowsOnlyOnTheFirstVisitOfArenaOne()
	{
		StartRound("1");
		// Retry reloads Level 1; on this second visit Help does not appear and the cars are named
		// at once.
		Play("click GameManager.PauseActions Retry", "wait 0.6", "wait 1");
		Assert.Equal("Level 1", Engine.scene);
		Assert.False(GameObject.Find("Help"));
		Assert.DoesNotContain(AICars(), c => c.name.Contains("AICar"));
	}

	[Fact]
	public void HitsLowerTheHealthAndACarAtItsRequiredHitsIsOut()
	{
		StartRound("10");
		string ai = AICars()[0].name, other = AICars()[1].name;
		// A hit of 20 against the player's 55 required hits leaves the health bar at 1 - 20/55,
		// about 0.636.
		Play("collide " + ai + " " + Player().name + " 20", "wait 1.1");
		Assert.Equal(1 - 20f / 55, Find<Image>("Health").fillAmount, 4);
		Assert.Equal("30", Find<Text>("Timer").text);
		// After this collision the first AI car is reported destroyed and removed, so the count
		// drops from 6 to 5.
		Assert.Contains(ai + " Destroyed", Play("collide " + ai + " " + other + " 45", "show"));
		Assert.Equal("Cars: 5", Find<Text>("Cars").text);
		Assert.Equal(5, AICars().Length);
	}

	[Fact]
	public void EveryAICarOutFinishesFirstPaysAndOpensTheNextArena()
	{
		StartRound("10");
		RCC_CarControllerV3[] cars = AICars();
		// With every car one hit from out, the three collisions take all six out and the player
		// finishes first.
		foreach (RCC_CarControllerV3 car in cars) car.hits = car.requiredhits - 1;
		string said = Play("collide " + cars[0].name + " " + cars[1].name, "collide " + cars[2].name + " " + cars[3].name, "collide " + cars[4].name + " " + cars[5].name, "wait 1");
		GameManager gm = GameManager.ins;
		Assert.Equal("Bob Finished: 1", Find<Text>("Standing").text);
		// The first-place reward lies in [2400, 6000) and is a multiple of Randomnumber; it is
		// added to the starting 500 and unlocks arena 2.
		Assert.True(gm.reward >= 2400 && gm.reward < 6000 && gm.reward % gm.Randomnumber == 0);
		Assert.Equal(500 + gm.reward, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal("won", Find<Image>("Result").sprite.name);
		Assert.Equal(gm.completesound, gm.GetComponent<AudioSource>().clip);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelsUnlocked2"));
		Assert.Equal("Bob", Find<Text>("Place1").text);
		Assert.Equal(cars[5].name, Find<Text>("Place2").text);
		Assert.Equal(161, GameObject.Find("Rankings").transform.localPosition.y);
		Assert.Contains("success=False", said);
	}

	[Fact]
	public void TheTimeRunningOutOrThePlayerOutEndsTheRoundLast()
	{
		StartRound("10");
		// Waiting past the timer ends the round with the player last of seven and a reward in
		// [100, 400), and arena 2 stays locked.
		Play("wait 185");
		GameManager gm = GameManager.ins;
		Assert.Equal("Bob Finished: 7", Find<Text>("Standing").text);
		Assert.True(gm.reward >= 100 && gm.reward < 400);
		Assert.Equal("lose", Find<Image>("Result").sprite.name);
		Assert.Equal(gm.failsound, gm.GetComponent<AudioSource>().clip);
		Assert.Equal(0, PlayerPrefs.GetInt("LevelsUnlocked2"));
		Assert.Equal(AICars()[5].name, Find<Text>("Place1").text);
		Assert.Equal("Bob", Find<Text>("Place7").text);
		int paid = PlayerPrefs.GetInt("TotalCoins") - 500;
		// With doublepoints set, a rewarded video pays the round's reward again, giving 500 + 2 ×
		// paid.
		Menu.doublepoints = true;
		Play("click Zenritro_UnityAdsManager.ShowUnityRewardedAd");
		Assert.Equal(500 + 2 * paid, PlayerPrefs.GetInt("TotalCoins"));

		StartRound("10");
		// When the player is knocked out, Standing still uses the name but Place7 reads YOU.
		Player().hits = Player().requiredhits - 1;
		Play("collide " + Player().name + " " + AICars()[0].name, "wait 1");
		Assert.Equal("Bob Finished: 7", Find<Text>("Standing").text);
		Assert.Equal("YOU", Find<Text>("Place7").text);
	}

	[Fact]
	public void PauseAndTheEndButtonsLead()
	{
		StartRound("10");
		// Pause sets timeScale to 0 and shows PausePage; Resume sets it back to 1 and hides the
		// page.
		Play("click GameManager.Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(GameObject.Find("PausePage"));
		Play("click GameManager.PauseActions Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameObject.Find("PausePage"));
		Play("click GameManager.Pause", "click GameManager.PauseActions Home", "wait 1");
		Assert.Equal("Menu", Engine.scene);

		StartRound("10");
		Play("wait 185");
		Assert.Contains("OpenURL: market://", Play("click GameManager.CompleteActions Moregames"));
		// An unpaid unlock-all-cars purchase prints a failure and keeps its button; with
		// GoogleIAB.testPays set, the same click removes it.
		Assert.Contains("purchaseFailed=", Play("click GameManager.unlockallcars"));
		Assert.True(GameObject.Find("UnlockAllCars"));
		GoogleIAB.testPays = true;
		Play("click GameManager.unlockallcars");
		Assert.False(GameObject.Find("UnlockAllCars"));
		Play("click GameManager.CompleteActions Retry", "wait 1");
		Assert.Equal("Level 1", Engine.scene);
		// After a finished round, Next leads to Upgrade, Retry to Level 1 and Home to Menu.
		Play("wait 185", "click GameManager.CompleteActions Next", "wait 1");
		Assert.Equal("Upgrade", Engine.scene);
		StartRound("185");
		Play("click GameManager.CompleteActions Home", "wait 1");
		Assert.Equal("Menu", Engine.scene);
	}
}
