// Engine stand-in: UnityEngine.Input, Touch and TouchPhase (touches fed by the host for one frame).
namespace UnityEngine
{
    /// <summary>
    /// Lacks Unity's Stationary phase, so Ended and Canceled sit one lower than Unity's values.
    /// </summary>
    public enum TouchPhase
    {
        Began,
        Moved,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static int touchCount { get { return Host.CurrentTouches.Length; } }

        public static Touch GetTouch(int index)
        {
            return Host.CurrentTouches[index];
        }
    }
}
