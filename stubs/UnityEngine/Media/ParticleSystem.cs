// Stand-in for Unity's UnityEngine.ParticleSystem, headless: no particles, but playing for its duration.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        /// <summary>
        /// Seconds one cycle lasts.
        /// </summary>
        public float duration = 1f;

        public bool loop;

        public bool playOnAwake = true;

        [System.NonSerialized]
        private bool playing;

        [System.NonSerialized]
        private float playedTime;

        public bool isPlaying
        {
            get { return playing; }
        }

        public bool isStopped
        {
            get { return !playing; }
        }

        /// <summary>
        /// Starts a stopped system from its beginning; a playing one goes on. Only this system,
        /// not its children.
        /// </summary>
        public void Play()
        {
            if (!playing)
            {
                playing = true;
                playedTime = 0f;
            }
        }

        public void Stop()
        {
            playing = false;
        }

        /// <summary>
        /// Removes the live particles; there are none headless.
        /// </summary>
        public void Clear()
        {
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

        private void Update()
        {
            if (!playing || loop)
            {
                return;
            }
            playedTime += Time.deltaTime;
            if (playedTime >= duration)
            {
                playing = false;
            }
        }
    }
}
