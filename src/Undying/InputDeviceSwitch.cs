/*
 * Notifies listeners when a performed action comes from a different device than the last one. Init
 * subscribes to onActionChange; on a change, every MonoBehaviour that implements
 * IInputDeviceChangeListener gets one shared new InputDeviceModel.
 */
using UnityEngine;
using UnityEngine.InputSystem;

namespace Undying
{
    /// <summary>
    /// Tells every IInputDeviceChangeListener in the scene when an action is performed from
    /// another device.
    /// </summary>
    public static class InputDeviceSwitch
    {
        private static InputDevice s_LastDevice;

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterAssembliesLoaded)]
        static void Init()
        {
            // Removing first keeps a single subscription when Init runs twice.
            InputSystem.onActionChange -= OnActionChange;
            InputSystem.onActionChange += OnActionChange;
        }

        static void OnActionChange(object action, InputActionChange change)
        {
            if (change != InputActionChange.ActionPerformed)
                return;

            var device = ((InputAction)action).activeControl.device;
            // The test is by reference, so a new device object with an old name still counts as a
            // switch.
            if (device == s_LastDevice)
                return;

            s_LastDevice = device;
            var deviceModel = new InputDeviceModel { device = device };
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
                (behaviour as IInputDeviceChangeListener)?.OnSwitchInputDevice(deviceModel);
        }
    }
}
