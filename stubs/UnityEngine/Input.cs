// Stand-in for Unity's Input: the mouse (left button only) as the host sets it before each frame.
namespace UnityEngine
{
    public static class Input
    {
        private static Vector3 position;
        private static bool pressed;
        private static bool pressedLastFrame;

        // Screen pixels, y up.
        public static Vector3 mousePosition
        {
            get { return position; }
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && pressed;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !pressed && pressedLastFrame;
        }

        // The host calls it before a frame.
        public static void SetMouse(Vector3 position, bool pressed)
        {
            Input.position = position;
            Input.pressed = pressed;
        }

        // Player.Frame calls it last, so Down and Up hold for exactly one frame after a change.
        public static void EndFrame()
        {
            pressedLastFrame = pressed;
        }
    }
}
