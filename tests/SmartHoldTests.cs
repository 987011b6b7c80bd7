/*
 * Checks SmartHold phases and device-switch notices on the stub engine. The static constructor
 * runs both Init methods once, as Unity would at load, so the registry and onActionChange are set
 * before any test. The Process helper writes time and magnitude into a context and returns its
 * phase; timeouts and phase resets are left to each test.
 */
using System;
using System.Reflection;
using Undying;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Interactions;
using Xunit;

public class SmartHoldTests
{
    static SmartHoldTests()
    {
        foreach (var type in new[] { typeof(SmartHoldInteraction), typeof(InputDeviceSwitch) })
            type.GetMethod("Init", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
    }

    private static InputInteractionContext Context(string device)
    {
        var control = new InputControl { device = new InputDevice { name = device } };
        return new InputInteractionContext { action = new InputAction { activeControl = control } };
    }

    private static InputActionPhase Process(IInputInteraction interaction, ref InputInteractionContext context, double time, float value)
    {
        context.time = time;
        context.action.activeControl.magnitude = value;
        interaction.Process(ref context);
        return context.phase;
    }

    [Fact]
    public void PressHeldForDurationPerformsAndReleaseCancels()
    {
        var interaction = (IInputInteraction)Activator.CreateInstance(InputSystem.TryGetInteraction("SmartHold"));
        var context = Context("keyboard");
        Assert.Equal(InputActionPhase.Waiting, Process(interaction, ref context, 10, 1));
        // Processing exactly at the timeout the interaction set is how the host reports that the
        // waiting time has passed.
        Assert.Equal(InputActionPhase.Performed, Process(interaction, ref context, context.timeout, 1));
        Assert.Equal(InputActionPhase.Canceled, Process(interaction, ref context, 10.8, 0));
    }

    [Fact]
    public void WeakPressIsIgnoredEarlyReleaseCancelsAndResetRestartsTimer()
    {
        var interaction = new SmartHoldInteraction();
        var context = Context("keyboard");
        Assert.Equal(InputActionPhase.Waiting, Process(interaction, ref context, 9, 0.69f));
        // A magnitude of 0.69 starts nothing, so no timeout is pending.
        Assert.Equal(0, context.timeout);
        Process(interaction, ref context, 9.5, 1);
        Assert.Equal(InputActionPhase.Canceled, Process(interaction, ref context, 9.8, 0));

        // This is done by hand because the stub leaves Canceled in place.
        context.phase = InputActionPhase.Waiting;
        Process(interaction, ref context, 10, 1);
        interaction.Reset();
        // Reset clears the state from the press at 10, so the call at 10.5 reports Waiting.
        Assert.Equal(InputActionPhase.Waiting, Process(interaction, ref context, 10.5, 1));
    }

    [Fact]
    public void PerformingFromAnotherDeviceTellsListeners()
    {
        var listener = new Listener();
        var keyboard = Context("keyboard");
        keyboard.Performed();
        // Same context means the same device object, so the second call is not a switch.
        keyboard.Performed();
        Context("gamepad").Performed();
        // The keyboard device here is a new object, so it counts as a switch even if an earlier
        // test performed with another keyboard.
        Assert.Equal("keyboard gamepad ", listener.devices);
    }

    private class Listener : MonoBehaviour, IInputDeviceChangeListener
    {
        public string devices = "";

        public void OnSwitchInputDevice(InputDeviceModel deviceModel)
        {
            devices += deviceModel.device.name + " ";
        }
    }
}
