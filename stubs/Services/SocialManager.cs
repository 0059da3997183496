// Stands in for the game's SocialManager (Facebook sign-in): no Facebook session here, so no user id.
using MoreMountains.Tools;

public class SocialManager : Singleton<SocialManager>
{
    /// <summary>The logged-in Facebook user's id; empty while nobody is logged in (always, here).</summary>
    public string FBGetUserID() => string.Empty;
}
