/*
 * Shakes this transform around its starting local position while a static timer counts down.
 * ShakeCam and CarIsDrifting are static, so other code can start a shake without a reference. A
 * pause zeroes the timer and amount and snaps back; continue only lifts the stop flag, so no shake
 * happens until the next call.
 */
using UnityEngine;
using GlobalVars;
public class CamShake : MonoBehaviour
{

    /// <summary>
    /// Static and shared by every CamShake instance, so one call shakes all of them.
    /// </summary>
    static float shakeDuration = 0f;
    static float shakeAmount = 0.7f;
    Vector3 originalPos;
    bool Stop;
    void Awake()
    {
        originalPos = transform.localPosition;
    }
    void OnEnable()
    {
        EventsClass.GamePaused += Freeze;
        EventsClass.GameContinued += UnFreeze;
    }
    void OnDisable()
    {
        EventsClass.GamePaused -= Freeze;
        EventsClass.GameContinued -= UnFreeze;
    }
    void Freeze()
    {
        shakeDuration = 0f;
        shakeAmount = 0f;
        transform.localPosition = originalPos;
        Stop = true;
    }
    void UnFreeze()
    {
        Stop = false;
    }
    void Update()
    {
        if (Stop)
            return;
        if (shakeDuration > 0)
        {
            transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            // Shrinks by frame time. Example: a 0.5 s shake lasts about 30 frames at 60 fps.
            shakeDuration -= Time.deltaTime;
        }
        else
        {
            shakeDuration = 0f;
            transform.localPosition = originalPos;
        }
    }

    public static void ShakeCam(float duration, float amount)
    {
        shakeDuration = duration;
        shakeAmount = amount;
    }
    public static void CarIsDrifting()
    {
        // Starts a light shake only when none is running, so drifting never cuts short a stronger
        // shake.
        if (shakeDuration <= 0)
        {
            shakeDuration = .1f;
            shakeAmount = .1f;
        }
    }
    
}
