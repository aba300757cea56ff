using UnityEngine;

/// <summary>
/// Drives the car forward over the planet all the time, and turns it while a steering button is held.
/// </summary>
public class CarMovement : MonoBehaviour
{
    [SerializeField] float Speed = 10;
    [SerializeField] float TurnSpeed = 120;

    Rigidbody rb;
    bool RightButton;
    bool LeftButton;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    public void SetRightButton(bool x)
    {
        RightButton = x;
    }

    public void SetLeftButton(bool x)
    {
        LeftButton = x;
    }

    void FixedUpdate()
    {
        float Turn = 0;
        if (RightButton)
        {
            Turn += TurnSpeed;
        }
        if (LeftButton)
        {
            Turn -= TurnSpeed;
        }

        if (Turn != 0)
        {
            // Turns around the car's own up, which PlanetGravity keeps away from the planet.
            transform.rotation = transform.rotation * Quaternion.Euler(0, Turn * Time.fixedDeltaTime, 0);
            CamShake.CarIsDrifting();
        }

        rb.MovePosition(rb.position + transform.forward * Speed * Time.fixedDeltaTime);
    }
}
