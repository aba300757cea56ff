/*
 * Moves a camera rig after the object from the latest SetCar or SetSpaceship event, using that
 * object's ICamTarget.CamTarget(), easing position and rotation each physics step. CloseCallTo and
 * CycleAround events set the field of view to 58, and it then eases back to the value read at
 * Awake.
 */
using UnityEngine;
using GlobalVars;

public class CamMovement : MonoBehaviour
{
    Camera cam;
    [SerializeField]  float speed = 7;
    [SerializeField] float CorrectFV;
    [SerializeField] float NeededFV;
    [SerializeField] float FVLerpSpeed;

    GameObject target;
    void Awake()
    {
        // The camera must be the first child of this object's first child.
        cam = transform.GetChild(0).GetChild(0).GetComponent<Camera>();
        CorrectFV = cam.fieldOfView;
        NeededFV = CorrectFV;
    }
    void OnEnable()
    {
        EventsClass.SetCar += SetTarget;
        EventsClass.SetSpaceship += SetTarget;
        EventsClass.CloseCallTo += ZoomEffect;
        EventsClass.CycleAround += ZoomEffect;
    }
    void OnDisable()
    {
        EventsClass.SetCar -= SetTarget;
        EventsClass.SetSpaceship -= SetTarget;
        EventsClass.CloseCallTo -= ZoomEffect;
        EventsClass.CycleAround -= ZoomEffect;
    }
    void SetTarget(GameObject player)
    {
        target = player.GetComponent<ICamTarget>().CamTarget();
    }
    void ZoomEffect(ObstacleType type)
    {
        NeededFV = 58;
    }
    void FixedUpdate()
    {
        if (target == null)
            return;
        // The fraction per step is speed × fixedDeltaTime. Example: 7 × 0.02 = 0.14 closes 14% of
        // the gap each step.
        transform.position = Vector3.Lerp(transform.position, target.transform.position, speed * Time.fixedDeltaTime);
        transform.rotation = Quaternion.Lerp(transform.rotation, target.transform.rotation, speed * Time.fixedDeltaTime);

        // With FVLerpSpeed at 0 the zoom never returns to the starting field of view.
        NeededFV = Mathf.Lerp(NeededFV, CorrectFV, FVLerpSpeed * Time.fixedDeltaTime);
        cam.fieldOfView = NeededFV;
    }
}
