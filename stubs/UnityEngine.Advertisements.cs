// Stand-in for Unity Ads (UnityEngine.Advertisements): there is no ad network here. Ads are
// supported, ready once initialized, and each one shown is reported finished at once.
namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        public static bool isSupported => true;

        public static void Initialize(string gameId) => initialized = true;

        public static bool IsReady(string placementId) => initialized;

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads: " + placementId + " ad shown");
            options.resultCallback(ShowResult.Finished);
        }
    }
}
