/*
 * Covers the rig's drive, hover, centre-of-mass shift and telemetry drawing. Each test builds the
 * track and the rig through LoadRig, which also caches the rig's Rigidbody in body and places the
 * rig at a chosen height. It then advances time with Host.Run or Host.Step and checks the body,
 * scene.telemetry or the telemetry textures.
 */
using Gartatro;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class RigTests : SceneTest
{
    private Rigidbody body;

    /// <summary>
    /// The rig is placed after Host.Load, so the height argument decides the start: 1 gives a floor
    /// start and 30 an airborne one. body is only valid after this call.
    /// </summary>
    private void LoadRig(float height)
    {
        Host.Load(() =>
        {
            scene.BuildTrack();
            scene.BuildRig();
        });
        body = scene.rig.GetComponent<Rigidbody>();
        scene.rig.transform.position = new Vector3(50, height, 0);
    }

    [Fact]
    public void PowerDrivesTheRigAndFeedsTelemetry()
    {
        LoadRig(1);
        StandInGamepad.Set("<Gamepad>/rightTrigger", 1);
        Host.Run(1);

        Assert.Equal(1, scene.inputData.powerInput);
        Assert.True(scene.rig.transform.position.z > 2);
        Assert.False(scene.telemetry.inAir);
        // On the floor the efficiency follows the curve: 1 at the floor, 0.6 at range.
        Assert.InRange(scene.telemetry.efficiency, 0.6f, 1f);
        // Thrust points purely forward. It has no x part, and the side view's first component
        // repeats the same forward value.
        Assert.Equal(0, scene.telemetry.thrustXZ.x);
        // Thrust appears to be efficiency times 10, so an efficiency of 0.6 to 1 gives 6 to 10,
        // and the airborne 0.5 gives 5.
        Assert.InRange(scene.telemetry.thrustXZ.y, 6, 10);
        Assert.Equal(scene.telemetry.thrustXZ.y, scene.telemetry.thrustYZ.x);
    }

    [Fact]
    public void InTheAirTheRigThrustsWithAirEfficiency()
    {
        LoadRig(30);
        StandInGamepad.Set("<Gamepad>/rightTrigger", 1);
        Host.Run(1);

        Assert.True(scene.telemetry.inAir);
        Assert.Equal(0.5f, scene.telemetry.efficiency);
        Assert.Equal(5f, scene.telemetry.thrustXZ.y);
    }

    [Fact]
    public void HoverPushesUpBelowItsHeightAndDownAbove()
    {
        LoadRig(0.5f);
        // Gravity is off so that only the hover force changes the velocity. A push up at 0.5 and
        // down at 1.5 puts the hover height between the two.
        body.useGravity = false;
        Host.Step();
        Assert.True(body.velocity.y > 0);

        // The velocity is zeroed so that the second check sees only the push from the new step.
        body.velocity = Vector3.zero;
        scene.rig.transform.position = new Vector3(50, 1.5f, 0);
        Host.Step();
        Assert.True(body.velocity.y < 0);
    }

    [Fact]
    public void MassShiftStaysWithinItsRestrictions()
    {
        LoadRig(1);
        body.useGravity = false;
        // A large sideways and backward velocity drives the shift to its limits, 0.2 in x and -0.3
        // in z, rather than further.
        body.velocity = new Vector3(40, 0, -40);
        Host.Run(1);

        var shift = body.centerOfMass;
        Assert.Equal((0.2f, -0.3f), (shift.x, shift.z));
        // The first child's local position mirrors the centre of mass.
        Assert.Equal(shift, scene.rig.transform.GetChild(0).localPosition);
    }

    [Fact]
    public void TelemetryDisplayDrawsTheThrustFromTheCentre()
    {
        LoadRig(1);
        StandInGamepad.Set("<Gamepad>/rightTrigger", 1);
        Host.Step();

        // Forward thrust: up in the top view (x, z), right in the side view (z, y).
        var top = (Texture2D) scene.topTelemetry.texture;
        var side = (Texture2D) scene.sideTelemetry.texture;
        Assert.Equal(Color.green, top.GetPixel(128, 128 + 85));
        Assert.Equal(Color.clear, top.GetPixel(128 + 10, 128));
        Assert.Equal(Color.green, side.GetPixel(128 + 85, 128));
        Assert.Equal(Color.clear, side.GetPixel(128, 128 + 10));
    }

    [Fact]
    public void TelemetryControllerDrawsItsPrimitives()
    {
        var draw = new DrawUtils(out var texture, 64, 64);
        var controller = new TelemetryController(draw);

        controller.TrackLinear(new Vector2(0, 0), 5, 10);
        controller.TrackDirection(new Vector2(10, 10), new Vector2(0, 8));
        controller.TrackPoint(new Vector2(30, 30), new Vector2(10, 0), 3);
        // The primitives only reach the texture after Update, so the pixel checks must follow it.
        draw.Update();

        // The linear track from (0, 0) ends exactly at x 50.
        Assert.Equal(Color.green, texture.GetPixel(50, 0));
        Assert.Equal(Color.clear, texture.GetPixel(51, 0));
        // The direction (0, 8) from (10, 10) ends at (10, 18).
        Assert.Equal(Color.green, texture.GetPixel(10, 18));
        Assert.Equal(Color.clear, texture.GetPixel(10, 19));
        // The point at (30, 30), offset by (10, 0) to (40, 30), fills up to (42, 32) and no
        // further in x or y.
        Assert.Equal(Color.green, texture.GetPixel(42, 32));
        Assert.Equal(Color.clear, texture.GetPixel(43, 32));
        Assert.Equal(Color.clear, texture.GetPixel(42, 33));
    }
}
