/*
 * Shows the speed-3 buff indicator only while UserData._speed3Cnt is above zero, and writes that
 * count into its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBuffBar : MonoBehaviour
{
    public GameObject _goSpeed3;
    public Text _txtSpeed3;

    public void refreshBuffInfo()
    {
        _goSpeed3.SetActive(UserData._speed3Cnt > 0);
        _txtSpeed3.text = UserData._speed3Cnt.ToString();
    }
}
