using Pod;
using Pod.Engines;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class PodTests : SceneTest
{
    private Rigidbody body;

    /// <summary>The game's scene, with the pod left to settle on its hover points.</summary>
    private void LoadSettled(float height = 1)
    {
        scene = GameScene.Load();
        body = scene.pod.GetComponent<Rigidbody>();
        scene.pod.transform.position = new Vector3(0, height, 0);
        Host.Run(2);
    }

    /// <summary>
    /// The change includes gravity and every force applied during that one step.
    /// </summary>
    private Vector3 VelocityChange()
    {
        var before = body.velocity;
        Host.Step();
        return body.velocity - before;
    }

    [Fact]
    public void PowerDrivesThePodForwardAndShowsItsSpeed()
    {
        LoadSettled();
        StandInGamepad.Set("<Gamepad>/rightTrigger", 1);
        Host.Run(2);

        Assert.True(scene.pod.transform.position.z > 10);
        // The shown speed is velocity.z × 10, rounded: a z velocity of 12.34 shows as "123".
        Assert.Equal(System.Math.Round(body.velocity.z * 10).ToString(), scene.speedText.text);
        Assert.True(body.velocity.z * 10 > 100);
    }

    [Fact]
    public void OverdriveGivesHalfAgainTheThrustAndFlyingLessThrust()
    {
        LoadSettled();
        StandInGamepad.Set("<Gamepad>/rightTrigger", 1);
        var normal = VelocityChange().z;
        StandInGamepad.Set("<Gamepad>/buttonSouth", 1);
        var overdrive = VelocityChange().z;
        // Holding buttonSouth along with the trigger raises the one-step change by about 1.5
        // times.
        Assert.InRange(overdrive / normal, 1.45f, 1.55f);

        body.useGravity = false;
        scene.pod.transform.position = new Vector3(0, 20, 0);
        body.velocity = Vector3.zero;
        // 20 speed x 1.5 overdrive x 0.5 flying modifier, over one 0.02 s step.
        Assert.InRange(VelocityChange().z, 0.29f, 0.31f);
        Assert.Equal(1f, scene.pod.GetComponent<Thruster>().distanceToFloor);
    }

    [Fact]
    public void HoverPushesUpOnlyWithinItsHeight()
    {
        var profile = GameScene.Asset<HoverScriptableObject>(("hoverHeight", 1.5f), ("power", 0.2f));
        Rigidbody point = null;
        Host.Load(() =>
        {
            new GameScene().BuildTrack();
            var go = GameScene.Object("Point", position: new Vector3(0, 1, 0));
            point = GameScene.Add<Rigidbody>(go, ("useGravity", false));
            GameScene.Add<Hover>(GameScene.Object("Hover", go.transform, tag: "Stabilizer"));
            go.BroadcastMessage("SetupRacer", new RacerConfiguration { stabilizer = profile });
        });
        Host.Step();
        // (1.5 - 1) / 1.5 of the power, as an impulse.
        Assert.InRange(point.velocity.y, 0.066f, 0.067f);

        // At height 2 the point is above the 1.5 hover height, so nothing pushes it and, with
        // gravity off, velocity.y stays 0.
        point.velocity = Vector3.zero;
        point.transform.position = new Vector3(0, 2, 0);
        Host.Step();
        Assert.Equal(0, point.velocity.y);
    }

    [Fact]
    public void DampingSlowsSidewaysMotionMoreNearTheFloor()
    {
        LoadSettled();
        body.velocity = new Vector3(5, 0, 0);
        var nearFloor = VelocityChange().x;

        body.useGravity = false;
        scene.pod.transform.position = new Vector3(0, 20, 0);
        Host.Step();
        body.velocity = new Vector3(5, 0, 0);
        var inAir = VelocityChange().x;

        // Both changes oppose the +x motion; the one near the floor is larger, so it is more
        // negative.
        Assert.True(nearFloor < inAir && inAir < 0);
    }

    [Fact]
    public void RollsToEitherSideGetEqualAndOppositeRightingAndSteerBackOnly()
    {
        var engine = GameScene.Asset<EngineScriptableObject>(("zBackDrag", 0.1f), ("maxRotation", 30f),
            ("turnRotationStrength", 1f));
        GameObject pod = null;
        Host.Load(() =>
        {
            pod = GameScene.Object("Pod");
            GameScene.Add<Rigidbody>(pod, ("useGravity", false));
            pod.AddComponent<PlayerPodInput>();
            var point = GameScene.Object("Point", pod.transform).transform;
            GameScene.Add<Thruster>(pod, ("thrustPoint", point), ("massCenter", point), ("distanceCheckOrigin", point));
            pod.BroadcastMessage("SetupRacer", new RacerConfiguration { thruster = engine });
        });
        var body = pod.GetComponent<Rigidbody>();

        // Sets a roll, clears the spin, runs one step and returns the spin about the pod's own
        // forward axis, which is the righting response.
        float Righting(float roll)
        {
            pod.transform.rotation = Quaternion.Euler(0, 0, roll);
            body.angularVelocity = Vector3.zero;
            Host.Step();
            return pod.transform.InverseTransformDirection(body.angularVelocity).z;
        }

        var left = Righting(10);
        Assert.True(left < 0);
        // A roll of 350 is a roll of -10, the mirror of 10, so the result must be the opposite of
        // left within 1%.
        Assert.InRange(Righting(350), -left * 0.99f, -left * 1.01f);

        // Past maxRotation, steering toward level still turns the pod; steering further out doesn't.
        var over = Righting(40);
        StandInGamepad.Set("<Gamepad>/leftStick/x", 1);
        // At 40 the stick to +x adds to the negative righting spin, steering back toward level; at
        // 320 the same stick steers further out and leaves only the plain righting, the mirror of
        // over.
        Assert.True(Righting(40) < over);
        Assert.InRange(Righting(320), -over * 0.99f, -over * 1.01f);
    }

    [Fact]
    public void RacerHandsEachPartItsProfileByTag()
    {
        scene = GameScene.Load();
        Host.Step();
        var config = scene.configuration;

        Assert.Same(config.thruster, scene.pod.GetComponent<Thruster>().engine);
        Assert.Same(config.podDamping, Get<DamperScriptableObject>(scene.pod.GetComponent<Damper>(), "damperScriptableObject"));
        Assert.Same(config.podDamping, Get<DamperScriptableObject>(scene.pod.GetComponent<ManualDrag>(), "damperScriptableObject"));
        // Hovers tagged Stabilizer must get the stabilizer profile, and all others the side
        // stabilizer one.
        foreach (var hover in Object.FindObjectsOfType<Hover>())
            Assert.Same(hover.tag == "Stabilizer" ? config.stabilizer : config.sideStabilizer,
                Get<HoverScriptableObject>(hover, "hoverScriptableObject"));
    }
}
