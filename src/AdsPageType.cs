/// <summary>
/// Page kinds that showRotationAds stores in GameConfigs2018.currentPageType.
/// </summary>
public enum AdsPageType
{
    menu,
    ingame,
    lc,
    upgradeOrLevelSelection
}
