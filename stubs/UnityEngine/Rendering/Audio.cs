// Stand-in for the engine's audio: nothing is heard. An AudioSource keeps its settings and whether
// it plays (from Play until Stop); PlayOneShot layers a clip without changing that, and the host can
// read the last one through LastOneShotForHost. An AudioClip keeps its samples.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool m_Playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public float spatialBlend { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public bool isPlaying => m_Playing && isActiveAndEnabled;

        // Host-facing: the clip of the last PlayOneShot.
        public AudioClip LastOneShotForHost { get; private set; }

        public void Play()
        {
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            m_Playing = clip != null;
        }

        public void Stop() { m_Playing = false; }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) { Debug.LogError("PlayOneShot was called with a null AudioClip."); return; }
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            LastOneShotForHost = clip;
        }
    }

    public class AudioClip : Object
    {
        float[] m_Data = new float[0];

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, m_Data = new float[Math.Max(0, lengthSamples) * Math.Max(1, channels)] };

        // Writes from the sample offset on, wrapping round the end of the clip.
        public bool SetData(float[] data, int offsetSamples)
        {
            if (data == null || m_Data.Length == 0) return false;
            for (int i = 0; i < data.Length; i++) m_Data[(offsetSamples + i) % m_Data.Length] = data[i];
            return true;
        }

        // Reads from the sample offset on, wrapping round the end of the clip.
        public bool GetData(float[] data, int offsetSamples)
        {
            if (data == null || m_Data.Length == 0) return false;
            for (int i = 0; i < data.Length; i++) data[i] = m_Data[(offsetSamples + i) % m_Data.Length];
            return true;
        }
    }
}
