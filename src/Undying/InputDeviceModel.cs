using UnityEngine.InputSystem;

namespace Undying
{
    /// <summary>
    /// Model of the input device that the player switched to.
    /// </summary>
    public class InputDeviceModel
    {
        public InputDevice device;
    }
}
