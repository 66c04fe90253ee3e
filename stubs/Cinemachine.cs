// Stand-in for Cinemachine's virtual camera, so the scripts in src/ can run here: the live camera is
// the one with the highest Priority.
namespace Cinemachine
{
    public class CinemachineVirtualCamera : UnityEngine.MonoBehaviour
    {
        public int Priority = 10;
    }
}
