// Plain stand-in of Unity's engine and Input System: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimeInitializeLoadType { AfterAssembliesLoaded }

    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        /// <summary>
        /// The load type is ignored and nothing here calls marked methods; Unity invokes them
        /// itself at that stage.
        /// </summary>
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { }
    }

    public class Object
    {
        private static readonly List<Object> s_Alive = new List<Object>();

        public Object()
        {
            // Every instance stays findable forever, unlike Unity, where FindObjectsOfType returns
            // only loaded scene objects.
            s_Alive.Add(this);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return s_Alive.OfType<T>().ToArray();
        }
    }

    public class MonoBehaviour : Object { }
}

namespace UnityEngine.Scripting
{
    public class PreserveAttribute : Attribute { }
}

namespace UnityEngine.InputSystem
{
    public interface IInputInteraction
    {
        void Process(ref InputInteractionContext context);
        void Reset();
    }

    public enum InputActionPhase { Waiting, Started, Performed, Canceled }

    public enum InputActionChange { ActionPerformed }

    public static class InputSystem
    {
        private static readonly Dictionary<string, Type> s_Interactions = new Dictionary<string, Type>();

        public static event Action<object, InputActionChange> onActionChange;

        public static void RegisterInteraction<T>(string name)
        {
            s_Interactions[name] = typeof(T);
        }

        public static Type TryGetInteraction(string name)
        {
            s_Interactions.TryGetValue(name, out var type);
            return type;
        }

        internal static void ActionPerformed(InputAction action)
        {
            onActionChange?.Invoke(action, InputActionChange.ActionPerformed);
        }
    }

    public class InputDevice
    {
        public string name;
    }

    public class InputControl
    {
        public float magnitude;
        public InputDevice device;
    }

    public class InputAction
    {
        public InputControl activeControl;
    }

    public struct InputInteractionContext
    {
        public InputActionPhase phase;
        public double time;
        public InputAction action;
        // When the host must process again without new input; 0 for none.
        public double timeout;

        public bool ControlIsActuated(float threshold)
        {
            return action.activeControl.magnitude >= threshold;
        }

        public void SetTimeout(float seconds)
        {
            timeout = time + seconds;
        }

        public void Performed()
        {
            phase = InputActionPhase.Performed;
            InputSystem.ActionPerformed(action);
        }

        public void Canceled()
        {
            // The phase stays Canceled here, unlike Unity, which returns the action to Waiting
            // after a cancel.
            phase = InputActionPhase.Canceled;
        }
    }
}

namespace UnityEngine.InputSystem.Layouts { }
namespace UnityEngine.InputSystem.Utilities { }
namespace UnityEngine.InputSystem.Controls { }
namespace UnityEngine.InputSystem.LowLevel { }
