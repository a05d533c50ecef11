/*
 * Builds one action map, Move, with five actions, each bound to a single gamepad control. Move
 * hands out a fresh struct wrapper on each access, but every wrapper reads the same actions of
 * this instance. A caller enables the map through the wrapper. AddCallbacks subscribes an
 * IMoveActions implementation to the started, performed and canceled events of all five actions,
 * so each handler sees a control being pressed, changing and released.
 */
using UnityEngine.InputSystem;

/// <summary>
/// The class the Input System generates from the project's input asset: the Move map, each action
/// bound to one gamepad control.
/// </summary>
public class InputActions
{
    private readonly InputActionMap m_Move;
    private readonly InputAction m_Move_Power;
    private readonly InputAction m_Move_Turn;
    private readonly InputAction m_Move_Overdrive;
    private readonly InputAction m_Move_Tilt;
    private readonly InputAction m_Move_Roll;

    public InputActions()
    {
        m_Move = new InputActionMap("Move");
        m_Move_Power = m_Move.AddAction("Power", "<Gamepad>/rightTrigger");
        // Turn and Tilt are the x and y axes of the left stick. Roll uses the right stick's x
        // axis.
        m_Move_Turn = m_Move.AddAction("Turn", "<Gamepad>/leftStick/x");
        m_Move_Overdrive = m_Move.AddAction("Overdrive", "<Gamepad>/buttonSouth");
        m_Move_Tilt = m_Move.AddAction("Tilt", "<Gamepad>/leftStick/y");
        m_Move_Roll = m_Move.AddAction("Roll", "<Gamepad>/rightStick/x");
    }

    /// <summary>
    /// Creating the struct is cheap, and Enable or Disable through any copy acts on the one shared
    /// map.
    /// </summary>
    public MoveActions Move => new MoveActions(this);

    public struct MoveActions
    {
        private InputActions m_Wrapper;
        public MoveActions(InputActions wrapper) { m_Wrapper = wrapper; }
        public InputAction Power => m_Wrapper.m_Move_Power;
        public InputAction Turn => m_Wrapper.m_Move_Turn;
        public InputAction Overdrive => m_Wrapper.m_Move_Overdrive;
        public InputAction Tilt => m_Wrapper.m_Move_Tilt;
        public InputAction Roll => m_Wrapper.m_Move_Roll;
        public InputActionMap Get() { return m_Wrapper.m_Move; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        public void AddCallbacks(IMoveActions instance)
        {
            // A null instance adds nothing.
            if (instance == null) return;
            Power.started += instance.OnPower;
            Power.performed += instance.OnPower;
            Power.canceled += instance.OnPower;
            Turn.started += instance.OnTurn;
            Turn.performed += instance.OnTurn;
            Turn.canceled += instance.OnTurn;
            Overdrive.started += instance.OnOverdrive;
            Overdrive.performed += instance.OnOverdrive;
            Overdrive.canceled += instance.OnOverdrive;
            Tilt.started += instance.OnTilt;
            Tilt.performed += instance.OnTilt;
            Tilt.canceled += instance.OnTilt;
            Roll.started += instance.OnRoll;
            Roll.performed += instance.OnRoll;
            Roll.canceled += instance.OnRoll;
        }
        public void RemoveCallbacks(IMoveActions instance)
        {
            Power.started -= instance.OnPower;
            Power.performed -= instance.OnPower;
            Power.canceled -= instance.OnPower;
            Turn.started -= instance.OnTurn;
            Turn.performed -= instance.OnTurn;
            Turn.canceled -= instance.OnTurn;
            Overdrive.started -= instance.OnOverdrive;
            Overdrive.performed -= instance.OnOverdrive;
            Overdrive.canceled -= instance.OnOverdrive;
            Tilt.started -= instance.OnTilt;
            Tilt.performed -= instance.OnTilt;
            Tilt.canceled -= instance.OnTilt;
            Roll.started -= instance.OnRoll;
            Roll.performed -= instance.OnRoll;
            Roll.canceled -= instance.OnRoll;
        }
        public void SetCallbacks(IMoveActions instance)
        {
            // Removing first means calling SetCallbacks again with the same instance does not
            // subscribe its handlers twice. Removing a handler that was never added changes
            // nothing.
            RemoveCallbacks(instance);
            AddCallbacks(instance);
        }
    }

    public interface IMoveActions
    {
        /// <summary>
        /// Each method is called for all three phases of its action; context tells them apart.
        /// </summary>
        void OnPower(InputAction.CallbackContext context);
        void OnTurn(InputAction.CallbackContext context);
        void OnOverdrive(InputAction.CallbackContext context);
        void OnTilt(InputAction.CallbackContext context);
        void OnRoll(InputAction.CallbackContext context);
    }
}
