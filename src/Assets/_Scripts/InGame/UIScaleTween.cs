/*
 * Makes a UI element pulse without end while enabled: each loop scales it to 1.15 over 0.25
 * seconds and back to 1 over 0.25 seconds. Scale is reset and the loop rebuilt on every enable,
 * and killed on disable.
 */
using UnityEngine;
using DG.Tweening;

public class UIScaleTween : MonoBehaviour
{
    Sequence _seq;
    Transform _transform;

    void Awake()
    {
        _transform = transform;
        _seq = DOTween.Sequence();
    }

    void OnEnable()
    {
        _seq.Kill();
        _transform.localScale = Vector3.one;
        ActScale();
    }

    void OnDisable()
    {
        _seq.Kill();
    }

    void ActScale()
    {
        _seq = DOTween.Sequence();
        _seq.SetLoops(-1);

        _seq.Append(_transform.DOScale(new Vector3(1.15f, 1.15f, 1.15f), 0.25f));
        _seq.Append(_transform.DOScale(new Vector3(1, 1, 1), 0.25f));
    }
}
