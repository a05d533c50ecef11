// Stand-in for Unity's Input System: actions bound to one control path each, action maps, and a
// stand-in gamepad that sets a control's value and so fires the enabled actions bound to it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        internal static readonly List<InputAction> enabledActions = new List<InputAction>();

        internal readonly string binding;
        private float value;

        public event Action<CallbackContext> started, performed, canceled;

        public InputAction(string name, string binding) => this.binding = binding;

        public void Enable()
        {
            if (!enabledActions.Contains(this))
                enabledActions.Add(this);
        }

        public void Disable() => enabledActions.Remove(this);

        internal void Change(float newValue)
        {
            var previous = value;
            value = newValue;
            var context = new CallbackContext(newValue);
            if (previous == 0 && newValue != 0)
                started?.Invoke(context);
            (newValue == 0 ? canceled : performed)?.Invoke(context);
        }

        public readonly struct CallbackContext
        {
            private readonly float value;

            internal CallbackContext(float value) => this.value = value;

            public T ReadValue<T>() where T : struct => (T) (object) value;

            /// <summary>Pressed from the default press point of 0.5 on.</summary>
            public bool ReadValueAsButton() => value >= 0.5f;
        }
    }

    public class InputActionMap
    {
        private readonly List<InputAction> actions = new List<InputAction>();

        public InputActionMap(string name)
        {
        }

        public InputAction AddAction(string name, string binding)
        {
            var action = new InputAction(name, binding);
            actions.Add(action);
            return action;
        }

        public void Enable() => actions.ForEach(action => action.Enable());

        public void Disable() => actions.ForEach(action => action.Disable());
    }

    /// <summary>Host-only: the player's gamepad, e.g. Set("&lt;Gamepad&gt;/rightTrigger", 1).</summary>
    public static class StandInGamepad
    {
        public static void Set(string control, float value)
        {
            foreach (var action in InputAction.enabledActions.Where(a => a.binding == control).ToList())
                action.Change(value);
        }
    }
}
