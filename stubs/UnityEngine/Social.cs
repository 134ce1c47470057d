// Stand-in for UnityEngine.Social, the Game Center sign-in and AndroidJavaClass: no service and no Android here, Game Center sign-in
// always fails; only Google Play games (GooglePlusNative) signs in, with no account.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
        bool completed { get; }
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public static class GameCenterPlatform
    {
        public static void ResetAllAchievements(Action<bool> callback)
        {
            Console.WriteLine("GameCenterPlatform.ResetAllAchievements (not signed in)");
            callback?.Invoke(false);
        }
        public static void ShowDefaultAchievementCompletionBanner(bool value) =>
            Console.WriteLine("GameCenterPlatform.ShowDefaultAchievementCompletionBanner " + value);
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        sealed class LocalUser : ILocalUser
        {
            public bool authenticated => false;
            /// <summary>
            /// Sign-in always fails here: the callback gets false and authenticated stays false,
            /// while Unity hands sign-in to the active social platform.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                Console.WriteLine("Social.localUser.Authenticate: sign-in failed (no service here)");
                callback?.Invoke(false);
            }
        }

        public static ILocalUser localUser { get; } = new LocalUser();
        public static void ShowAchievementsUI() => Console.WriteLine("Social.ShowAchievementsUI (not signed in)");
        public static void ShowLeaderboardUI() => Console.WriteLine("Social.ShowLeaderboardUI (not signed in)");
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("Social.ReportProgress " + achievementID + " " + progress + " (not signed in)");
            callback?.Invoke(false);
        }
        /// <summary>
        /// Always gives an empty array here, with no request made.
        /// </summary>
        public static void LoadAchievements(Action<IAchievement[]> callback) => callback?.Invoke(new IAchievement[0]);
    }

    public class AndroidJavaClass
    {
        const string GooglePlayGames = "jp.brarovik.services.social.GooglePlusNative";
        // Signed in to Google Play games (no account: nothing leaves the machine); a new start is signed out.
        internal static bool GooglePlayGamesSignedIn;
        readonly string m_Name;
        public AndroidJavaClass(string className) { m_Name = className; }
        /// <summary>
        /// Unlike Unity's AndroidJavaClass, which calls into Java, only login and showAchievements
        /// on the one class above do anything here; every other call just prints a line.
        /// </summary>
        public void CallStatic(string methodName, params object[] args)
        {
            if (m_Name != GooglePlayGames)
            {
                Console.WriteLine("AndroidJavaClass " + m_Name + "." + methodName + " (no Android)");
                return;
            }
            Console.WriteLine("AndroidJavaClass " + m_Name + "." + methodName);
            if (methodName == "login")
            {
                // signs in and answers as the plug-in does, at the next frame
                GooglePlayGamesSignedIn = true;
                Engine.UnitySendMessage("GooglePlayGameService", "OnSignInSucceeded");
            }
            else if (methodName == "showAchievements")
            {
                Console.WriteLine("Google Play games: the achievements view is shown");
            }
        }
        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            return m_Name == GooglePlayGames && methodName == "isSignedIn" ? (T)(object)GooglePlayGamesSignedIn : default;
        }
    }
}
