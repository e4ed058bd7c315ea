/*
 * On Awake, it finds a spawn point by tag if none is assigned. Unless a boat is already set, it
 * spawns the boat prefab indexed by GameManager's selected car, then points the main camera's
 * follow script at the boat.
 */
using UnityEngine;

public class BoatManager : SingletonBehaviour<BoatManager>
{

    public GameObject[] boats;
    public BoatControl currentBoat;
    public Transform spawnArea;
    private Vector3 temporaryVector;

    // Use this for initialization
    void Awake()
    {
        if (spawnArea == null)
        {
            spawnArea = GameObject.FindGameObjectWithTag("SpawnArea").transform;
        }

        if (!currentBoat)
        {
            temporaryVector = spawnArea.position;
            // Offsets the spawn height by the prefab's own stored y. For example, a spawn at y 2
            // and a prefab at y 0.5 place the boat at 2.5.
            temporaryVector.y += boats[GameManager.instance.selectedCar].transform.position.y;
            GameObject tempGameObject = Instantiate(boats[GameManager.instance.selectedCar], temporaryVector, spawnArea.rotation) as GameObject;
            currentBoat = tempGameObject.GetComponent<BoatControl>();
        }

        Camera.main.GetComponent<CamSmoothFollow>().target = currentBoat.transform;
    }
}
