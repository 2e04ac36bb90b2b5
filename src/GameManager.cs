/*
 * Runs one derby round: it spawns six computer cars and the player's car, counts down, hands out
 * control, times the round, and ends it with a reward, a level unlock and a ranking board. Awake
 * spawns and freezes every car and draws six distinct names. Start then either shows help for five
 * seconds or goes straight to AssignNames, which starts the once-a-second countdown; at GO,
 * GivePlayersControl unfreezes the cars and starts the one-second Timer. Both ReduceCars and Timer
 * lead to ShowRestart, which runs once per round and schedules CheckRanking. Coins, rewards and
 * unlock flags live in PlayerPrefs, shared with the menu scenes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{	
	/// <summary>
	/// Pool of twelve names; n1 gets a copy, and CheckRequiredNames draws six different ones from
	/// it into n2.
	/// </summary>
	string[] names= new string[]{"Andrew","Carla","Wilbur","Vince","Cyrax","Machina","Terminatio","Vivian","Matt","Rusty","Leo","Gaga"};
	/// <summary>
	/// One row per level, fifteen rows of six, where levelselected-1 picks the row; each entry is a
	/// 1-based index into the aicars prefab array.
	/// </summary>
	public int[,] aicarsindex=new int[,]{
		{8,10,7,11,12,9},
		{3,4,10,14,15,13},
		{6,5,13,14,8,12},
		{7,8,11,13,15,2},
		{2,13,14,10,7,15},
		{1,14,15,12,8,5},
		{4,5,6,7,8,5},
		{3,6,7,7,8,5},
		{6,1,8,7,2,9},
		{5,6,7,8,9,10},
		{6,7,8,9,10,11},
		{7,8,9,10,11,12},
		{8,9,10,11,12,13},
		{9,11,12,13,14,15},
		{13,14,15,14,15,13}
	};
	public AudioClip buttonsound;
	public AudioClip completesound;
	public AudioClip failsound;
	public static GameManager ins;
	public int totalcars;
	public Text totalcarstext;
	public Text playersstandingtext;
	public Text destroyedobjecttext;
	public GameObject AIparent;
	public GameObject restart;
	/// <summary>
	/// Countdown start value; ShowCounting shows 2, then 1, then GO on its third call.
	/// </summary>
	private int tcount=3;
	public GameObject[] aicars;
	public List<string> n1;
	public List<string> n2;
	public List<string> n3;
	public GameObject rankingsholder;
	public GameObject healthbar;	
	public GameObject[] players;
	public GameObject playerpos;
	public GameObject mainplayer;
	public Text countingtext;
	public Image winimg;
	public Sprite won;
	public Sprite lose;
	public GameObject[] aipoints;	
	public GameObject totalcoinstext;
	private int totcoins;
	public GameObject unlockallbtn;
	/// <summary>
	/// Keeps the spawned computer cars so ShowRestart can still reach each one to stop its engine.
	/// </summary>
	public List<GameObject> aicarsdummy;
	private bool gameover;	
	/// <summary>
	/// Seconds on the round clock, lowered by one per Timer call; UpdateHealthBar sets it back to
	/// 31.
	/// </summary>
	public int time1=180;
	public GameObject timerobj;
	public GameObject rewardtext;
	public GameObject Helpdisplay;
	public Text totrewardtext;
	public int reward;
	public int Randomnumber;
	public GameObject pausepage;
	public GameObject pausebutton;
	public GameObject canvas1;
	void Awake()
	{		
		gameover=false;
		// Time.timeScale is global and stays set across scene loads, so a round started after
		// Pause set it to zero would otherwise stay frozen.
		Time.timeScale=1;
		GameConfigs2018.mee.showRotationAds(1,AdsPageType.ingame);
		totcoins=PlayerPrefs.GetInt("TotalCoins");
		for(int i=0;i<6;i++)
		{
			// Row levelselected-1 and column i choose the prefab (entry minus one), placed at
			// spawn point i; aipoints needs at least six entries.
			GameObject aicar =Instantiate(aicars[aicarsindex[LevelSelection.levelselected-1,i]-1],aipoints[i].transform.position,aipoints[i].transform.rotation);
			aicar.transform.parent=AIparent.transform;
			// Toughness grows with the prefab index: on level 1, column 0 holds 8, so that car
			// needs 25+5*8 = 65 hits.
			aicar.GetComponent<RCC_CarControllerV3>().requiredhits=25+5*aicarsindex[LevelSelection.levelselected-1,i];
		}
		Instantiate(players[CarSelection.carselected-1],playerpos.transform.position,Quaternion.identity);
		mainplayer=GameObject.FindGameObjectWithTag("MainPlayer");
		// The player's car needs 25+30*carselected hits, so car 2 needs 85.
		mainplayer.GetComponent<RCC_CarControllerV3>().requiredhits=25+30*(CarSelection.carselected);
		// Cars stay frozen until GivePlayersControl runs after the countdown.
		mainplayer.GetComponent<RCC_CarControllerV3>().canControl=false;
		foreach(Transform t in AIparent.transform)
		{
			t.GetComponent<RCC_CarControllerV3>().canControl=false;
			aicarsdummy.Add(t.gameObject);		
		}		
		restart.SetActive(false);
		playersstandingtext.text=string.Empty;
		destroyedobjecttext.text=string.Empty;
		ins=this;
		//generate random names
		for (int i=0;i<names.Length;i++)
		{
			n1.Add(names[i]);
		}
		CheckRequiredNames();
	}
	void Update()
	{
		totalcoinstext.transform.GetChild(0).GetComponent<Text>().text=PlayerPrefs.GetInt("TotalCoins").ToString();
	}
	void ShowCounting()
	{
		tcount=tcount-1;
		if(tcount<=0)
		{
			countingtext.text="GO";
			tcount=0;
			CancelInvoke("ShowCounting");
			// Starts the coroutine by name; the "GO" text stays up while it runs.
			StartCoroutine("GivePlayersControl");
		}
		else
		{
			countingtext.text=tcount.ToString();
		}
	}
	IEnumerator GivePlayersControl()
	{
		mainplayer.GetComponent<RCC_CarControllerV3>().canControl=true;
		foreach(Transform t in AIparent.transform)
		{
			t.GetComponent<RCC_CarControllerV3>().canControl=true;
		}
		// Leaves "GO" on screen for three seconds before hiding it and starting the round clock.
		yield return new WaitForSeconds(3);
		countingtext.gameObject.SetActive(false);
		InvokeRepeating("Timer",1,1);
	}
	/// <summary>
	/// Draws a random name; if n2 already holds it, the method calls itself to draw again. The
	/// Count&gt;=6 check at the top of each pass ends both the nested call and the outer loop once
	/// six names are held, so n2 ends with exactly six distinct names.
	/// </summary>
	void CheckRequiredNames()
	{
		for(int i=0;i<6;i++)
		{
			if(n2.Count>=6)
			{
				print("reached");
				break;
			}
			int nameindex=UnityEngine.Random.Range(0,names.Length);
			if(n2==null)
			{
				n2.Add(names[nameindex]);
			}
			else if(n2.Contains(names[nameindex]))
			{
				CheckRequiredNames();
			}
			else
			{
				n2.Add(names[nameindex]);
			}
		}
	}
	void AssignNames()
	{
		for(int i=0;i<AIparent.transform.childCount;i++)
		{
			// Child i takes n2[i], so this needs no more than six children under AIparent.
			AIparent.transform.GetChild(i).name=n2[i];
		}		
		InvokeRepeating("ShowCounting",1,1);
	}
	void Start()
	{		
		totalcarstext.text="Cars: "+totalcars.ToString();
		// Replaces the prefab array used in Awake with the spawned cars themselves.
		aicars=new GameObject[ AIparent.transform.childCount];
		for(int i=0;i<AIparent.transform.childCount;i++)
		{
			aicars[i]= AIparent.transform.GetChild(i).gameObject;
		}
		// Only the first visit to level 1 shows help; hidehelp then continues to AssignNames.
		if(LevelSelection.levelselected==1 && PlayerPrefs.GetString(Menu.firstvisit)!="true")
		{
			PlayerPrefs.SetString(Menu.firstvisit,"true");
			Helpdisplay.SetActive(true);
			Invoke("hidehelp",5);
		}
		else
		{
			Invoke("AssignNames",0.5f);
		}
	}
	void hidehelp()
	{
		Invoke("AssignNames",0.5f);
		Helpdisplay.SetActive(false);
	}
	public void ReduceCars()
	{
		totalcars--;
		totalcarstext.text="Cars: "+totalcars.ToString();
		// After 0.75 seconds, Check has every remaining computer car call CheckTargets and clears
		// the "Destroyed" message.
		Invoke("Check",0.75f);
		if(totalcars<=0)
		{		
			ShowRestart();		
		}
	}
	public void DestroyedPlayer(string name1)
	{
		destroyedobjecttext.text=name1+" Destroyed";
		// n3 records destroyed cars in the order they fell; CheckRanking reverses it so later
		// survivors rank higher.
		n3.Add(name1);		
	}
	void Check()
	{
		foreach(Transform t in AIparent.transform)
		{			
			t.gameObject.GetComponent<TargetController>().CheckTargets();
		}
		destroyedobjecttext.text=string.Empty;
	}
	public void Restart()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	public void ShowRestart()
	{
		// Both the timer and ReduceCars can end the round, so the gameover flag keeps the payout
		// and unlock from running twice.
		if(!gameover)
		{
			Menu.currentlvl=Menu.currentlvl+1;
			totcoins=PlayerPrefs.GetInt("TotalCoins");
			GameConfigs2018.mee.showRotationAds(Menu.currentlvl,AdsPageType.lc);
			timerobj.SetActive(false);
			if(mainplayer.GetComponent<RCC_CarControllerV3>())
			{
				mainplayer.GetComponent<RCC_CarControllerV3>().KillEngine();
			}
			foreach(Transform t in mainplayer.transform)
			{
				if(t.gameObject.name=="All Audio Sources")
				{
					t.gameObject.SetActive(false);
				}
			}
			for(int i=0;i<aicarsdummy.Count ;i++)
			{
				if(aicarsdummy[i].GetComponent<RCC_CarControllerV3>()!=null)
				{
					aicarsdummy[i].GetComponent<RCC_CarControllerV3>().KillEngine();					
				}
			}
			int rew=PlayerPrefs.GetInt("TotalReward");			
			// The player's place is totalcars+1: with every other car gone, totalcars is 0 and the
			// place is 1, giving 2400 to 2999 (the integer upper bound is excluded).
			if(totalcars+1==1){
				reward=Random.Range(2400,3000);
				PlayerPrefs.SetInt("TotalReward",rew+reward);
			}
			if(totalcars+1==2){
				reward=Random.Range(1700,2400);
				PlayerPrefs.SetInt("TotalReward",rew+reward);
			}
			if(totalcars+1==3){
				reward=Random.Range(1200,1700);
				PlayerPrefs.SetInt("TotalReward",rew+reward);
			}
			if(totalcars+1==4){
				reward=Random.Range(800,1200);
				PlayerPrefs.SetInt("TotalReward",rew+reward);
			}
			if(totalcars+1==5){
				reward=Random.Range(500,800);
				PlayerPrefs.SetInt("TotalReward",rew+reward);
			}
			if(totalcars+1==6){
				reward=Random.Range(200,500);
				PlayerPrefs.SetInt("TotalReward",rew+reward);
			}
			if(totalcars+1==7){
				reward=Random.Range(100,200);
				PlayerPrefs.SetInt("TotalReward",rew+reward);
			}
			// Integer Random.Range excludes the top, so the multiplier is 1 or 2.
			Randomnumber=Random.Range(1,3);			
			reward=reward*Randomnumber;
			// Overwrites the per-place write, so the stored total grows by the multiplied reward:
			// third place rolling 1500 with a multiplier of 2 adds 3000.
			PlayerPrefs.SetInt("TotalReward",rew+reward);
			rewardtext.GetComponent<Text>().text=reward.ToString();
			// Coins come from the value read on entry to this method plus the multiplied reward.
			PlayerPrefs.SetInt("TotalCoins",totcoins+reward);			
			totalcoinstext.transform.GetChild(0).GetComponent<Text>().text=(totcoins+reward).ToString();		
			playersstandingtext.text=PlayerPrefs.GetString("PlayerName")+" Finished: "+(totalcars+1).ToString();
			Debug.LogError("Player Standing:"+ (totalcars+1).ToString());
			Zenritro_GPGManager.submitScoreToLeaderBoard(PlayerPrefs.GetInt("TotalCoins",totcoins+reward));
			// Only the top three places unlock the next level, under the key that level selection
			// reads.
			if(totalcars+1<=3)
			{				
				winimg.sprite=won;
				GetComponent<AudioSource>().clip=completesound;
				GetComponent<AudioSource>().Play();
				// The next level opens only if the current level's flag is already 1.
				if(PlayerPrefs.GetInt("LevelsUnlocked"+LevelSelection.levelselected)==1)
				{
				PlayerPrefs.SetInt("LevelsUnlocked"+(LevelSelection.levelselected+1),1);
				}
			}
			else
			{				
				GetComponent<AudioSource>().clip=failsound;
				GetComponent<AudioSource>().Play();
				winimg.sprite=lose;
			}			
			healthbar.SetActive(false);			
			totalcarstext.gameObject.SetActive(false);
			destroyedobjecttext.gameObject.SetActive(false);
			canvas1.SetActive(false);
			pausebutton.SetActive(false);
			restart.SetActive(true);			
			// The board fills half a second after the round-end screen appears.
			Invoke("CheckRanking",0.5f);
			gameover=true;
		}
	}
	/// <summary>
	/// Builds the standings in n3 and writes them into rankingsholder's children. With six or more
	/// names recorded, the player's name or the remaining car names are added, then the list is
	/// reversed.
	/// </summary>
	public void CheckRanking()
	{		
		if(n3.Count>=6)
		{
			if(!n3.Contains("YOU"))
			{
				n3.Add(PlayerPrefs.GetString("PlayerName"));
			}
			else
			{
				foreach(Transform t in AIparent.transform)
				{
					n3.Add(t.gameObject.name);
				}
			}
			n3.Reverse();
		}
		// Example: A and B destroyed, C and D still running gives [A,B,player,C,D], reversed to
		// [D,C,player,B,A].
		if(n3.Count<6)
		{		
			// A player still in the round finishes behind the computer cars still in it.
			if(!n3.Contains("YOU"))
			{
				n3.Add(PlayerPrefs.GetString("PlayerName"));
			}
			foreach(Transform t in AIparent.transform)
			{
				n3.Add(t.gameObject.name);
			}		
			n3.Reverse();
		}
		for(int i=0;i<rankingsholder.transform.childCount;i++)
		{
			// n3 must hold at least as many names as rankingsholder has children.
			rankingsholder.transform.GetChild(i).transform.GetChild(0).GetComponent<Text>().text=n3[i];
		}
		// Slides the board to local y 161.
		iTween.MoveTo(rankingsholder,iTween.Hash("y",161,"islocal",true));
	}
	public void Updatescore()
	{
		// Adds the reward once more, then doubles the stored reward field; Menu.doublepoints is
		// cleared afterwards.
		PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+reward);
		reward=reward*2;
		totalcoinstext.transform.GetChild(0).GetComponent<Text>().text=PlayerPrefs.GetInt("TotalCoins").ToString();
		Menu.doublepoints=false;
	}

	public void UpdateHealthBar()
	{
		// Fraction of allowed hits taken: 17 of 85 is 0.2, so the bar fills to 0.8.
		float tothits=(float)(mainplayer.GetComponent<RCC_CarControllerV3>().hits)/mainplayer.GetComponent<RCC_CarControllerV3>().requiredhits;
		print(tothits);
		healthbar.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount=(1-tothits);
		// Each hit restarts the clock at 31, so its first tick shows 30.
		CancelInvoke("Timer");
		time1=31;
		InvokeRepeating("Timer",1,1);
	}
	public void CompleteActions(string name1)
	{
		PlayButtonSound();
		print("clicked");
		if(name1=="Retry")
		{
			Invoke("RetryPage",0.5f);
		}
		if(name1=="Next")
		{
			Invoke("NextPage",0.5f);
		}
		if(name1=="Home")
		{
			Invoke("HomePage",0.5f);
		}
		if(name1=="Moregames")
		{
			Application.OpenURL("market://search?q=pub:Example Studio");
		}
	}
	void RetryPage()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	void NextPage()
	{
		Application.LoadLevel("Upgrade");
	}
	void HomePage()
	{
		Application.LoadLevel("Menu");
	}
	void PlayButtonSound()
	{
		GetComponent<AudioSource>().clip=buttonsound;
		GetComponent<AudioSource>().Play();
	}
	public void Pause()
	{
		canvas1.SetActive(false);
		pausebutton.SetActive(false);
		// Invoke runs on scaled time, so at time scale zero delayed calls wait; Resume is
		// therefore called directly.
		Time.timeScale=0;
		pausepage.SetActive(true);
	}
	public void PauseActions(string name1)
	{
		if(name1=="Retry")
		{
			// The time scale must be restored first, or the delayed reload would never fire.
			Time.timeScale=1;
			Invoke("RetryPage",0.5f);
		}
		if(name1=="Resume")
		{
			Resume();
		}		
		if(name1=="Home")
		{
			Time.timeScale=1;
			Invoke("HomePage",0.5f);
		}
	}
	void Resume()
	{
		pausepage.SetActive(false);
		Time.timeScale=1;
		pausebutton.SetActive(true);
		canvas1.SetActive(true);
	}
	void Timer()
	{
		time1=time1-1;
		// Running out of time ends the round through the same path as losing every opponent.
		if(time1<=0)
		{
			time1=0;
			CancelInvoke("Timer");
			ShowRestart();
		}
		timerobj.GetComponent<Text>().text=time1.ToString();
	}
	public void unlockallcars()
	{
		// The flag is set before the purchase starts so the result handler can tell where it
		// began.
		Menu.unlockfromlc=true;
		Zenritro_IABManager.mee.BUY(2);
	}
	public void checkunlockallbtn()
	{
		unlockallbtn.SetActive(false);
	}
}
