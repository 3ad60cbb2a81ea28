/*
 * Process-wide lookup tables for loaded prefabs, sprites and Spine skeleton data, along with
 * game-mode flags and two helpers.
 */
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public static class Global
{
    public static Dictionary<ePrefabs, GameObject> _prefabDic = new Dictionary<ePrefabs, GameObject>();
    public static Dictionary<string, Sprite> _sprDic = new Dictionary<string, Sprite>();
    public static Dictionary<string, SkeletonDataAsset> _SSdDic = new Dictionary<string, SkeletonDataAsset>();
    public static Dictionary<string, SkeletonDataAsset> _spineBldgDic = new Dictionary<string, SkeletonDataAsset>();
    public static eGameStatus _gameStat;
    public static eNowGameMode _nowGameMode;
    public static bool _bDuringChampMode;
    public static bool _bDuringStage;
    public static int _entityIdNumber;
    public static Vector3 _wpIconPos;

    /// <summary>
    /// Scans the string table row by row. It returns the Korean text when the system language is
    /// KOR and the English text otherwise. When no row matches, it returns the key itself, so a
    /// missing entry yields its key rather than null.
    /// </summary>
    public static string getText(string key)
    {
        bool kor = Util.GetSystemLanguage() == "KOR";
        for (int i = 0; i < DBLoader.stringDts.Count; i++)
        {
            if (DBLoader.stringDts[i].IndexName == key)
                return kor ? DBLoader.stringDts[i].KOR : DBLoader.stringDts[i].ENG;
        }
        return key;
    }

    /// <summary>
    /// Gives the percentage rounded to the given number of digits: (1, 3, 1) gives 33.3. A zero
    /// total returns 0 instead of dividing by zero.
    /// </summary>
    public static double GetPercentage(int value, int total, int digits)
    {
        if (total == 0)
            return 0;
        return Math.Round(value * 100.0 / total, digits);
    }
}
