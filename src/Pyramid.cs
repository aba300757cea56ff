/*
 * Lowers a pyramid when a layer-8 collider enters its trigger and raises it when that collider
 * leaves. Global events gate this: a player kill raises it if it is down and stops it reacting to
 * entries, while a revive or spaceship event lets it react again. IsInRange records that it is
 * down, so Stop fires Up only then.
 */
using UnityEngine;

public class Pyramid : MonoBehaviour
{
    private Animator anim;

    [SerializeField] private ParticleSystem dust;

    private bool IsInRange;
    private bool CheckForPlayer = true;
    private void Awake()
    {
        anim = GetComponent<Animator>();
    }

    private void OnEnable()
    {
        // Each subscription is removed in OnDisable, so a disabled pyramid gets no events.
        GlobalVars.EventsClass.SetSpaceship += CheckG;    
        GlobalVars.EventsClass.PlayerRevived += Check;
        GlobalVars.EventsClass.PlayerKilled += Stop;
    }

    private void OnDisable()
    {
        GlobalVars.EventsClass.SetSpaceship -= CheckG;
        GlobalVars.EventsClass.PlayerRevived -= Check;
        GlobalVars.EventsClass.PlayerKilled -= Stop;

    }

    /// <summary>
    /// The ship argument is unused; any spaceship event re-enables entry checks.
    /// </summary>
    private void CheckG(GameObject ship)
    {
        CheckForPlayer = true;
    }

    private void Check()
    {
        CheckForPlayer = true;
    }

    private void Stop()
    {
        if (IsInRange)
        {
            anim.SetTrigger("Up");
            IsInRange = false;
        }

        CheckForPlayer = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 8)
        {
            // After a kill, entries are ignored until PlayerRevived or SetSpaceship fires.
            if (!CheckForPlayer) return;
            
            
            anim.SetTrigger("Down");
            CheckForPlayer = true;
            IsInRange = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == 8)
        {
            anim.SetTrigger("Up");
            IsInRange = false;
        }
    }

    public void HitGround()
    {
        dust.Play();
    }
}
