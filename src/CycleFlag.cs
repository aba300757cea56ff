/*
 * Keeps the child collider off for 1.5 seconds after each enable, then turns it on in FixedUpdate.
 */
using UnityEngine;
using GlobalVars;
public class CycleFlag : MonoBehaviour {
    Collider col;
    public ObstacleType type;
    float timer;

    void Awake()
    {
        col = transform.GetChild(0).GetComponent<Collider>();
    }
    void OnEnable()
    {
        col.enabled = false;
        timer = Time.time + 1.5f;
    }

    void FixedUpdate () 
    {
        if (timer < Time.time)
        {
           col.enabled = true;
        }
	}
}
