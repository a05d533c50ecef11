/*
 * Keeps the latest values from the Move action map callbacks in read-only properties for IPodInput
 * consumers. Each value stays as it was until its action fires again. Awake builds the action set
 * before OnEnable attaches this object as callback receiver. OnDisable detaches and disables it,
 * so the values freeze at their last reading.
 */
using UnityEngine;
using UnityEngine.InputSystem;

namespace Pod
{
  
  public class PlayerPodInput : MonoBehaviour, IPodInput, InputActions.IMoveActions
  {

    public float PowerInput { get; private set; }
    public float TurnInput { get; private set; }

    public float RotationXInput { get; private set; }
    public float RotationZInput { get; private set; }

    public bool Overdrive { get; private set; }

    private InputActions _inputActions;
    
    private void Awake()
    {
      _inputActions = new InputActions();
    }

    private void OnEnable()
    {
      _inputActions.Move.SetCallbacks(this);
      _inputActions.Move.Enable();
    }
    
    private void OnDisable()
    {
      // Removes callbacks before disabling, so re-enabling does not register this receiver twice.
      _inputActions.Move.RemoveCallbacks(this);
      _inputActions.Move.Disable();
    }

    public void OnPower(InputAction.CallbackContext context)
    {
      PowerInput = context.ReadValue<float>();
      Debug.Log(PowerInput);
    }

    public void OnTurn(InputAction.CallbackContext context)
    {
      TurnInput = context.ReadValue<float>();
    }

    public void OnOverdrive(InputAction.CallbackContext context)
    {
      // True while the button reads as pressed, false once released.
      Overdrive = context.ReadValueAsButton();
    }

    public void OnTilt(InputAction.CallbackContext context)
    {
      RotationXInput = context.ReadValue<float>();
    }

    public void OnRoll(InputAction.CallbackContext context)
    {
      RotationZInput = context.ReadValue<float>();
    }
  }
}
