// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in service: nothing initializes it here,
// and a login is answered with no one signed in.
namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
    }

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public static class FB
    {
        public static bool IsInitialized => false;

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<IResult> callback = null)
        {
            Debug.Log("Facebook: no one is signed in");
            callback?.Invoke(new NotSignedIn());
        }

        class NotSignedIn : IResult
        {
            public string Error => "No one is signed in";
            public bool Cancelled => false;
        }
    }
}
