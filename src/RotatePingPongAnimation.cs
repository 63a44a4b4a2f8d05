/*
 * Swings the object's local rotation back and forth around one axis with DOTween, between minus
 * and plus angle degrees of its starting Euler angles, looping forever.
 */
using DG.Tweening;
using UnityEngine;

public class RotatePingPongAnimation : MonoBehaviour
{
    private Vector3 initialAngle;
    private Vector3 direction;

    public bool aroundX = true;
    public bool aroundY;
    public bool aroundZ;

    public float angle = 70;
    public float time = 4;

    private void Awake()
    {
        initialAngle = transform.localEulerAngles;
        if (aroundX)
        {
            // With angle 70, the X angle swings between its start plus 70 and its start minus 70.
            direction = Vector3.left;
        }
        else if (aroundY)
        {
            direction = Vector3.up;
        }
        else if (aroundZ)
        {
            direction = Vector3.forward;
        }
    }

    private void OnEnable()
    {
        var target = initialAngle + direction * angle;
        var initialForPingPong = initialAngle + direction * -angle;
        // This jumps to one end first so the swing is centred on the starting angle.
        transform.DOLocalRotate(initialForPingPong, 0.0001f);
        transform.DOLocalRotate(target, time).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
    }
}
