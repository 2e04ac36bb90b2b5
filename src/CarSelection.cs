using UnityEngine;

/// <summary>
/// The garage (scene "Upgrade"): keeps the chosen car, 1-based, and opens every car once they are
/// bought.
/// </summary>
public class CarSelection : MonoBehaviour 
{
	public static CarSelection mee;
	public static int carselected=1;
	void Awake()
	{
		mee=this;
	}
	public void Unlockallcarscallback()
	{
		for(int i=0;i<15;i++)
		{
			PlayerPrefs.SetInt("Car"+(i+1),1);
		}
	}
}
