/*
 * Registers itself on Awake as the scene-wide server notice popup and starts hidden; Init shows it
 * above its siblings, optionally loading the localized notice text, and OnClickClose hides it
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIServerNotiPopup : MonoBehaviour
{
    public Text _txtNoti;

    void Awake()
    {
        GameSceneClass._gUIServerNotiPopup = this;
        gameObject.SetActive(false);
    }

    public void Init(bool init)
    {
        if (init)
            _txtNoti.text = Global.getText("UI_Server_Notice");
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}
