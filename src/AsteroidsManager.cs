/*
 * Drops pooled asteroids around the player's car. SetCar arms it and schedules the first asteroid
 * 50 seconds later; FixedUpdate then keeps this object on the car and spawns one asteroid every 4
 * seconds. RestartGame disarms it and puts it back at its starting pose.
 */
using UnityEngine;
using GlobalVars;

public class AsteroidsManager : MonoBehaviour
{
    /// <summary>
    /// World position at Awake, later read as an offset in the car's local frame.
    /// </summary>
    Vector3 Hight;
    float FirstTimerBrake = 50f;
    float TimeBetweenAsteroids = 4f;
    float XRange = 15f;
    float ZRange = 25f;
    GameObject CarObj;
    float timer;
    bool FireAstroids = false;

    void Awake()
    {
        Hight = transform.position;
    }
    void OnEnable()
    {
        EventsClass.SetCar += SetCar;
        EventsClass.RestartGame += ResetPos;
    }
    void OnDisable()
    {
        EventsClass.SetCar -= SetCar;
        EventsClass.RestartGame -= ResetPos;
    }
    void SetCar(GameObject car)
    {
        FireAstroids = true;
        CarObj = car;
        timer = Time.time + FirstTimerBrake;
    }
    void ResetPos()
    {
        FireAstroids = false;
        transform.position = Hight;
        transform.rotation = Quaternion.identity;
    }
    void FixedUpdate()
    {
        if (!FireAstroids)
            return;
        if (CarObj == null)
            return;
        FollowPlayer();
        if (IsTimeForAsteroid())
        {
            SpawnAsteroid();
        }     
    }
    void FollowPlayer()
    {
        // Places this object at the car's local position plus the starting offset turned into the
        // car's frame.
        transform.position = CarObj.transform.localPosition + CarObj.transform.TransformDirection(Hight);
        transform.rotation = CarObj.transform.rotation;
    }
    void SpawnAsteroid()
    {
        GameObject Asteroid = MasterPool.Get(PrefabTypes.Asteroid);
        Asteroid.transform.position = SpawnPos() + CarObj.transform.TransformDirection(Hight);
        Asteroid.transform.rotation = CarObj.transform.rotation;
        Asteroid.GetComponent<Asteroid>().SpawnAsteroidLandPos();
    }
    Vector3 SpawnPos()
    {
        // Random.Range with floats is used here, giving X in -15..15 and Z in 7..25 in the car's
        // frame, so each asteroid falls ahead of the car within that box.
        Vector3 Spawnpos = new Vector3( Random.Range(-XRange, XRange), 0,Random.Range(7, ZRange));
        return CarObj.transform.position + CarObj.transform.TransformDirection(Spawnpos);     
    }
    bool IsTimeForAsteroid()
    {
        if (timer < Time.time)
        {
            // Re-arms the timer on each hit. Example: the first hit at 60.1 s schedules the next
            // for 64.1 s.
            timer = Time.time + TimeBetweenAsteroids;
            return true;
        }
        return false;
    }
}
