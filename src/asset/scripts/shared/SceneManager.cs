/*
 * The first SceneManager instance to wake loads every scene in m_MergeScene additively on top of
 * the current level; the static flag makes any later instance destroy its own GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary> シーンマネージャー </summary>
public class SceneManager : Singleton<SceneManager>
{
    [SerializeField]
    List<string> m_MergeScene = new List<string>();

    private static bool m_Semaphore = false;

    private void Awake()
    {
        if (m_Semaphore)
        {
            Destroy(gameObject);
            return;
        }

        m_Semaphore = true;

        string loadedLevelName = Application.loadedLevelName;

        foreach (var scene in m_MergeScene)
        {
            if (scene == loadedLevelName)
            {
                // Skips the level already open, so it is not loaded a second time.
                continue;
            }

            Application.LoadLevelAdditive(scene);
        }
    }
}
