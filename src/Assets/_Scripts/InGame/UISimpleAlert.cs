/*
 * Shows a short message that starts at local (0, 120) and rises to y 200 over 1.35 seconds. It
 * fades out over 0.5 seconds after a 0.8-second delay, then destroys its own object. All times are
 * scaled by Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using Object = UnityEngine.Object;

public class UISimpleAlert : MonoBehaviour
{
    public Text _txtDesc;

    void Start () {
        Init();
    }
	
    private void Init()
    {
        CanvasGroup cg = GetComponent<CanvasGroup>();
        transform.localPosition = new Vector2(0, 120);
        transform.DOLocalMoveY(200, 1.35f * Time.timeScale);

        DOTween.To(() => cg.alpha, x => cg.alpha = x, 0f, 0.5f * Time.timeScale)
                        .SetDelay(0.8f * Time.timeScale).OnComplete(() =>
                        {
                            Object.Destroy(gameObject);
                        });
    }
}
