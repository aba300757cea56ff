/*
 * Turns its GameObject off LifeTime seconds after each enable, checking on every physics step.
 */
using UnityEngine;

public class DeactivateAfter : MonoBehaviour
{
    [SerializeField] float LifeTime;
    float timer;
    void OnEnable()
    {
        timer = LifeTime + Time.time;
    }
    void FixedUpdate()
    {
        if (timer < Time.time)
        {
            gameObject.SetActive(false);
        }
    }
}
