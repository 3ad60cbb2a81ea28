/*
 * Base popup: subclasses extend Awake, OnEnable and the OnCloseFunc hook, which OnClose runs
 * before hiding the object.
 */
using UnityEngine;
using DG.Tweening;

public class UIPopup : MonoBehaviour
{
    public bool _topUISort;

    public virtual void Awake()
    {
    }

    public virtual void OnEnable()
    {
        // The last sibling draws on top of the other UI siblings.
        if (_topUISort)
            transform.SetAsLastSibling();
    }

    public virtual void OnClose()
    {
        OnCloseFunc();
        gameObject.SetActive(false);
    }

    public virtual void OnCloseFunc()
    {
    }

    public void UIActScale(eUIAct act)
    {
        if (act == eUIAct.ScaleIn)
        {
            // Only ScaleIn animates, growing from 0.8x to full size over 0.2 s.
            transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            transform.DOScale(Vector3.one, 0.2f);
        }
    }
}
