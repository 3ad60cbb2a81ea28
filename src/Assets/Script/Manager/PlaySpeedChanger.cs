/*
 * Sets Unity's global time scale: 0 pauses scaled time, and 2 doubles it.
 */
using UnityEngine;

public static class PlaySpeedChanger
{
    public static void Set(float speed)
    {
        Time.timeScale = speed;
    }
}
