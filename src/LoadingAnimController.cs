/*
 * Plays a cart loading animation with DOTween: on Start the cart grows to full scale while moving
 * to (-24,-150,0) and untilting, then pops. ResetAndPlay snaps it back to a small tilted start
 * pose and replays after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LoadingAnimController : MonoBehaviour
{

    public Transform cart;
    static TweenCallback onCompleteCallback;

    public float vehicleAnimDuration = 0.5f;
    float vehicleVibrateDuration = 1f;
    float vehicleVibratePos = -165f;

    public float PopCartDuration = 0.1f;
    public float cartPopScale = 1.2f;
    public Ease cartPopOutEase = Ease.InSine;
    public Ease cartPopInEase = Ease.OutSine;


    void Start()
    {
        StartAnim();
    }

    public void StartAnim()
    {
        AnimateCart();
    }

    public void ResetAndPlay()
    {
        cart.transform.localPosition = new Vector3(10, 42, 0);
        cart.transform.localScale = new Vector3(0.15f, 0.15f, 0.15f);

        // The zero-duration tween gives the cart its -21 degree starting tilt.
        cart.DOLocalRotate(new Vector3(0, 0, -21), 0);

        StartCoroutine(WaitAndPlayAnim());
    }

    IEnumerator WaitAndPlayAnim()
    {
        yield return new WaitForSeconds(1);
        // Kills tweens still running on the cart so they don't fight the replay.
        cart.DOKill();
        StartAnim();
    }

    void AnimateCart()
    {
        // Only the scale tween triggers the pop; the move and rotate tweens share its duration.
        cart.DOScale(Vector3.one, vehicleAnimDuration).OnComplete(() =>
        {
            PopCart();
        });

        cart.DOLocalMove(new Vector3(-24, -150, 0), vehicleAnimDuration).OnComplete(() =>
        {
        });
        cart.DOLocalRotate(Vector3.zero, vehicleAnimDuration);
    }

    void PopCart()
    {
        // With defaults, this scales out to 1.2 over 0.1s, then back to 1 over 0.1s; z goes to 0,
        // then back to 1.
        cart.DOScale(new Vector3(cartPopScale, cartPopScale, 0), PopCartDuration).SetEase(cartPopOutEase).OnComplete(() =>
        {
            cart.DOScale(Vector3.one, PopCartDuration).SetEase(cartPopInEase);
        });
    }
}
