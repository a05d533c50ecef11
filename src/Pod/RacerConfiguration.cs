/*
 * Picks a tuning asset by GameObject tag, so each Hover or Damper gets the asset for its role.
 */
using Pod.Engines;
using UnityEngine;

namespace Pod
{
  [System.Serializable]
  public class RacerConfiguration
  {
    public EngineScriptableObject thruster;

    public DamperScriptableObject podDamping;
    public DamperScriptableObject thrusterDamping;

    public HoverScriptableObject stabilizer;
    public HoverScriptableObject sideStabilizer;

    /// <summary>
    /// "Stabilizer" and "SideStabilizer" map to their fields. Any other tag, including an untagged
    /// object, returns null.
    /// </summary>
    public HoverScriptableObject GetHoverForTag(string tag)
    {
      switch (tag)
      {
        case "Stabilizer":
          return stabilizer;
        case "SideStabilizer":
          return sideStabilizer;
        default:
          return null;
      }
    }

    /// <summary>
    /// "Pod" and "Thruster" select the pod or thruster damping asset; any other tag returns null.
    /// </summary>
    public DamperScriptableObject GetDampingForTag(string tag)
    {
      switch (tag)
      {
        case "Pod":
          return podDamping;
        case "Thruster":
          return thrusterDamping;
        default:
          return null;
      }
    }

  }
}
