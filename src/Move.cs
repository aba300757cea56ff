using UnityEngine;

public class Move : MonoBehaviour
{
    [SerializeField] private float speed;
    private Rigidbody rb;
    private Vector3 MoveAmount;
    private Vector3 velocity = Vector3.zero;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        var goal = new Vector3(0, 0, speed);
        // SmoothDamp keeps its velocity across steps; speed is units per second along local
        // forward.
        MoveAmount = Vector3.SmoothDamp(MoveAmount, goal, ref velocity, .15f);
        rb.MovePosition(rb.position + transform.TransformDirection(MoveAmount) * Time.fixedDeltaTime);
    }

}
