/*
 * Moves this object through a sequence of five yoyo Y moves with a rotation, then a Y squash,
 * while an X move spans the full 6 seconds; it all yoyos four times.
 */
using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour {

    public Transform target;

    // Use this for initialization
    void Start () {
        target = transform;

        var sequence = DOTween.Sequence();
        sequence.Append(target.DOMoveY(2, 1).SetLoops(5, LoopType.Yoyo));
        sequence.Join(target.DORotate(new Vector3(0, 135, 0), 1));
        sequence.Append(target.DOScaleY(0.2f, 1));
        sequence.Insert(0, target.DOMoveX(4, sequence.Duration()).SetRelative());
        sequence.SetLoops(4, LoopType.Yoyo);
    }
}
