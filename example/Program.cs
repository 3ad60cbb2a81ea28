/*
 * Prints a text summary of the lobby: gate level and HP, the five currency labels, each hero
 * button's level, and each tower button under the tower grid. It reads everything through the
 * lobby and currency references in GameSceneClass, so both must be non-null once GameHost.Start
 * returns.
 */
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        GameHost.Start();
        UIRootLobby lobby = GameSceneClass._gLobbyUiRoot;
        UICurrency cur = GameSceneClass._gUiCurrency;
        Console.WriteLine("Gate level " + lobby._gateLevelText.text + ", HP " + lobby._gateHpText.text);
        Console.WriteLine("Gold " + cur._goldText.text + ", stone " + cur._stoneText.text + ", wood " + cur._woodText.text + ", ore " + cur._jewelText.text + ", keys " + cur._keyText.text);
        // A hero is marked locked when its lock object is active.
        foreach (UIShowHeroBtn h in lobby._heroBtnList)
            Console.WriteLine("Hero " + h.name + ": lv " + h.levelText.text + (h.lockObj.activeSelf ? " (locked)" : ""));
        Transform grid = lobby._gridTowerObj.transform;
        // An empty grid prints a single "none owned" line, and the loop below then runs zero
        // times.
        if (grid.childCount == 0)
            Console.WriteLine("Towers: none owned");
        for (int i = 0; i < grid.childCount; i++)
        {
            UIShowTowerBtn t = grid.GetChild(i).GetComponent<UIShowTowerBtn>();
            Console.WriteLine("Tower " + t.name + ": lv " + t.levelText.text);
        }
    }
}
