/*
 * Game-wide settings kept in static fields. MGSound treats the sound switches as on only when they
 * equal 1, and the spawn positions and wave delay start at zero.
 */
using UnityEngine;

public static class Environments
{
    public static int _maxWP = 10;
    public static int _bgmOn = 1;
    public static int _effOn = 1;
    public static int _tooltipCount;
    public static Color _colorLightYellow = new Color(1f, 0.95f, 0.55f);
    public static float _genPos1;
    public static float _genPos2;
    public static float _WAVE_DELAY_TIME;
    public static int LocalPushRewardTime = 3600;
}
