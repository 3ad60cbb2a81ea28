/*
 * Refreshes every hero button under this object; each child must carry a UIShowHeroBtn, and
 * updateHeroData2 runs before updateHeroData.
 */
using UnityEngine;

public class UIBtnConHeroView : MonoBehaviour
{
    public void initHeroView()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            UIShowHeroBtn btn = transform.GetChild(i).GetComponent<UIShowHeroBtn>();
            btn.updateHeroData2();
            btn.updateHeroData();
        }
    }
}
