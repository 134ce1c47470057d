// Stand-in for UnityEngine.Social, the Game Center / Google Play sign-in and AndroidJavaClass: no service and no Android here, sign-in always fails.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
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
            public string userName => "";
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
        public static void LoadAchievements(Action<IAchievement[]> callback) => callback?.Invoke(new IAchievement[0]);
    }

    public class AndroidJavaClass : IDisposable
    {
        readonly string m_Name;
        public AndroidJavaClass(string className) { m_Name = className; }
        public void CallStatic(string methodName, params object[] args) =>
            Console.WriteLine("AndroidJavaClass " + m_Name + "." + methodName + " (no Android)");
        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            return default;
        }
        public void Dispose() { }
    }
}
