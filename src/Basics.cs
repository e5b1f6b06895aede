/*
 * Moves both cubes back and forth forever by (-2, 2, 0) from where they start, once through DOMove
 * and once through a generic DOTween.To tween.
 */
using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour {
    public Transform cubeA, cubeB;

    void Start()
    {
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);

    }
}
