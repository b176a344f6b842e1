// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): the On_Swipe event and the Gesture it carries.
// There is no touch screen; the host raises a swipe from typed input with EasyTouch.RaiseSwipe.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        // The finger's screen position.
        public Vector2 position;
    }

    public class EasyTouch
    {
        public delegate void SwipeHandler(Gesture gesture);

        public static event SwipeHandler On_Swipe;

        public static void RaiseSwipe(Gesture gesture)
        {
            On_Swipe?.Invoke(gesture);
        }
    }
}
