// The host's handle on the engine stand-in (what Unity's player would do): load the built scene, run frames, deliver input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        public static float FrameTime = 1f / 60f;
        public static string ResourcesFolder { get; set; } = "Resources";
        public static string PlayerPrefsFile { get => PlayerPrefs.File; set => PlayerPrefs.Load(value); }

        public static void Reset()
        {
            Engine.Reset();
            Physics2D.Reset();
            Time.Reset();
            Input.Reset();
            Random.Seed(0);
            Screen.width = 640;
            Screen.height = 1136;
            Application.systemLanguage = SystemLanguage.Japanese;
            Resources.ClearCache();
            PlayerPrefs.Load(null);
            Native.GooglePlusConnected = false;
            AndroidJavaClass.GooglePlayGamesSignedIn = false;
        }

        public static void Seed(int seed) => Random.Seed(seed);
        public static void BeginLoad() => Engine.Loading = true;
        public static void EndLoad() => Engine.EndLoad();

        public static void MarkPrefab(GameObject go)
        {
            go.m_Prefab = true;
            Engine.Sync(go);
        }

        public static void Step() => Engine.Step();
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Step();
        }

        public static void SetMouse(bool held, Vector3 position) => Input.SetMouse(held, position);
        public static void PressKey(KeyCode key) => Input.PressKey(key);

        // Live scene objects, roots and their children depth first.
        public static IEnumerable<GameObject> SceneObjects
        {
            get
            {
                var list = new List<GameObject>();
                foreach (GameObject go in Engine.Objects)
                    if (!go.m_Destroyed && go.transform.parent == null && !go.IsPrefab) Engine.Collect(go, list);
                return list;
            }
        }

        // Exceptions thrown by scripts are printed (Unity logs them and goes on).
        internal static void ReportException(Exception e)
        {
            Console.WriteLine("Exception: " + e);
        }
    }
}
