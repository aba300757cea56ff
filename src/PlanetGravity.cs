using UnityEngine;

/// <summary>
/// On every planet. Holds the bodies that ride the planet (every non-kinematic rigidbody) to its
/// surface and keeps them upright.
/// </summary>
public class PlanetGravity : MonoBehaviour
{
    [SerializeField] float Radius = 50;
    [SerializeField] float Gravity = 30;

    /// <summary>
    /// Turns the object so that its up points away from the planet's centre.
    /// </summary>
    public void AdjustRot(GameObject obj)
    {
        Vector3 Up = (obj.transform.position - transform.position).normalized;
        obj.transform.rotation = Quaternion.FromToRotation(obj.transform.up, Up) * obj.transform.rotation;
    }

    /// <summary>
    /// The point of the surface right below pos.
    /// </summary>
    public Vector3 SurfaceBelow(Vector3 pos)
    {
        return transform.position + (pos - transform.position).normalized * Radius;
    }

    void FixedUpdate()
    {
        foreach (Rigidbody body in FindObjectsOfType<Rigidbody>())
        {
            if (!body.isKinematic)
            {
                HoldBody(body);
            }
        }
    }

    void HoldBody(Rigidbody body)
    {
        Vector3 Up = (body.position - transform.position).normalized;
        body.velocity -= Up * Gravity * Time.fixedDeltaTime;

        // It never sinks below the surface, and on it the fall stops; the bodies drive and roll by
        // themselves.
        if (Vector3.Distance(body.position, transform.position) < Radius)
        {
            body.position = SurfaceBelow(body.position);
            body.velocity = Vector3.zero;
        }

        AdjustRot(body.gameObject);
    }
}
