/*
 * Each physics step, casts a line from this transform down its own -up axis, as long as
 * hoverHeight, against the Environment layer. On a hit, it pushes the parent rigidbody along up
 * with a force that grows as the ground gets closer.
 */
using Pod.Engines;
using UnityEngine;

namespace Pod
{
  public class Hover : MonoBehaviour
  {

    public float powerModifier = 1f;

    private Rigidbody rigidbody;
    private HoverScriptableObject hoverScriptableObject;

    private void Start() {
      // The rigidbody may sit on this object or a parent, so several hover points can push one
      // body.
      rigidbody = GetComponentInParent<Rigidbody>();
    }

    public void SetupRacer(RacerConfiguration racerConfiguration)
    {
      hoverScriptableObject = racerConfiguration.GetHoverForTag(tag);
    }

    private void FixedUpdate() {

      Transform trans = transform;

      Vector3 start = trans.position;
      Vector3 dest = start + (-trans.up * hoverScriptableObject.hoverHeight);

      Debug.DrawLine(start, dest, Color.red, Time.deltaTime);

      LayerMask layerMask = LayerMask.GetMask("Environment");

      // With no ground within hoverHeight, no force is applied this step.
      if (!Physics.Linecast(start, dest, out RaycastHit hit, layerMask))
      {
        return;
      }

      // This is the share of the hover height that the ground intrudes into: with hoverHeight 2
      // and hit distance 0.5, power is 0.75; at distance 2 it is 0.
      var hoverPower = (hoverScriptableObject.hoverHeight - hit.distance) / hoverScriptableObject.hoverHeight;
      var force = trans.up * (hoverPower * hoverScriptableObject.power * powerModifier);

      // An impulse at the hover point, not the centre, so uneven ground also turns the body.
      rigidbody.AddForceAtPosition(force, start, ForceMode.Impulse);

	    Debug.DrawLine(start, start + force, Color.green, Time.deltaTime);
    }

  }
}
