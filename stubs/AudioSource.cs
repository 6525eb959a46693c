// Stand-in for Unity's AudioSource (engine stand-in; keeps the play position only, see README).
namespace UnityEngine
{
    /// <summary>
    /// Makes no sound: while playing, each frame's Tick only moves time on, wrapping it when
    /// looping and stopping at the clip's end.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        private float m_Volume = 1f, m_Time;
        private bool playing;

        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool isPlaying => playing;

        public float time
        {
            get => m_Time;
            set => m_Time = clip == null ? 0f : Mathf.Clamp(value, 0f, clip.length);
        }

        public void Play()
        {
            if (clip == null) { Debug.Log("AudioSource: no clip to play"); return; }
            if (m_Time >= clip.length) m_Time = 0f;
            playing = true;
        }

        public void Stop() { playing = false; m_Time = 0f; }

        private void OnDisable() { Stop(); }

        internal override void Tick(float deltaTime)
        {
            if (!playing) return;
            if (clip == null) { Stop(); return; }
            m_Time += deltaTime;
            if (m_Time < clip.length) return;
            if (loop && clip.length > 0f) m_Time %= clip.length;
            else Stop();
        }

        public override string ToString() =>
            $"AudioSource clip={(clip != null ? clip.name : "none")}{(playing ? " playing" : "")} volume={m_Volume:0.00} time={m_Time:0.0}";
    }
}
