using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The marker of the "damage" prefab on the player's car: "+" for a front hit, "-" for any other.
/// </summary>
public class Damage : MonoBehaviour 
{
	public void ShowPlus()
	{
		GetComponent<Text>().text="+";
	}
	public void ShowMinus()
	{
		GetComponent<Text>().text="-";
	}
}
