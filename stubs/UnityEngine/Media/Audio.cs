// Stand-in for Unity's UnityEngine.AudioClip and AudioSource, headless: silent, but playing for the clip's length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>
        /// Seconds; a placeholder clip lasts one second.
        /// </summary>
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool loop;

        public bool mute;

        public bool playOnAwake = true;

        [System.NonSerialized]
        private bool playing;

        [System.NonSerialized]
        private float delay;

        [System.NonSerialized]
        private float playedTime;

        /// <summary>
        /// True from Play (or PlayDelayed, through its delay) until the clip's length has passed;
        /// always while looping. Nothing plays without a clip.
        /// </summary>
        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            if (clip == null)
            {
                return;
            }
            playing = true;
            this.delay = delay;
            playedTime = 0f;
        }

        private void OnEnable()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        private void OnDisable()
        {
            playing = false;
        }

        /// <summary>
        /// Audio runs on real time, so it ignores Time.timeScale.
        /// </summary>
        private void Update()
        {
            if (!playing)
            {
                return;
            }
            float step = Time.unscaledDeltaTime;
            if (delay > 0f)
            {
                delay -= step;
                if (delay > 0f)
                {
                    return;
                }
                step = -delay;
                delay = 0f;
            }
            playedTime += step;
            if (!loop && playedTime >= clip.length)
            {
                playing = false;
            }
        }
    }
}
