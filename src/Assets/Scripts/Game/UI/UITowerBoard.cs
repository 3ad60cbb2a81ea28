/*
 * Refreshes every tower button under _grid on enable and on RefreshTextColor; each child needs a
 * UIShowTowerBtn.
 */
using UnityEngine;

public class UITowerBoard : UIBoard
{
    public Transform _grid;

    void OnEnable()
    {
        RefreshTextColor();
    }

    public override void RefreshTextColor()
    {
        for (var i = 0; i < _grid.childCount; i++)
        {
            _grid.GetChild(i).GetComponent<UIShowTowerBtn>().updateTowerData();
        }
    }
}
