/*
 * Shows an item pickup: it sets the "+cnt" text and the sprite MGRes gives for the item number,
 * then makes the icon jump once from 1.5 scale to the local origin and hides it when the jump
 * ends. _itemTs must be assigned before Awake.
 */
using UnityEngine;
using DG.Tweening;

public class MonGetItem : MonoBehaviour {
    //몬스터 드랍 아이템 바운드 표시
    public Transform _itemTs;
    public SpriteRenderer _itemSpr;
    public TextMesh _txtCnt;

    void Awake() {
        _itemSpr = _itemTs.GetComponent<SpriteRenderer>();
    }

    public void GetItem(int iNo,int cnt) {
        _txtCnt.text = "+" + cnt;
        _itemTs.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        _itemTs.gameObject.SetActive(true);
        
        _itemSpr.sprite = MGRes.instance.GetItemSprite(iNo);

        Sequence seq = DOTween.Sequence();

        seq.Append(_itemTs.DOLocalJump(Vector3.zero, 2.5f, 1, 1.3f* Time.timeScale));
        seq.AppendCallback(()=> {
            _itemTs.gameObject.SetActive(false);
        });
    }
}
