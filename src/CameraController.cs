using Cinemachine;
using UnityEngine;

// Class for all Traps present in Cameras
// most basic Camera Controller inherited by all Camera Classes
public class CameraController : MonoBehaviour
{
    private CinemachineVirtualCamera myCamera;

    /// <summary>
    /// Subclasses set this false while a trap is running to block switching cameras.
    /// </summary>
    public bool switchable = true;

    public int trapIndex = 1;

    protected virtual void Start()
    {
        myCamera = GetComponentInChildren<CinemachineVirtualCamera>();
    }
    public void EnableCamera()
    {
        myCamera.Priority = 100;
    }

    public void DisableCamera()
    {
        // Looked up again here so disabling works even if called before this object's Start.
        myCamera = GetComponentInChildren<CinemachineVirtualCamera>();
        myCamera.Priority = 0;
    }

    public virtual void ActivateTrap()
    {

    }

    public virtual void SwitchPreviousTrap()
    {

    }

    public virtual void SwitchNextTrap()
    {

    }
}
