using UnityEngine;

/// <summary>
/// The popup of the video reward; it stays hidden until a reward shows it.
/// </summary>
public class WatchVideoPop : MonoBehaviour
{
    public static WatchVideoPop Instance;

    void Awake()
    {
        Instance = this;
        CloseMe();
    }

    public void CloseMe()
    {
        gameObject.SetActive(false);
    }
}
