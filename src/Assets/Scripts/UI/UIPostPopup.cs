/*
 * Registers itself, starts hidden, and Init shows it in front of its siblings.
 */
using UnityEngine;

public class UIPostPopup : MonoBehaviour
{
    void Awake()
    {
        GameSceneClass._gUIPostPopup = this;
        gameObject.SetActive(false);
    }

    public void Init()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }
}
