using UnityEngine;
using UnityEngine.UI;

// The item tutorial prefab's inspector events: its hands call OnClickBtn, its panel OnClickPanel.
public class ItemTutorialWiring : MonoBehaviour
{
    void Awake()
    {
        UIItemTutorial t = GetComponent<UIItemTutorial>();
        foreach (GameObject h in t._btnList)
            h.GetComponent<Button>().onClick.AddListener(t.OnClickBtn);
        t._panel.GetComponent<Button>().onClick.AddListener(t.OnClickPanel);
    }
}
