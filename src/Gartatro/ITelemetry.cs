/*
 * Contract for objects that draw their values through a TelemetryController.
 */
using Gaia;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Rendering;

namespace Gartatro
{
    public interface ITelemetry
    {
        void TrackValues(TelemetryController controller);
    }
}
