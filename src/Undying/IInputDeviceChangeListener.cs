namespace Undying
{
    /// <summary>
    /// Interface for identifying receiver class to input devices switch,also can identifying
    /// which gameobjects need to listening to the device response
    /// </summary>
    public interface IInputDeviceChangeListener
    {
        /// <summary>
        /// Called when the player switches input device, with the model of the new device.
        /// </summary>
        void OnSwitchInputDevice(InputDeviceModel deviceModel);
    }
}
