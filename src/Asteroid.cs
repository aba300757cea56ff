using UnityEngine;
using GlobalVars;

/// <summary>
/// Falls to the point of the planet's surface below where it spawned, shakes the camera there and
/// kills the car if it is within reach.
/// </summary>
public class Asteroid : MonoBehaviour
{
    [SerializeField] float FallSpeed = 20;
    [SerializeField] float KillRange = 6;
    [SerializeField] float ShakeTime = .5f;
    [SerializeField] float ShakeAmount = .5f;

    Rigidbody rb;
    Vector3 LandPos;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    public void SpawnAsteroidLandPos()
    {
        LandPos = PlanetManager.CurrentPlanet.SurfaceBelow(transform.position);
        rb.velocity = (LandPos - transform.position).normalized * FallSpeed;
    }

    void FixedUpdate()
    {
        if (Vector3.Distance(transform.position, LandPos) < 0.5f)
        {
            Land();
        }
    }

    void Land()
    {
        CamShake.ShakeCam(ShakeTime, ShakeAmount);

        GameObject Car = PlanetManager.CarObject;
        if (Car != null && Car.activeInHierarchy && Vector3.Distance(Car.transform.position, LandPos) < KillRange)
        {
            AnalysisManager.SetKiller(KilledBy.Asteroid);
            PlayerManager.KillPlayer();
        }

        gameObject.SetActive(false);
    }
}
