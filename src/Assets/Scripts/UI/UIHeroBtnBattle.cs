/*
 * Stores only which hero kind this battle button stands for.
 */
using UnityEngine;

public class UIHeroBtnBattle : MonoBehaviour
{
    public ePrefabs _myKind;
}
