// Stand-in for the sign-in and achievements plug-ins (GooglePlayGames, UnityEngine.Social,
// UnityEngine.SocialPlatforms, GameCenterPlatform): one local platform on this machine. Activation
// and authentication succeed for a local player; reported achievements are kept on the platform.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        string userName { get; }
        string id { get; }
        bool underage { get; }
    }

    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
        void ReportProgress(Action<bool> callback);
    }

    /// <summary>The platform's store of reported achievements: id and percent.</summary>
    public static class LocalPlatform
    {
        internal static readonly SortedDictionary<string, double> achievements = new SortedDictionary<string, double>();

        public static IReadOnlyDictionary<string, double> Achievements { get { return achievements; } }

        internal static void Reset()
        {
            achievements.Clear();
        }
    }

    sealed class LocalUser : ILocalUser
    {
        bool authenticated;

        public void Authenticate(Action<bool> callback)
        {
            // Here sign-in always succeeds and the callback runs at once, before Authenticate
            // returns; on a real device the platform can refuse sign-in and answers later.
            authenticated = true;
            callback(authenticated);
        }

        public string userName { get { return authenticated ? "Player" : string.Empty; } }
        public string id { get { return authenticated ? "local-player" : string.Empty; } }
        public bool underage { get { return false; } }
    }

    sealed class Achievement : IAchievement
    {
        public string id { get; set; }
        public double percentCompleted { get; set; }

        public void ReportProgress(Action<bool> callback)
        {
            LocalPlatform.achievements[id] = percentCompleted;
            callback(true);
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public static class GameCenterPlatform
    {
        public static void ResetAllAchievements(Action<bool> callback)
        {
            LocalPlatform.Reset();
            callback(true);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static ILocalUser user = new LocalUser();

        public static ILocalUser localUser { get { return user; } }

        public static IAchievement CreateAchievement()
        {
            return new Achievement();
        }

        /// <summary>Prints the platform's achievements, as the platform's screen would show them.</summary>
        public static void ShowAchievementsUI()
        {
            StandIn.Engine.Out.WriteLine("achievements: " + LocalPlatform.Achievements.Count);
            foreach (var pair in LocalPlatform.Achievements) StandIn.Engine.Out.WriteLine("  " + pair.Key + " " + pair.Value + "%");
        }

        internal static void Reset()
        {
            user = new LocalUser();
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public sealed class PlayGamesClientConfiguration
    {
        public sealed class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    public sealed class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration)
        {
        }

        /// <summary>
        /// Activate here only returns a new object and changes nothing else, whereas the plug-in's
        /// Activate also makes itself the platform behind Social.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            return new PlayGamesPlatform();
        }
    }
}
