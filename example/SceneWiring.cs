using UnityEngine;
using UnityEngine.UI;

// The scene's inspector wiring: hides what only had to wake, and the lobby tabs switch their boards (a toggle group).
public class SceneWiring : MonoBehaviour
{
    public GameObject[] _hide;
    public Toggle[] _tabs;
    public GameObject[] _boards;

    void Awake()
    {
        foreach (GameObject g in _hide)
            g.SetActive(false);
        for (int i = 0; i < _tabs.Length; i++)
        {
            int k = i;
            _boards[i].SetActive(_tabs[i].isOn);
            _tabs[i].onValueChanged.AddListener(v =>
            {
                _boards[k].SetActive(v);
                for (int j = 0; v && j < _tabs.Length; j++)
                {
                    if (j != k)
                        _tabs[j].isOn = false;
                }
            });
        }
    }
}
