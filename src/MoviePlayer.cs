using UnityEngine;

/// <summary>
/// Plays the camera move of each state change. Headless there is no camera art to move, so it only
/// keeps which move runs. Lives for the whole run.
/// </summary>
internal class MoviePlayer : MonoBehaviour
{
    private static MoviePlayer instance;
    public static MoviePlayer Instance
    {
        get { return instance; }
    }

    internal MovieType Current { get; private set; }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    internal void Play(MovieType movieType)
    {
        Current = movieType;
    }
}
