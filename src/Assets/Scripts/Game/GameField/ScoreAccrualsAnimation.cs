/*
 * Pops up a floating score label. SetScoreAccruals writes "+value" and adds "xN" when the
 * multiplier exceeds 1, so 10 and 3 give "+10x3". PlayAnimation then scales the label in, fades it
 * out and destroys this object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScoreAccrualsAnimation : MonoBehaviour
{
    [SerializeField]
    private Text scoreAccrualsText;

    [SerializeField]
    private CanvasGroup canvasGroup;

    public void Awake()
    {
        scoreAccrualsText.gameObject.SetActive(false);
    }

    public void PlayAnimation()
    {
        scoreAccrualsText.gameObject.transform.localScale = Vector3.zero;
        scoreAccrualsText.gameObject.SetActive(true);
        // Target scale is the reciprocal of this object's x scale, e.g. 2 gives 0.5; the label
        // grows for 0.3 s, waits 0.5 s and fades for 0.3 s.
        scoreAccrualsText.gameObject.transform.DOScale(1f / gameObject.transform.localScale.x, 0.3f).OnComplete(() =>
        {
            canvasGroup.DOFade(0f, 0.3f).SetDelay(0.5f).OnComplete(() =>
            {
                Destroy(gameObject);
            });
        });
    }

    public void SetScoreAccruals(int value, int multiplier)
    {
        scoreAccrualsText.text = "+" + value;
        if (multiplier > 1)
        {
            scoreAccrualsText.text += "x" + multiplier;
        }
    }
}
