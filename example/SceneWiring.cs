using UnityEngine;
using UnityEngine.UI;

// The scene's inspector wiring: hides what only had to wake, and each lobby tab shows its board.
// The town map is shown while the scene starts, so that its slots and buildings are awake when the town sets them up.
public class SceneWiring : MonoBehaviour
{
    public GameObject[] _hide;
    public Toggle[] _tabs;
    public GameObject[] _boards;
    public GameObject _townMap;

    void Awake()
    {
        foreach (GameObject g in _hide)
            g.SetActive(false);
        for (int i = 0; i < _tabs.Length; i++)
        {
            int k = i;
            _boards[i].SetActive(_tabs[i].isOn);
            _tabs[i].onValueChanged.AddListener(v => _boards[k].SetActive(v));
        }
    }

    void Start()
    {
        _townMap.SetActive(false);
    }
}
