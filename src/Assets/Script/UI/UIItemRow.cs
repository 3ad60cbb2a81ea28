/*
 * Holds the UIItemCell slots that make up one row.
 */
using UnityEngine;

public class UIItemRow : MonoBehaviour
{
    public UIItemCell[] _slotList;

}
