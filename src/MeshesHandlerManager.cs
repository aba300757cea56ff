/*
 * Keeps one MeshesHandeler for the planet and one for the car, each a child spawned from a prefab.
 * Each Handle call clears and destroys the previous instance before creating a fresh one and
 * giving it the objects, so a new call replaces rather than adds.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeshesHandlerManager : MonoBehaviour
{
    [SerializeField] MeshesHandeler PlanetMH;
    [SerializeField] MeshesHandeler CarMH;
    [SerializeField] GameObject MeshsHandlerPrefab;

    public void HandlePlanet(List<GameObject> list)
    {
        if(PlanetMH != null)
        {
            PlanetMH.Clear();
            Destroy(PlanetMH.gameObject);
        }

        GameObject go = Instantiate(MeshsHandlerPrefab,transform);
        go.name = "PlanetHandler";

        PlanetMH = go.GetComponent<MeshesHandeler>();
        PlanetMH.HandlePrefabs(list);
    }

    public void HandleCar(GameObject car)
    {
        if (CarMH != null)
        {
            CarMH.Clear();
            Destroy(CarMH.gameObject);
        }

        GameObject go = Instantiate(MeshsHandlerPrefab, transform);
        go.name = "CarHandler";

        CarMH = go.GetComponent<MeshesHandeler>();
        // The single car is wrapped in a one-item list because HandlePrefabs takes a list.
        CarMH.HandlePrefabs(CarList(car));
    }

    List<GameObject> CarList(GameObject car)
    {
        return new List<GameObject>() { car };
    }



}
