/*
 * Plays tweened animations on a UI element and raises the OnComplete event when each one finishes.
 * The coin animation chains three steps into one sequence: an optional fade blink, a move to a
 * target, and a snap of the anchored position back to zero. The slot animation slides the element
 * in from far below.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class DoTweenAnimation : MonoBehaviour {

    public UnityEvent OnComplete;

    private float moveDelay;

    /// <summary>
    /// Plays the coin animation.
    /// </summary>
    /// <param name="blink">If set to <c>true</c> blink.</param>
    /// <param name="moveTo">Move to.</param>
    public void PlayCoinAnimation(bool blink = false, RectTransform moveTo = null)
    {
        int blinkCount = 8;
        float firstDuration = 1.0f;
        float secondDuration = 1.0f;
        float blinkDuration = 0.3f;
        var sequence = DOTween.Sequence();
        moveDelay = 0;
        // Without blinking, moveDelay becomes 8 × 0.3 = 2.4 seconds, the length of the skipped
        // blink, so the move starts at the same time either way.
        if (blink)
            sequence.Append(GetComponent<Image>().DOFade(0, blinkDuration).SetLoops(blinkCount, LoopType.Yoyo));
        else
            moveDelay = blinkCount * blinkDuration;
        sequence.Append(GetComponent<RectTransform>().DOMove(moveTo.position, firstDuration).SetDelay(moveDelay));
        // After a one-second delay, resets the anchored position to (0, 0) instantly.
        sequence.Append(GetComponent<RectTransform>().DOAnchorPos(new Vector2(), 0.0f).SetDelay(secondDuration));
        sequence.OnComplete(() =>
        {
            OnComplete.Invoke();
        });
    }

    public void PlaySlotAnimation(float duration)
    {
        // From() makes the element start at y = -10000 and end at its current y.
        Tween animat = GetComponent<RectTransform>().DOMoveY(-10000, duration).From();
        animat.OnComplete(() =>
        {
            OnComplete.Invoke();
        });
    }
}
