// Engine stand-in: UnityEngine.ForceMode.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5
    }
}
