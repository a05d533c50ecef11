/*
 * Shows the pod's speed as text each frame. The velocity is turned into local space, and its
 * forward part times 10, rounded and never below 0, becomes the label: 12.34 forward gives 123,
 * and reversing gives 0.
 */
using System;
using TMPro;
using UnityEngine;

namespace Pod
{
    public class TempoMeter : MonoBehaviour
    {
        private Rigidbody rigidbody;
        private TextMeshProUGUI label;
        private RacerConfiguration racerConfiguration;

        // Start is called before the first frame update
        private void Start()
        {
            rigidbody = GetComponent<Rigidbody>();
            label = GameObject.Find("Pod - Speed Text").GetComponent<TextMeshProUGUI>();
        }

        public void SetupRacer(RacerConfiguration config)
        {
            racerConfiguration = config;
        }

        // Update is called once per frame
        private void Update()
        {
            var velocity = transform.InverseTransformDirection(rigidbody.velocity);
            label.text = Math.Max(0, Math.Round(velocity.z * 10)) + "";
        }
    }
}
