/*
 * Keeps three factors, pause, hang-up and zoom, and writes their product to Time.timeScale
 * whenever one of them changes, so each can be switched without losing the others.
 */
using UnityEngine;

public class TimeScale
{
    private TimeScale()
    {
        hangUp = 1;
        pause = 1;
        timeZoom = 1;
    }

    private static TimeScale instance;
    public static TimeScale Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TimeScale();
            }
            return instance;
        }
    }

    private float hangUp = 1;
    private float pause = 1;
    private float timeZoom = 1;
    public static bool Pasue
    {
        get
        {
            // A factor at or below zero reads as true.
            return Instance.pause <= 0 ? true : false;
        }
        set
        {
            if (value)
                Instance.pause = 0;
            else
                Instance.pause = 1;
            // With TimeZoom at 2, pausing gives 0 and unpausing gives 2 again, because the zoom is
            // kept.
            Time.timeScale = Instance.pause * Instance.hangUp * Instance.timeZoom;
        }
    }
    public static bool HangUp
    {
        get { return Instance.hangUp <= 0 ? true : false; }

        set
        {
            if (value)
                Instance.hangUp = 0;
            else
                Instance.hangUp = 1;
            Time.timeScale = Instance.pause * Instance.hangUp * Instance.timeZoom;
        }
    }

    public static float TimeZoom
    {
        get { return Instance.timeZoom; }
        set
        {
            Instance.timeZoom = value;
            // Time.timeScale is only written here, never read, so a value set elsewhere is
            // replaced on the next change.
            Time.timeScale = Instance.pause * Instance.hangUp * Instance.timeZoom;
        }
    }

    /// <summary>
    /// Brings every factor back so that Time.timeScale becomes 1.
    /// </summary>
    public void Reset()
    {
        TimeZoom = 1;
        HangUp = false;
        Pasue = false;
    }
}
