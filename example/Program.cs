/*
 * Drives a SmartHold interaction from command-line samples and prints the phase after each step.
 * It first plays the host by invoking every static non-public RuntimeInitializeOnLoadMethod method
 * in the Undying assembly. A pending timeout earlier than the next sample is processed first, so
 * the interaction sees time advance in order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Undying;
using UnityEngine;
using UnityEngine.InputSystem;

// The host's part, as Unity plays it.
foreach (var type in typeof(InputDeviceModel).Assembly.GetTypes())
    foreach (var method in type.GetMethods(BindingFlags.Static | BindingFlags.NonPublic))
        if (method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
            method.Invoke(null, null);

var interaction = (IInputInteraction)Activator.CreateInstance(InputSystem.TryGetInteraction("SmartHold"));
var context = new InputInteractionContext { action = new InputAction() };
var controls = new Dictionary<string, InputControl>();
new DeviceListener();

foreach (var argument in args)
{
    var sample = argument.Split('=', ':');
    // Two parts, as in name=0.5, set a field; a sample has three, so pad:10.5:1 gives time 10.5
    // and magnitude 1.
    if (sample.Length == 2)
    {
        interaction.GetType().GetField(sample[0]).SetValue(interaction, float.Parse(sample[1], CultureInfo.InvariantCulture));
        continue;
    }

    var time = double.Parse(sample[1], CultureInfo.InvariantCulture);
    if (context.timeout > 0 && time > context.timeout)
        Process(context.timeout);

    if (!controls.TryGetValue(sample[0], out var control))
        controls[sample[0]] = control = new InputControl { device = new InputDevice { name = sample[0] } };
    control.magnitude = float.Parse(sample[2], CultureInfo.InvariantCulture);
    context.action.activeControl = control;
    Process(time);
}

void Process(double time)
{
    // Only a call at the timeout clears it, so a sample arriving earlier leaves the timer pending.
    if (time == context.timeout)
        context.timeout = 0;
    context.time = time;
    interaction.Process(ref context);
    var control = context.action.activeControl;
    Console.WriteLine(FormattableString.Invariant($"{time:0.00} {control.device.name} {control.magnitude}: {context.phase}"));
    // Without this, Canceled would stay set and the next press would not start from Waiting.
    if (context.phase == InputActionPhase.Canceled)
        context.phase = InputActionPhase.Waiting;
}

class DeviceListener : MonoBehaviour, IInputDeviceChangeListener
{
    public void OnSwitchInputDevice(InputDeviceModel deviceModel)
    {
        Console.WriteLine("switched to " + deviceModel.device.name);
    }
}
