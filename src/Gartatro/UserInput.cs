/*
 * Receives Move actions from the Input System and copies each value into the shared InputData
 * asset. One InputActions instance is created on the first enable and reused. Callbacks are
 * attached on enable and detached on disable, so a disabled component stops writing input.
 */
using UnityEngine;

namespace Gartatro
{
    public class UserInput : MonoBehaviour, InputActions.IMoveActions
    {
        [SerializeField] private InputData inputData;

        private InputActions _inputActions;

        /// <summary>
        /// InputActions is built on the first enable and kept. Callbacks are set before the map is
        /// enabled, so no event arrives without a handler.
        /// </summary>
        private void OnEnable()
        {
            _inputActions ??= new InputActions();
            _inputActions.Move.SetCallbacks(this);
            _inputActions.Move.Enable();
        }

        private void OnDisable()
        {
            // Callbacks are removed so the kept InputActions instance no longer refers to this
            // component while it is disabled.
            _inputActions.Move.RemoveCallbacks(this);
            _inputActions.Move.Disable();
        }

        #region Interface

        public void OnPower(UnityEngine.InputSystem.InputAction.CallbackContext context) =>
            inputData.powerInput = context.ReadValue<float>();
        public void OnTurn(UnityEngine.InputSystem.InputAction.CallbackContext context) =>
            inputData.turnInput = context.ReadValue<float>();
        /// <summary>
        /// Overdrive is read as a float and counts as on for any value above zero.
        /// </summary>
        public void OnOverdrive(UnityEngine.InputSystem.InputAction.CallbackContext context) =>
            inputData.overdrive = context.ReadValue<float>() > 0f;
        public void OnTilt(UnityEngine.InputSystem.InputAction.CallbackContext context) =>
          inputData.tiltInput = context.ReadValue<float>();
        public void OnRoll(UnityEngine.InputSystem.InputAction.CallbackContext context) =>
          inputData.rollInput = context.ReadValue<float>();
        #endregion
    }
}
