/*
 * Holds a single open button for other code to wire up.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemBox : MonoBehaviour
{
    public Button _btnOpen;
}
