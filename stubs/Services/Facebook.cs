// Stands in for the Facebook SDK (Facebook.Unity): no Facebook session here, so nobody is logged in.
namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsLoggedIn => false;
    }
}
