/*
 * Stateless static helpers, apart from two fixed lookup tables. They format numbers and durations,
 * derive level caps and stat ranges from saved progress and DBLoader tables, and run delayed calls
 * as coroutines on a given MonoBehaviour or, by default, on MGScene.instance.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public static class Util
{
    static readonly string[] _kmbt = { "", "K", "M", "B", "T" };
    static readonly Color[] _ratingColors =
    {
        Color.white,
        new Color(0.4f, 0.9f, 0.4f),
        new Color(0.3f, 0.6f, 1f),
        new Color(0.75f, 0.4f, 1f),
        new Color(1f, 0.6f, 0.1f),
        new Color(1f, 0.25f, 0.25f)
    };

    public static string GetSystemLanguage()
    {
        // Any UI language other than Korean falls back to ENG.
        return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ko" ? "KOR" : "ENG";
    }

    public static int GetUnixTime()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public static string GetThousandCommaText(int value)
    {
        return value.ToString("#,##0");
    }

    public static string GetNumberByKMBT(double value)
    {
        int i = 0;
        // Divides by 1000 until the value is under 1000 or the last suffix T is reached. For
        // example, 1234567 becomes 1.234567 and shows as 1.23M, while 999.9 never enters the loop
        // and is floored to 999.
        while (Math.Abs(value) >= 1000 && i < _kmbt.Length - 1)
        {
            value /= 1000;
            i++;
        }
        return i == 0 ? Math.Floor(value).ToString() : value.ToString("0.##") + _kmbt[i];
    }

    public static string GetReplaceTime(int seconds)
    {
        // Negative seconds clamp to 0, and the hours part uses total hours, so 90000 seconds shows
        // as 25:00:00.
        TimeSpan ts = TimeSpan.FromSeconds(Math.Max(0, seconds));
        return string.Format("{0:00}:{1:00}:{2:00}", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
    }

    // "Name (UnityEngine.GameObject)" -> "Name"
    public static string GetFileName(string path)
    {
        int i = path.IndexOf(" (");
        if (i >= 0)
            path = path.Substring(0, i);
        // After any " (" suffix is cut, the folder path and the extension are removed, so
        // "UI/icon.png" gives "icon". A name that starts with a dot, such as ".cfg", is kept
        // whole, because the cut needs i > 0.
        path = path.Substring(path.LastIndexOf('/') + 1);
        i = path.LastIndexOf('.');
        return i > 0 ? path.Substring(0, i) : path;
    }

    // true: level cap (grows with the best cleared stage), false: enhance cap (last NeedStone level)
    public static int GetStageLimitIdx(bool isHero)
    {
        if (isHero)
            return (UserStageData._bestStageIdx + 1) * 10;
        // Reads the Level of the last needStone row, so needStone must not be empty.
        return DBLoader.needStone[DBLoader.needStone.Count - 1].Level;
    }

    public static int GetSumNfromM(int n, int m)
    {
        // Sum of the integers from n to m; for example, n 3 and m 5 give 8 * 3 / 2 = 12, and m
        // below n gives 0.
        return m < n ? 0 : (n + m) * (m - n + 1) / 2;
    }

    public static Color GetRatingTextColor(eRating rating, bool isGem, int tier)
    {
        // The rating's enum value indexes the six colors directly, so it must lie from 0 to 5.
        return _ratingColors[(int)rating];
    }

    public static float[] GetItemEqStatRange(Item item)
    {
        GameDataEditor.GDEEquipmentData eq = DBLoader.GetEquipmentData(item._iNo);
        // Example: UpgradeValue 2 and Tier 3 give a unit of 6, so rating 1 yields the range 12 to
        // 18.
        float unit = eq.UpgradeValue * eq.Tier;
        return new float[] { unit * (item._rating + 1), unit * (item._rating + 2) };
    }

    public static void CallFuncAfterTime(float time, Action func, MonoBehaviour mono = null)
    {
        (mono != null ? mono : MGScene.instance).StartCoroutine(CoCallFunc(time, func));
    }

    static IEnumerator CoCallFunc(float time, Action func)
    {
        yield return new WaitForSeconds(time);
        func();
    }

    public static void CallStopAllCoroutine(MonoBehaviour mono)
    {
        mono.StopAllCoroutines();
    }

    public static void SendMailEvent(bool bRateUs = false)
    {
        string subject = bRateUs ? "Rate Us" : "Question";
        // The subject is escaped into the mailto link; bRateUs only switches which subject is
        // used.
        Application.OpenURL("mailto:support@example.com?subject=" + Uri.EscapeDataString(subject));
    }
}
