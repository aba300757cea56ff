/*
 * Moves a helicopter forward along its local axis every physics step, easing its speed in with
 * SmoothDamp. While tracking is on, set by StartTrackPlayer and cleared by ReleasPlayer, it turns
 * toward the player's car, kills the player within 8 units and blinks its light. While tracking is
 * off, the light stays white and no turning or kill check happens.
 */
using UnityEngine;

public class Helicopter : MonoBehaviour
{
    [SerializeField] private Light PointLight;

    [Space]
    [Header("moving vars:")]
    [SerializeField] private GameObject radar;
    [SerializeField] private float HelicopterSpeed;
    [SerializeField] private float RotAmount;

    private Rigidbody rb;
    private Vector3 MoveAmount;
    private Vector3 velocity = Vector3.zero;

    private bool TrackPlayer;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    //for the player distance and dying by flying on it
    private void FixedUpdate()
    {
        Move();
        if (!TrackPlayer)
        {
            PointLight.color = Color.white;
            return;
        }

        if (Vector3.Distance(transform.position, PlanetManager.CarObject.transform.position) < 8)
        {
            AnalysisManager.SetKiller(GlobalVars.KilledBy.Helicopter);
            PlayerManager.KillPlayer();
        }

        Rotate();

        // PingPong with length 1 runs 0 to 1 and back every 2 seconds, so the light sweeps red to
        // yellow and back in 2 s.
        PointLight.color = Color.Lerp(Color.red, Color.yellow, Mathf.PingPong(Time.time, 1f));
    }

    private void Move()
    {
        var goal = new Vector3(0, 0, HelicopterSpeed);
        // SmoothDamp keeps its velocity between steps, so speed eases up over about 0.15 s.
        MoveAmount = Vector3.SmoothDamp(MoveAmount, goal, ref velocity, .15f);
        rb.MovePosition(rb.position + transform.TransformDirection(MoveAmount) * Time.fixedDeltaTime);
    }

    private void Rotate()
    {
        radar.transform.rotation = Quaternion.LookRotation(PlanetManager.CarObject.transform.position - radar.transform.position, transform.localPosition);
        // With RotAmount 5 and a 0.02 s step, t is 0.1, so the body closes a tenth of the
        // remaining angle to the radar each step.
        transform.rotation = Quaternion.Lerp(transform.rotation, radar.transform.rotation, RotAmount * Time.fixedDeltaTime);
    }

    public void StartTrackPlayer()
    {
        TrackPlayer = true;
    }

    public void ReleasPlayer()
    {
        TrackPlayer = false;
    }


}
