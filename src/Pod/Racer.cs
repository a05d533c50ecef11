/*
 * On Start, sends its configuration through SetupRacer to components on this object and its
 * children. Objects without that method are skipped.
 */
using UnityEngine;

namespace Pod
{
  public class Racer : MonoBehaviour
  {
    public RacerConfiguration racerConfiguration;

    void Start()
    {
      Configure();
    }

    public void Configure()
    {
      BroadcastMessage("SetupRacer", racerConfiguration, SendMessageOptions.DontRequireReceiver);
    }
  }
}
