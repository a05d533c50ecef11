/*
 * Each physics step, sets the ManualDrag side drag from how near the thruster is to the floor. The
 * scale comes from the damping asset picked by this object's tag, so SetupRacer must run before
 * FixedUpdate.
 */
using UnityEngine;

namespace Pod
{
  public class Damper : MonoBehaviour
  {
    private ManualDrag manualDrag;

    [SerializeField]
    private Thruster thruster;

    private DamperScriptableObject damperScriptableObject;

    private void Start() {

      manualDrag = GetComponent<ManualDrag>();
      // Keeps a thruster assigned in the inspector and only looks one up on this object when none
      // is set.
      thruster = thruster == null ? GetComponent<Thruster>() : thruster;

    }
    public void SetupRacer(RacerConfiguration racerConfiguration)
    {
        damperScriptableObject = racerConfiguration.GetDampingForTag(tag);
    }

    void FixedUpdate()
    {
        // A closer floor gives more drag: with distanceToFloor 0.25 and factor (1,1,1), the side
        // drag is (0.75,0.75,0.75).
        Vector3 sideForce = (1 - thruster.distanceToFloor) * damperScriptableObject.floorDampingFactor;
        manualDrag.additionalSideDragFactor = sideForce;
    }

  }
}
