using UnityEngine;
using UnityEngine.UI;

// A prefab popup's close button: its inspector event calls the popup's own OnClose.
public class CloseButtonWiring : MonoBehaviour
{
    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(transform.parent.GetComponent<UIPopup>().OnClose);
    }
}
