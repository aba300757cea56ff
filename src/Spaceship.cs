using UnityEngine;

/// <summary>
/// Brings the car to the planet and drops it.
/// </summary>
public class Spaceship : MonoBehaviour, ICamTarget
{
    PlayerManager playerManager;

    void Awake()
    {
        playerManager = FindObjectOfType<PlayerManager>();
    }

    public GameObject CamTarget()
    {
        return gameObject;
    }

    /// <summary>
    /// The car is placed at the ship, then the ship leaves.
    /// </summary>
    public void DropCar()
    {
        playerManager.SpawnCar(transform);
        gameObject.SetActive(false);
    }
}
