/*
 * Gives a third camera view two traps: trapIndex 1 fires a bullet prefab from shootingCamera, and
 * 2 runs fire and smoke particle systems for six seconds. Start resets the index and stops both
 * particle systems, and switching keeps the index in 1..2. fire_is_hot, set by StartFire and
 * cleared by WaitForFire, blocks a second ignition while one burns.
 */
using Cinemachine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Class for Traps present in Camera 3
// Castle Defenses
public class cam03Traps : CameraController
{
    [SerializeField]
    private ParticleSystem fireObj;
    [SerializeField]
    private ParticleSystem smokeObj;
    [SerializeField]
    private GameObject bullet_pre;
    [SerializeField] private CinemachineVirtualCamera shootingCamera;

    private float launch_Velocity = 400f;
    private float spawnDistance = 1f;

    private bool fire_is_hot = false;

    protected override void Start()
    {
        // Set before base.Start so any inspector value is replaced with the first trap.
        trapIndex = 1;
        base.Start();
        fireObj.Stop();
        smokeObj.Stop();
    }

    public override void SwitchNextTrap()
    {
        trapIndex++;
        if (trapIndex > 2)
        {
            trapIndex = 2;
        }
    }

    public override void SwitchPreviousTrap()
    {
        trapIndex--;
        if (trapIndex < 1)
        {
            trapIndex = 1;
        }
    }

    public override void ActivateTrap()
    {
        if (trapIndex == 1)
        {
            if (shootingCamera != null)
            {
                // The shot spawns one unit in front of the camera along its forward axis.
                Vector3 spawnPosition = shootingCamera.transform.position + shootingCamera.transform.forward * spawnDistance;
                GameObject shot = Instantiate(bullet_pre, spawnPosition, Quaternion.identity);
                // Velocity comes from the camera's forward at 400 units per second, independent of
                // this rotation; the shot is removed after 20 s.
                shot.transform.Rotate(new Vector3(90, 0, 232));
                shot.GetComponent<Rigidbody>().velocity = shootingCamera.transform.forward * launch_Velocity;
                Destroy(shot, 20);
            }
            else
            {
                Debug.LogWarning("Shooting camera reference is not assigned!");
            }
        }
        else if (trapIndex == 2)
        {
            if (!fire_is_hot)
            {
                StartFire();
                StartCoroutine(WaitForFire());
            }
        }
    }

    private void StartFire()
    {
        fireObj.Play();
        smokeObj.Play();
        fire_is_hot = true;
    }

    private void EndFire()
    {
        fireObj.Stop();
        smokeObj.Stop();
    }

    IEnumerator WaitForFire()
    {
        // Realtime wait, so the six seconds run even while timeScale is 0.
        yield return new WaitForSecondsRealtime(6f);
        EndFire();
        fire_is_hot = false;
    }
}
