/*
 * Shows one tutorial page at a time. Init activates only the page whose position equals the
 * eMapTutorial value and brings the panel to the front.
 */
using UnityEngine;

public class UIMapTutorial : MonoBehaviour
{
    public GameObject[] _goPages;//eMapTutorial 순서

    void Awake()
    {
        GameSceneClass._gUIMapTutorial = this;
    }

    public void Init(eMapTutorial type)
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
        for (int i = 0; i < _goPages.Length; i++)
        {
            _goPages[i].SetActive(i == (int)type);
        }
    }

    public void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}
