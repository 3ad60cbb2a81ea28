/*
 * Registers the root UI and spawns simple alerts by cloning a template under itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRoot : MonoBehaviour
{
    public Image _blackPannel;
    public UISimpleAlert _simpleAlertClone;

    void Awake()
    {
        GameSceneClass._gUiRoot = this;
    }

    public void ShowSimpleAlert(string msg)
    {
        GameObject go = Instantiate(_simpleAlertClone.gameObject);
        // Passing false keeps the clone's local layout instead of its world position.
        go.transform.SetParent(transform, false);
        go.GetComponent<UISimpleAlert>()._txtDesc.text = msg;
        go.SetActive(true);
        go.transform.SetAsLastSibling();
    }
}
