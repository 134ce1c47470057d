// Stand-in for UnityEngine.AudioClip and AudioSource (nothing is heard: playback is a clock over the clip's length in scaled time).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; }
        public static AudioClip Create(string name, float length) => new AudioClip { name = name, length = length };
    }

    public class AudioSource : Behaviour
    {
        float m_Position;
        bool m_Playing, m_Paused;
        List<(AudioClip clip, float left)> m_OneShots = new List<(AudioClip, float)>();

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        // As Unity: the clip or a one-shot sounding (not paused).
        public bool isPlaying => m_Playing || (!m_Paused && m_OneShots.Count > 0);

        public void Play()
        {
            if (clip == null) return;
            if (!m_Paused) m_Position = 0f;
            m_Paused = false;
            m_Playing = true;
        }
        // Pauses the clip and the one-shots; Play resumes them.
        public void Pause()
        {
            if (!isPlaying) return;
            m_Playing = false;
            m_Paused = true;
        }
        public void Stop()
        {
            m_Playing = m_Paused = false;
            m_Position = 0f;
        }
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (c != null) m_OneShots.Add((c, c.length));
        }

        internal override void EngineTick()
        {
            // Uses scaled time and ignores pitch, so a timeScale of 0 freezes playback here;
            // Unity's audio keeps playing in real time at a speed set by pitch.
            float dt = Time.deltaTime;
            for (int i = 0; i < m_OneShots.Count && !m_Paused; i++)
            {
                float left = m_OneShots[i].left - dt;
                if (left <= 0f) m_OneShots.RemoveAt(i--);
                else m_OneShots[i] = (m_OneShots[i].clip, left);
            }
            if (!m_Playing) return;
            if (clip == null) { Stop(); return; }
            m_Position += dt;
            if (m_Position >= clip.length)
            {
                if (loop && clip.length > 0f) m_Position %= clip.length;
                else Stop();
            }
        }
    }
}
