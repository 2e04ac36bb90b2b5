/// <summary>
/// The two video reward kinds that GameConfigs2018.currentRewardDetrails can hold.
/// </summary>
public enum GTARewardType
{
    videoRewardCoins,
    videoRewardCoinsDouble
}
