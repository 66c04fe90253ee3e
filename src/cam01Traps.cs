/*
 * Drives three traps for one camera view, each slid along a fixed world direction. trapIndex picks
 * 1 spike, 2 laser or 3 trapdoor; ActivateTrap starts that trap's coroutine only if its used flag
 * is clear, and sets switchable false. Each coroutine lerps the trap out over extend_duration,
 * holds it, applies a local Translate by the same distance and clears its flag. Update calls
 * CheckTrapsOffline every frame, which sets switchable true again once no flag is set. Start must
 * run before any activation, since the lerps use the positions it records.
 */
using Cinemachine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cam01Traps : CameraController
{

    [SerializeField]
    private GameObject spike_Trap;
    [SerializeField]
    private GameObject trapdoor_Trap;
    [SerializeField]
    private GameObject laser_Trap;


    private bool spike_is_used = false;
    private bool trapdoor_is_used = false;
    private bool laser_is_used = false;

    /// <summary>
    /// 0.1 s of scaled time: at 60 fps the loop steps about 0.017 s per frame, so the slide takes
    /// roughly six frames.
    /// </summary>
    float extend_duration = 0.1f;
    float spike_extension = 45;
    float laser_extension = 40;
    float trapdoor_extension = 30;

    Vector3 startPos_Spike;
    Vector3 startPos_Laser;
    Vector3 startPos_Trapdoor;


    protected override void Start()
    {
        base.Start();
        startPos_Spike = spike_Trap.transform.position;
        startPos_Laser = laser_Trap.transform.position;
        startPos_Trapdoor = trapdoor_Trap.transform.position;
    }
    void Update()
    {
        CheckTrapsOffline();
    }
    public override void SwitchNextTrap()
    {
        // Clamped to 1..3, so stepping past either end keeps the index there; at 3, Clamp(4, 1, 3)
        // still gives 3.
        trapIndex = Mathf.Clamp(trapIndex + 1, 1, 3);
    }
    public override void SwitchPreviousTrap()
    {
        trapIndex = Mathf.Clamp(trapIndex - 1, 1, 3);
    }
    public override void ActivateTrap()
    {
        switch (trapIndex)
        {
            case 1:

                if (!spike_is_used)
                {
                    // The flag is set before the coroutine starts, so a second call in the same
                    // frame finds the trap busy.
                    switchable = false;
                    spike_is_used = true;
                    StartCoroutine(Spike_activation());
                }
                break;
            case 2:

                if (!laser_is_used)
                {
                    switchable = false;
                    laser_is_used = true;
                    StartCoroutine(Laser_activation());
                }
                break;
            case 3:

                if (!trapdoor_is_used)
                {
                    switchable = false;
                    trapdoor_is_used = true;
                    StartCoroutine(Trapdoor_activation());
                }
                break;
            default:

                break;
        }
    }

    private void CheckTrapsOffline()
    {
        if (!spike_is_used && !laser_is_used && !trapdoor_is_used)
        {
            switchable = true;
        }
    }
    IEnumerator Spike_activation()
    {
        // The loop ends before t reaches extend_duration, so the trap is put at its full extension
        // after it.
        for (float t = 0; t < extend_duration; t += Time.deltaTime)
        {
            spike_Trap.transform.position = Vector3.Lerp(startPos_Spike, startPos_Spike + Vector3.back * spike_extension, t / extend_duration);
            yield return null;
        }
        spike_Trap.transform.position = startPos_Spike + Vector3.back * spike_extension;
        // Hold von 2 Sek. nach der Hochfahrt wit Down -> Spikes.

        yield return new WaitForSecondsRealtime(2f);
        // Translate is in local space and moves spike_extension down, while the extension moved
        // along world back; the trap returns to startPos only if these coincide for this object's
        // rotation.
        spike_Trap.transform.Translate(0, -spike_extension, 0);
        spike_is_used = false;
    }
    IEnumerator Laser_activation()
    {
        for (float t = 0; t < extend_duration; t += Time.deltaTime)
        {
            laser_Trap.transform.position = Vector3.Lerp(startPos_Laser, startPos_Laser + Vector3.down * laser_extension, t / extend_duration);
            yield return null;
        }
        laser_Trap.transform.position = startPos_Laser + Vector3.down * laser_extension;
        // Realtime waits ignore Time.timeScale, so holds keep counting while the menu pauses the
        // game, whereas the lerp loop stalls because Time.deltaTime is 0.
        yield return new WaitForSecondsRealtime(1f);
        laser_Trap.transform.Translate(0, laser_extension, 0);
        // Cooldown after the laser is back: about 0.1 + 1 + 4 = 5.1 s from activation before case
        // 2 can fire again.
        yield return new WaitForSecondsRealtime(4f);
        laser_is_used = false;
    }
    IEnumerator Trapdoor_activation()
    {
        for (float t = 0; t < extend_duration; t += Time.deltaTime)
        {
            trapdoor_Trap.transform.position = Vector3.Lerp(startPos_Trapdoor, startPos_Trapdoor + Vector3.down * trapdoor_extension, t / extend_duration);
            yield return null;
        }
        // The trapdoor drops 30 units, stays open 3 s, then returns; its flag clears right after,
        // with no cooldown.
        trapdoor_Trap.transform.position = startPos_Trapdoor + Vector3.down * trapdoor_extension;
        yield return new WaitForSecondsRealtime(3f);
        trapdoor_Trap.transform.Translate(0, trapdoor_extension, 0);
        trapdoor_is_used = false;
    }
    /// <summary>
    /// Starts the spike coroutine directly, without checking or setting spike_is_used or
    /// switchable.
    /// </summary>
    void SpikeTrap()
    {
        StartCoroutine(Spike_activation());
    }
    void LaserTrap()
    {
        StartCoroutine(Laser_activation());
    }

    void TrapdoorTrap()
    {
        StartCoroutine(Trapdoor_activation());
    }



}
