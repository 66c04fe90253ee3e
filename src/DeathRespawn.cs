/*
 * Sends this object back to respawnPoint, with rotation reset to identity, 0.2 seconds after it
 * enters a trigger tagged Death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeathRespawn : MonoBehaviour
{
    public Transform respawnPoint;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Death")
        {
            StartCoroutine(DieAndRespawn());
        }
    }

    IEnumerator DieAndRespawn()
    {
        // This wait uses scaled time, so while timeScale is 0 the respawn waits until play
        // resumes.
        yield return new WaitForSeconds(0.2f);

        if (respawnPoint != null)
        {
            gameObject.transform.position = respawnPoint.position;
            gameObject.transform.rotation = Quaternion.identity;
        }
        else
        {
            Debug.LogError("Respawn point not assigned!");
        }
    }
}
