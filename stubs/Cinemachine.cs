// Stand-in for Cinemachine: a virtual camera with the priority that decides which one is shown.
namespace Unity.Cinemachine
{
    public sealed class CinemachineCamera : UnityEngine.Behaviour
    {
        public int Priority;
    }
}
