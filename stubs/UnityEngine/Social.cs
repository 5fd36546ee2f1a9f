// Stand-in for Unity's Social API (the platform's sign-in, leaderboards and achievements UI): no platform here.
// Sign-in succeeds as the user the SOCIAL_USER setting names, and fails when it names none.
using System;

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public string userName = string.Empty;
        public bool authenticated;

        public void Authenticate(Action<bool> Done)
        {
            userName = Environment.GetEnvironmentVariable("SOCIAL_USER") ?? string.Empty;
            authenticated = userName != string.Empty;
            Done(authenticated);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static SocialPlatforms.LocalUser localUser = new SocialPlatforms.LocalUser();
        public static void ShowLeaderboardUI() { Engine.Report("Social: leaderboards shown"); }
        public static void ShowAchievementsUI() { Engine.Report("Social: achievements shown"); }
    }
}
