using UnityEngine;
using UnityEngine.UI;

// A prefab popup's close button: its inspector event calls the popup's own OnClose, or hides a popup that has none.
public class CloseButtonWiring : MonoBehaviour
{
    void Awake()
    {
        GameObject popup = transform.parent.gameObject;
        UIPopup p = popup.GetComponent<UIPopup>();
        Button b = gameObject.AddComponent<Button>();
        if (p != null)
            b.onClick.AddListener(p.OnClose);
        else
            b.onClick.AddListener(() => popup.SetActive(false));
    }
}
