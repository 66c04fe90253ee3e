using UnityEngine;

/// <summary>
/// Drives the trap cameras: the arrows switch the live camera while its traps allow it, A / D pick
/// its trap and Space fires it.
/// </summary>
public class CameraSwitcher : MonoBehaviour
{
    [SerializeField]
    private CameraController[] cameras;

    private int liveCamera = 0;

    void Start()
    {
        // The live camera keeps the priority its scene gives it.
        for (int i = 0; i < cameras.Length; i++)
        {
            if (i != liveCamera)
            {
                cameras[i].DisableCamera();
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            SwitchCamera(liveCamera + 1);
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            SwitchCamera(liveCamera - 1);
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            cameras[liveCamera].SwitchNextTrap();
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            cameras[liveCamera].SwitchPreviousTrap();
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            cameras[liveCamera].ActivateTrap();
        }
    }

    /// <summary>
    /// Stays put past either end, and while the live camera's traps block switching.
    /// </summary>
    private void SwitchCamera(int index)
    {
        index = Mathf.Clamp(index, 0, cameras.Length - 1);
        if (index != liveCamera && cameras[liveCamera].switchable)
        {
            cameras[liveCamera].DisableCamera();
            liveCamera = index;
            cameras[liveCamera].EnableCamera();
        }
    }
}
