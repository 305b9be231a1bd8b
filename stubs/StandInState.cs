// Part of the stand-ins: puts every plug-in stand-in back to its first state for a fresh engine.
namespace StandIn
{
    static class StandInState
    {
        internal static void Reset()
        {
            UnityEngine.Purchasing.StoreStandIn.Reset();
            UnityEngine.SocialPlatforms.LocalPlatform.Reset();
            UnityEngine.Social.Reset();
            Area730.Notifications.AndroidNotifications.Reset();
        }
    }
}
