/*
 * Drives six traps for a second camera view, chosen by trapIndex 1 to 6: breaking floor, pushing
 * wall, reclining plank, moving platform, and left and right flipping platforms. ActivateTrap
 * starts a trap's coroutine when its used flag is clear; every case except the floor also sets
 * switchable false. Each coroutine lerps its trap along a world direction; all but the floor then
 * wait, move the trap back by a local Translate or a second lerp, and clear their flag.
 * CheckTrapsOffline runs every Update and sets switchable true again once none of the five flags
 * it checks is set.
 */
using Cinemachine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cam02Traps : CameraController
{
    [SerializeField]
    private GameObject breaking_Floor_Trap;
    [SerializeField]
    private GameObject pushing_Wall_Trap;
    [SerializeField]
    private GameObject reclining_Plank_Trap;
    [SerializeField]
    private GameObject moving_Platform_Trap;
    [SerializeField]
    private GameObject flipping_Platform_left_Trap;
    [SerializeField]
    private GameObject flipping_Platform_right_Trap;

    private bool breaking_Floor_is_used = false;
    private bool pushing_Wall_is_used = false;
    private bool reclining_Plank_is_used = false;
    private bool moving_Platform_is_used = false;
    private bool flipping_Platform_left_is_used = false;
    private bool flipping_Platform_right_is_used = false;

    float extend_duration = 0.1f;

    /// <summary>
    /// Also used as the plank's slide time: 6 s for both, versus 0.1 s for the drop traps.
    /// </summary>
    float wall_extend_duration = 6f;

    /// <summary>
    /// Each leg of the moving platform takes 2 s of scaled time.
    /// </summary>
    float moving_platform_extend_duration = 2f;

    float floor_extension = 50;
    float wall_extension = 15;
    float plank_extension = 50;
    float moving_Platform_extension = 25;
    float flipping_platform_extension = 30;


    Vector3 startPos_Floor;
    Vector3 startPos_Wall;
    Vector3 startPos_Plank;
    Vector3 startPos_moving_Platform;
    /// <summary>
    /// Set where the outward leg stops, so the return leg starts from the actual position reached,
    /// not the full-extension target.
    /// </summary>
    Vector3 returnpos_moving_Platform;
    Vector3 startPos_flipping_Platform_L;
    Vector3 startPos_flipping_Platform_R;


    protected override void Start()
    {
        base.Start();
        startPos_Floor = breaking_Floor_Trap.transform.position;
        startPos_Wall = pushing_Wall_Trap.transform.position;
        startPos_Plank = reclining_Plank_Trap.transform.position;
        startPos_moving_Platform = moving_Platform_Trap.transform.position;
        startPos_flipping_Platform_R = flipping_Platform_right_Trap.transform.position;
        startPos_flipping_Platform_L = flipping_Platform_left_Trap.transform.position;
    }
    void Update()
    {
        CheckTrapsOffline();
    }
    public override void SwitchNextTrap()
    {
        // Clamp keeps the index in 1..6; Clamp(7, 1, 6) gives 6.
        trapIndex = Mathf.Clamp(trapIndex + 1, 1, 6);
    }
    public override void SwitchPreviousTrap()
    {
        trapIndex = Mathf.Clamp(trapIndex - 1, 1, 6);
    }

    public override void ActivateTrap()
    {
        switch (trapIndex)
        {
            case 1:

                // The floor coroutine never clears this flag, so after one activation case 1 does
                // nothing.
                if (!breaking_Floor_is_used)
                {
                    // Unlike the other cases, switchable is left as it is, and CheckTrapsOffline
                    // does not look at this flag.
                    breaking_Floor_is_used = true;
                    StartCoroutine(Break_Floor_activation());
                }
                break;
            case 2:

                if (!pushing_Wall_is_used)
                {
                    switchable = false;
                    pushing_Wall_is_used = true;
                    StartCoroutine(Push_Wall_activation());
                }
                break;
            case 3:

                if (!reclining_Plank_is_used)
                {
                    switchable = false;
                    reclining_Plank_is_used = true;
                    StartCoroutine(Recline_Trap_activation());
                }
                break;
            case 4:

                if (!moving_Platform_is_used)
                {
                    switchable = false;
                    moving_Platform_is_used = true;
                    StartCoroutine(Moving_Trap_activation());
                }
                break;
            case 5:

                // Both flipping flags are checked, so only one of the two platforms can be down at
                // a time; the other case waits until it rises.
                if (!flipping_Platform_left_is_used && !flipping_Platform_right_is_used)
                {
                    switchable = false;
                    flipping_Platform_left_is_used = true;
                    StartCoroutine(Flipping_Trap_L_activation());
                }
                break;
            case 6:

                if (!flipping_Platform_right_is_used && !flipping_Platform_left_is_used)
                {
                    switchable = false;
                    flipping_Platform_right_is_used = true;
                    StartCoroutine(Flipping_Trap_R_activation());
                }
                break;
            default:

                break;
        }
    }

    IEnumerator Break_Floor_activation()
    {
        for (float t = 0; t < extend_duration; t += Time.deltaTime)
        {
            breaking_Floor_Trap.transform.position = Vector3.Lerp(startPos_Floor, startPos_Floor + Vector3.down * floor_extension, t / extend_duration);
            yield return null;
        }
        // No return step follows, so the floor stays 50 units below its start.
        breaking_Floor_Trap.transform.position = startPos_Floor + Vector3.down * floor_extension;
    }

    IEnumerator Push_Wall_activation()
    {
        // The wall slides 15 units along world left over 6 s, which is 2.5 units per second.
        for (float t = 0; t < wall_extend_duration; t += Time.deltaTime)
        {
            pushing_Wall_Trap.transform.position = Vector3.Lerp(startPos_Wall, startPos_Wall + Vector3.left * wall_extension, t / wall_extend_duration);
            yield return null;
        }
        pushing_Wall_Trap.transform.position = startPos_Wall + Vector3.left * wall_extension;
        yield return new WaitForSecondsRealtime(1f);
        // Moves back wall_extension units along the wall's local -z axis, then frees the trap with
        // no further cooldown.
        pushing_Wall_Trap.transform.Translate(0, 0, -wall_extension);
        pushing_Wall_is_used = false;
    }

    IEnumerator Recline_Trap_activation()
    {
        for (float t = 0; t < wall_extend_duration; t += Time.deltaTime)
        {
            // The plank moves 50 units along world right over 6 s, about 8.3 units per second.
            reclining_Plank_Trap.transform.position = Vector3.Lerp(startPos_Plank, startPos_Plank + Vector3.right * plank_extension, t / wall_extend_duration);
            yield return null;
        }
        reclining_Plank_Trap.transform.position = startPos_Plank + Vector3.right * plank_extension;
        yield return new WaitForSecondsRealtime(2f);
        // Plank returns plank_extension units in local x; 5 s total before it can be used again.
        reclining_Plank_Trap.transform.Translate(-plank_extension, 0, 0);
        yield return new WaitForSecondsRealtime(3f);
        reclining_Plank_is_used = false;
    }

    IEnumerator Moving_Trap_activation()
    {
        float t = 0;
        // t grows after the yield, so the last frame drawn has t just under 2 and the platform
        // stops slightly short of 25 units right.
        while (t < moving_platform_extend_duration)
        {
            moving_Platform_Trap.transform.position = Vector3.Lerp(startPos_moving_Platform, startPos_moving_Platform + Vector3.right * moving_Platform_extension, t / moving_platform_extend_duration);
            yield return null;
            t += Time.deltaTime;
        }

        returnpos_moving_Platform = moving_Platform_Trap.transform.position;
        yield return new WaitForSecondsRealtime(2f);

        t = 0;
        while (t < moving_platform_extend_duration)
        {
            // The return leg lerps 25 units left from the recorded stop point and also stops just
            // short of its target, for the same reason.
            moving_Platform_Trap.transform.position = Vector3.Lerp(returnpos_moving_Platform, returnpos_moving_Platform + Vector3.left * moving_Platform_extension, t / moving_platform_extend_duration);
            yield return null;
            t += Time.deltaTime;
        }
        // Cooldown: with 2 s out, 2 s hold and 2 s back, the platform can run again about 13 s
        // after activation.
        yield return new WaitForSecondsRealtime(7f);
        moving_Platform_is_used = false;
    }


    IEnumerator Flipping_Trap_L_activation()
    {
        for (float t = 0; t < extend_duration; t += Time.deltaTime)
        {
            flipping_Platform_left_Trap.transform.position = Vector3.Lerp(startPos_flipping_Platform_L, startPos_flipping_Platform_L + Vector3.down * flipping_platform_extension, t / extend_duration);
            yield return null;
        }
        // The left platform drops 30 units in about 0.1 s and stays down 5 s before rising.
        flipping_Platform_left_Trap.transform.position = startPos_flipping_Platform_L + Vector3.down * flipping_platform_extension;

        yield return new WaitForSecondsRealtime(5f);
        flipping_Platform_left_Trap.transform.Translate(0, flipping_platform_extension, 0);
        flipping_Platform_left_is_used = false;
    }
    IEnumerator Flipping_Trap_R_activation()
    {
        for (float t = 0; t < extend_duration; t += Time.deltaTime)
        {
            flipping_Platform_right_Trap.transform.position = Vector3.Lerp(startPos_flipping_Platform_R, startPos_flipping_Platform_R + Vector3.down * flipping_platform_extension, t / extend_duration);
            yield return null;
        }
        flipping_Platform_right_Trap.transform.position = startPos_flipping_Platform_R + Vector3.down * flipping_platform_extension;

        yield return new WaitForSecondsRealtime(5f);
        // Rises along local y and clears the flag, which lets case 5 or 6 start again.
        flipping_Platform_right_Trap.transform.Translate(0, flipping_platform_extension, 0);
        flipping_Platform_right_is_used = false;
    }

    private void CheckTrapsOffline()
    {
        // The floor flag is left out; the other five must all be clear.
        if (!pushing_Wall_is_used && !reclining_Plank_is_used && !moving_Platform_is_used && !flipping_Platform_left_is_used && !flipping_Platform_right_is_used)
        {
            switchable = true;
        }
    }
}
