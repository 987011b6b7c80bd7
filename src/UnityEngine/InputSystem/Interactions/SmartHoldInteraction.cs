using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Scripting;
using UnityEngine.InputSystem.Layouts;
using UnityEngine.InputSystem.Utilities;
using System.ComponentModel;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.LowLevel;


// The smart hold is very similar to what is found in the normal Hold interaction.
//  - The Start stage activates when holding down the button that drives the hold action
//    past a fixed press point.
//  - If the button stays down for 'duration', the interaction is performed.
//  - Releasing the button cancels the interaction and resets the timer.
namespace UnityEngine.InputSystem.Interactions
{
    /// <summary>
    /// Preserve keeps the type from being stripped, since it is only created by the input system
    /// through its registered name.
    /// </summary>
    [Preserve]
    [DisplayName("SmartHoldInteraction")]
    public class SmartHoldInteraction : IInputInteraction
    {
        /// <summary>
        /// Hold time in seconds; the press must stay past the press point this long before
        /// Performed fires.
        /// </summary>
        public float duration = 0.5f;
        
        // Time at which the button first passed the press point; reset when the button is released.
        private double m_TimePressed;
        
        // hard coding this instead of using *baked press point that's being entered in the editor* since that also 
        // affects the invoke / reset default down value. The result of this is that you have to move a key past 
        // a point that dosn't make sense if you are to 'press' an axis action with a key. 
        float HardCodePresspoint = 0.7f;

        
        // the hold button that normally would be actuated and would start timer for this interaction, can
        // also be set while other buttons are pressed within the bindings.
        bool buttonWasActuated = false;


        public void Process(ref InputInteractionContext context)
        {
            switch (context.phase)
            {
                case InputActionPhase.Waiting:
                    // In Waiting, a press past the point starts the timeout and records the start
                    // time.
                    doProcessing(ref context);

                    break;
                case InputActionPhase.Performed:
                    // After Performed, a release below the press point cancels and clears the
                    // state so the next press starts a fresh timer.
                    if (!context.ControlIsActuated(HardCodePresspoint))
                    {
                        m_TimePressed = 0;
                        buttonWasActuated = false;
                        context.Canceled();
                    }
                        
                    break; 
                case InputActionPhase.Started:
                    doProcessing(ref context);
                    break; 
            }
        }

        private void doProcessing(ref InputInteractionContext context)
        {
                // A press below the point, with no hold already running, is ignored and the phase
                // stays unchanged.
                if (!buttonWasActuated && !context.ControlIsActuated(HardCodePresspoint))
                    return;

                if (!buttonWasActuated)
                {
                    // The timeout makes the interaction run again once duration has passed, even
                    // without further input, so the time check below can succeed.
                    context.SetTimeout (duration);
                    buttonWasActuated = true;

                    m_TimePressed = context.time;
                }

                // we either time out and succeed, or the release of the button cancels
                if ((context.time - m_TimePressed) >= duration)
                {
                    // With duration 0.5, pressing at time 10.0 performs at 10.5 or later.
                    context.Performed();
                }

                // This is checked after the time test, so a release is caught even on the call
                // that would have performed.
                if (!context.ControlIsActuated(HardCodePresspoint))
                {
                    buttonWasActuated = false;
                    m_TimePressed = 0;
                    context.Canceled();
                }
        }
        
        public void Reset()
        {
            m_TimePressed = 0;
            buttonWasActuated = false;
        }

        static SmartHoldInteraction()
        {
            // Register convenience accessor for assigning in editor.
            InputSystem.RegisterInteraction<SmartHoldInteraction>("SmartHold");
        }

        /// <summary>
        /// Registers again on load, since the static constructor may not rerun when domain reload
        /// is disabled.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterAssembliesLoaded)]
        static void Init()
        {
            // Force class to load/initialize if user has disabled domain reload
            InputSystem.RegisterInteraction<SmartHoldInteraction>("SmartHold");
        }
    }
}
