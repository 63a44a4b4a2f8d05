/*
 * When enabled, a coroutine checks every 0.25 s how long the button has been shown. After 4 s it
 * starts a looping DOTween scale bob. After 10 s it adds a looping ring pulse, or a faster bob if
 * there is no ring image. A pointer down or disable stops the coroutine, kills both sequences and
 * restores the scales. The bobbing and pulsing flags keep each animation from being rebuilt on
 * every check.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class UIScrollButtonAnimation : MonoBehaviour, IPointerDownHandler
{
    [SerializeField]
    private Transform   buttonTransform;
    [SerializeField]
    private Image       ringImage;

    /// <summary>
    /// Captured in Awake; the bob scales relative to it and stopping restores it.
    /// </summary>
    private Vector3     initialScale  = Vector3.one;
    private Coroutine   clickStatusCoroutine;

    /// <summary>
    /// Seconds since enabling before bob and pulse start; the pulse threshold is larger, so the bob
    /// always starts first.
    /// </summary>
    private float       ButtonBobTime = 4f;
    private float       ButtonPulseTime = 10f;

    private bool        buttonClicked = false;
    private bool        isButtonBobbing = false;
    private bool        isButtonPulsing = false;
    /// <summary>
    /// Reset in each OnEnable so both thresholds count from when the button was last shown.
    /// </summary>
    private float       buttonShownTime = 0;

    private Sequence    seqBobbing;
    private Sequence    seqPulse;

    private void Awake()
    {
        if (buttonTransform == null)
        {
            buttonTransform = transform;
        }
        initialScale = buttonTransform.localScale;
    }

    private void OnEnable()
    {
        buttonShownTime = Time.time;
        buttonClicked   = false;
        isButtonBobbing = false;
        isButtonPulsing = false;
        // StartUpdating stops any previous coroutine first, so only one polling loop runs.
        StartUpdating();
    }

    private void OnDisable()
    {
        StopUpdating();
        StopTweenAnimation();
    }

    private void StopUpdating()
    {
        if (clickStatusCoroutine != null)
        {
            StopCoroutine(clickStatusCoroutine);
        }
        // Cleared so a second stop does nothing.
        clickStatusCoroutine   = null;
    }

    private void StartUpdating()
    {
        StopUpdating();
        clickStatusCoroutine   = StartCoroutine(UpdateScrollButton());
    }

    private IEnumerator UpdateScrollButton()
    {
        bool keepRunning        = true;
        float timeDiff          = 0;
        while(keepRunning)
        {
            if (buttonClicked == true)
            {
                keepRunning = false;
            }
            else
            {
                // Example: shown at t=3, a check at t=7.2 gives 4.2 and starts the bob; at t=13.1
                // it gives 10.1 and starts the pulse while the bob keeps looping.
                timeDiff    = Time.time - buttonShownTime;
                if (timeDiff > ButtonPulseTime)
                {
                    PlayPulseAnimation();
                }
                else if (timeDiff > ButtonBobTime)
                {
                    PlayBobbingAnimation(0.6f);
                }
            }
            yield return new WaitForSeconds(0.25f);
        }
    }

    private void PlayBobbingAnimation(float interval=0.6f)
    {
        if (isButtonBobbing == true)
        {
            return;
        }

        isButtonBobbing = true;
        Debug.Log("PlayBobbingAnimation");

        seqBobbing      = DOTween.Sequence();
        // Each loop is a 0.4 s up-and-down followed by the interval pause; SetLoops(-1) repeats
        // until killed.
        seqBobbing.Append ( buttonTransform.DOScale(initialScale * 1.2f, 0.2f)).
                   Append ( buttonTransform.DOScale(initialScale      , 0.2f).SetEase(Ease.OutSine)).
                   AppendInterval(interval).
                   SetLoops(-1);
    }

    private void PlayPulseAnimation()
    {
        if (isButtonPulsing == true)
        {
            return;
        }
        isButtonPulsing = true;
        Debug.Log("PlayPulseAnimation");

        if (ringImage != null)
        {
            seqPulse      = DOTween.Sequence();
            // Runs at the start of each loop, so every cycle grows the ring from 0.1 to 2 over 0.7
            // s while fading it out.
            seqPulse.AppendCallback(() => {
                ringImage.transform.localScale = Vector3.one * 0.1f;
                ringImage.color = new Color(ringImage.color.r, ringImage.color.g, ringImage.color.b, 1);
            });
            seqPulse.Append( ringImage.transform.DOScale(Vector3.one * 2f, 0.7f));
            seqPulse.Join  ( ringImage.DOFade(0, 0.7f));
            seqPulse.AppendInterval(0.1f);
            seqPulse.SetLoops(-1);
        }
        else
        {
            StopTweenAnimation();
            PlayBobbingAnimation(0.1f);
            // Set again because StopTweenAnimation cleared it; otherwise each check would rebuild
            // the bob.
            isButtonPulsing = true;
        }
    }

    private void StopTweenAnimation()
    {
        if (seqPulse != null)
        {
            // Kill(true) completes the tweens first; the ring is then hidden at zero scale.
            seqPulse.Kill(true);
            ringImage.transform.localScale = Vector3.zero;
            ringImage.color = new Color(ringImage.color.r, ringImage.color.g, ringImage.color.b, 255);
        }
        if (seqBobbing != null)
        {
            seqBobbing.Kill(true);
            buttonTransform.localScale = initialScale;
        }
        isButtonBobbing = false;
        isButtonPulsing = false;
        
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Stays true until the next OnEnable, so no animation restarts after a press.
        buttonClicked   = true;
        StopUpdating();
        StopTweenAnimation();
    }
}
