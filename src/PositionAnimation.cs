/*
 * Slides the object back and forth along one local axis using DOTween, between distance behind and
 * distance ahead of its starting position. The motion eases in and out and loops forever.
 */
using DG.Tweening;
using UnityEngine;

public class PositionAnimation : MonoBehaviour
{
    private Vector3 initialPosition;
    private Vector3 direction;

    public bool onXaxis = true;
    public bool onYaxis;
    public bool onZaxis;

    public float distance = 5;
    public float time = 4;

    private void Awake()
    {
        initialPosition = transform.localPosition;
        // The first ticked flag wins. If no flag is ticked, direction stays zero and the object
        // does not move.
        if (onXaxis)
        {
            direction = Vector3.left;
        }
        else if (onYaxis)
        {
            direction = Vector3.up;
        }
        else if (onZaxis)
        {
            direction = Vector3.forward;
        }
    }

    private void OnEnable()
    {
        var target = initialPosition + direction * distance;
        var initialForPingPong = initialPosition + direction * -distance;
        // A near-instant tween jumps to the far end, so the yoyo swings evenly around the start.
        transform.DOLocalMove(initialForPingPong, 0.0001f);
        transform.DOLocalMove(target, time).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
    }
}
