using UnityEngine.UI;

public class UIInfinityPopup : UIPopup
{
    public Text _txtWave;

    public override void Awake()
    {
        base.Awake();
        GameSceneClass._gUIInfinityPopup = this;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        _txtWave.text = "WAVE " + UserStageData._ifIdx;
    }

    public void Init()
    {
        gameObject.SetActive(true);
    }
}
