using UnityEngine;

namespace Pod
{
  /// <summary>
  /// Slows the body each physics step with the damping profile of its tag.
  /// </summary>
  public class ManualDrag : MonoBehaviour
  {
    public Vector3 additionalSideDragFactor;

    private Rigidbody rigidbody;
    private DamperScriptableObject damperScriptableObject;

    private void Start() {
      rigidbody = GetComponent<Rigidbody>();
    }

    public void SetupRacer(RacerConfiguration racerConfiguration)
    {
      damperScriptableObject = racerConfiguration.GetDampingForTag(tag);
    }

    private void FixedUpdate()
    {
      var velocity = rigidbody.velocity;
      rigidbody.AddForce(-velocity * damperScriptableObject.drag);

      // Side drag works along the pod's own axes, e.g. sliding sideways while facing forward.
      var localVelocity = transform.InverseTransformDirection(velocity);
      var sideDrag = damperScriptableObject.sideDragFactor + additionalSideDragFactor;
      rigidbody.AddRelativeForce(-Vector3.Scale(localVelocity, sideDrag));

      var localAngularVelocity = transform.InverseTransformDirection(rigidbody.angularVelocity);
      rigidbody.AddRelativeTorque(-Vector3.Scale(localAngularVelocity, damperScriptableObject.angularDragFactor));
    }
  }
}
