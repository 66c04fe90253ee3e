/*
 * Places one artefact at a location picked at random from five points assigned in the inspector.
 */
using UnityEngine;

public class artefactSpawner : MonoBehaviour
{
    [SerializeField]
    GameObject artefact;
    [SerializeField]
    Transform location_00;
    [SerializeField]
    Transform location_01;
    [SerializeField]
    Transform location_02;
    [SerializeField]
    Transform location_03;
    [SerializeField]
    Transform location_04;

    Transform[] location_array = new Transform[5];

    /// <summary>
    /// isAlive is set only in Spawner and never cleared in this class, so only the first Update
    /// spawns an artefact.
    /// </summary>
    bool isAlive = false;

    void Start()
    {
        location_array[0] = location_00;
        location_array[1] = location_01;
        location_array[2] = location_02;
        location_array[3] = location_03;
        location_array[4] = location_04;
    }

    void Update()
    {
        Spawner();
    }

    void Spawner()
    {
        if (!isAlive)
        {
            // Range with int arguments excludes the maximum, so x is 0 to 4.
            int x = UnityEngine.Random.Range(0, location_array.Length);
            Instantiate(artefact, location_array[x].position, Quaternion.identity);
            isAlive = true;
        }
    }
}
