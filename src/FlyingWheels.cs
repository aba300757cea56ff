/*
 * On each enable, resets every listed wheel rigidbody to zero velocity at its local origin. It
 * then pushes the wheel with a random relative force: X and Z in ± their ranges and Y only from 0
 * up, so no wheel is pushed down. The same torque on all three axes is added as well.
 */
using System.Collections.Generic;
using UnityEngine;
using GlobalVars;
public class FlyingWheels : MonoBehaviour {

    [SerializeField] List<Rigidbody> wheels;
    [Space,SerializeField] float Xrang;
    [Space, SerializeField] float Yrang;
    [Space, SerializeField] float Zrang;
    [Space, SerializeField] float Torgue;
    void OnEnable () 
    {
        foreach(Rigidbody wheel in wheels)
        {
            wheel.velocity = Vector3.zero;
            wheel.transform.localPosition = Vector3.zero;
            wheel.AddRelativeForce(
                Random.Range(-Xrang, Xrang),
                Random.Range(0, Yrang),
                Random.Range(-Zrang, Zrang));
            // Only the force is random; the torque is the same every time.
            wheel.AddRelativeTorque(new Vector3(Torgue, Torgue, Torgue));
        }
       
	}
}
