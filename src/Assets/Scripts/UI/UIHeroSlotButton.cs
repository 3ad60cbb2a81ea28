/*
 * Plain data holder pairing a button object with its hero kind and its battle button.
 */
using UnityEngine;

public class UIHeroSlotButton
{
    public GameObject _btnObj;
    public ePrefabs _myKind;
    public UIHeroBtnBattle _myButtonBattle;
}
