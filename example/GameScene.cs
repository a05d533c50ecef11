// The game's scene as its scene file would build it: the objects, their components and the
// inspector values. Used by the example's run and by the tests.
using System;
using System.Linq;
using Gartatro;
using Ghost;
using HighScore;
using Pod;
using Pod.Engines;
using RaceMode;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;
using GameModes.RaceMode.Scripts;

/// <summary>
/// Holds the scene's objects and components for the run and the tests to reach. Load fills every
/// field through the four Build methods, and BuildHud reads raceInfo, so BuildTrack has to come
/// first.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Program moves the pod and the ghost back by this length. The checkpoints at z 30, 60 and 90
    /// all lie inside it, so each lap passes all three before the pod is moved back.
    /// </summary>
    public const float LapLength = 100f;

    public RaceInfo raceInfo;
    /// <summary>
    /// The array's length sets how many checkpoints BuildTrack places, one every 30 units.
    /// </summary>
    public Checkpoint[] checkpoints = new Checkpoint[3];
    public GameObject pod;
    public RacerConfiguration configuration;
    public TextMeshProUGUI speedText, roundText, roundTimeText, raceTimeText, advantageText;
    public HighScoreDisplay highScoreDisplay;
    public GhostDisplay ghostDisplay;
    public GameObject ghost;
    public TriButtonHandler restartButton;
    public UiTooltip restartTooltip;
    public Vector3Input vector3Input;
    public TMP_InputField[] vectorFields = new TMP_InputField[3];
    public GameObject rig;
    public Telemetry telemetry;
    public InputData inputData;
    public RawImage topTelemetry, sideTelemetry;

    /// <summary>
    /// Adds the component, then passes each (field, value) pair to Host.Set with it, in the order
    /// given. It returns the component so calls can be nested or kept in a field.
    /// </summary>
    public static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component
    {
        var component = go.AddComponent<T>();
        foreach (var (field, value) in fields)
            Host.Set(component, field, value);
        return component;
    }

    /// <summary>
    /// Does the same for a new ScriptableObject. With no pairs, as for thrusterDamping or DragData,
    /// the asset keeps its declared defaults.
    /// </summary>
    public static T Asset<T>(params (string field, object value)[] fields) where T : ScriptableObject, new()
    {
        var asset = ScriptableObject.CreateInstance<T>();
        foreach (var (field, value) in fields)
            Host.Set(asset, field, value);
        return asset;
    }

    /// <summary>
    /// SetParent is called with worldPositionStays false, so position is local to the parent. With
    /// no parent the object sits at the root and position is world space.
    /// </summary>
    public static GameObject Object(string name, Transform parent = null, Vector3 position = default, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    public static GameObject Ui(string name, Transform parent, params Type[] components)
    {
        // RectTransform is put first in the component list, so the object is created with a
        // RectTransform in place of a plain Transform; the cast in BuildHud relies on this.
        var go = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
        go.transform.SetParent(parent, false);
        return go;
    }

    public static TextMeshProUGUI Text(string name, Transform parent = null) =>
        Ui(name, parent, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();

    /// <summary>The whole scene, loaded: track, HUD, pod and hover rig.</summary>
    public static GameScene Load()
    {
        var scene = new GameScene();
        // All four builds run inside the one Host.Load callback. Their order matters: BuildHud
        // wires the restart button to raceInfo, which BuildTrack creates.
        Host.Load(() =>
        {
            scene.BuildTrack();
            scene.BuildHud();
            scene.BuildPod();
            scene.BuildRig();
        });
        return scene;
    }

    /// <summary>Ground on the Environment layer, three checkpoints in order, and the race of 3 rounds.</summary>
    public void BuildTrack()
    {
        // The ground is 1 unit thick and centred at y -0.5, so its top face is at y 0. The
        // Environment layer is the mask that HoverData and ThrusterModule pass to their linecasts.
        var ground = Object("Ground", position: new Vector3(0, -0.5f, 0));
        ground.layer = LayerMask.NameToLayer("Environment");
        Add<BoxCollider>(ground, ("size", new Vector3(200, 1, 4000)));

        var parent = Object("Checkpoints");
        for (var i = 0; i < checkpoints.Length; i++)
        {
            // For i = 0, 1, 2 this gives "Checkpoint 1" to "Checkpoint 3" at z 30, 60 and 90, each
            // 2 units up and parented under Checkpoints.
            var go = Object("Checkpoint " + (i + 1), parent.transform, new Vector3(0, 2, 30 * (i + 1)));
            Add<BoxCollider>(go, ("size", new Vector3(20, 10, 1)), ("isTrigger", true));
            // Each checkpoint gets the AudioSource on its own object as its passThrough sound.
            checkpoints[i] = Add<Checkpoint>(go, ("passThrough", go.AddComponent<AudioSource>()));
        }
        raceInfo = Add<RaceInfo>(Object("Race"), ("rounds", 3));
    }

    public void BuildHud()
    {
        speedText = Text("Pod - Speed Text");

        var roundDisplay = Object("Round Display");
        roundText = Text("Round", roundDisplay.transform);
        roundTimeText = Text("Round Time", roundDisplay.transform);
        raceTimeText = Text("Race Time", roundDisplay.transform);
        Add<RoundDisplay>(roundDisplay, ("roundText", roundText), ("roundTimeText", roundTimeText),
            ("raceTimeText", raceTimeText));

        advantageText = Text("Advantage");
        advantageText.gameObject.AddComponent<AdvantageDisplay>();

        // The row is a template. It is given to Host.Prefab and to HighScoreDisplay as
        // highScoreEntry, and is not placed under the board here.
        var row = Ui("High Score Row", null);
        ((RectTransform) row.transform).sizeDelta = new Vector2(300, 30);
        Add<HighScoreButton>(row, ("place", Text("Place", row.transform)), ("name", Text("Name", row.transform)),
            ("time", Text("Time", row.transform)));
        Host.Prefab(row);
        var board = Ui("High Scores", null);
        // Header is the board's only fixed child. Program treats every other child of the board as
        // a leaderboard row.
        Text("Header", board.transform);
        highScoreDisplay = Add<HighScoreDisplay>(board, ("highScoreEntry", row));

        ghost = Object("Ghost");
        ghostDisplay = Add<GhostDisplay>(Object("Ghost Display"), ("ghostRepresentation", ghost));

        // The tooltip's CanvasGroup is what the fade acts on and what Program reads the alpha
        // from. Its text is its first child, which Program reads with GetChild(0).
        var tooltip = Ui("Tooltip", null, typeof(CanvasGroup));
        var tooltipHandler = Add<TooltipHandler>(tooltip, ("textMeshProUgui", Text("Text", tooltip.transform)),
            ("canvasGroup", tooltip.GetComponent<CanvasGroup>()));
        Host.Prefab(tooltip);
        var button = Ui("Restart Button", null, typeof(Image));
        restartButton = Add<TriButtonHandler>(button, ("icon", button.GetComponent<Image>()),
            ("upperText", Text("Upper Text", button.transform)), ("title", Text("Title", button.transform)));
        restartTooltip = Add<UiTooltip>(button, ("tooltipPrefab", tooltipHandler));
        restartButton.SetTitle("Restart");
        restartButton.SetUpperText("Race");
        restartButton.SetIcon(new Sprite { name = "restart" });
        // Clicking restart calls RaceInfo.StartRace, which resets the trackers and restarts the
        // clock.
        restartButton.click = raceInfo.StartRace;
        restartTooltip.SetContent(handler => handler.SetText("Restart the race"));

        var vectorInput = Ui("Floor Damping Input", null);
        for (var i = 0; i < 3; i++)
            vectorFields[i] = Add<TMP_InputField>(Ui("xyz"[i] + " Field", vectorInput.transform));
        vector3Input = Add<Vector3Input>(vectorInput, ("xField", vectorFields[0]), ("yField", vectorFields[1]),
            ("zField", vectorFields[2]));
    }

    /// <summary>The pod, tagged Pod, at the start line facing the checkpoints.</summary>
    public void BuildPod()
    {
        // Program binds podDamping.floorDampingFactor to vector3Input, so edits to the three
        // fields change this asset.
        configuration = new RacerConfiguration
        {
            thruster = Asset<EngineScriptableObject>(("speed", 20f), ("maxSpeed", 30f), ("turnSpeed", 5f),
                ("turnRotationStrength", 1f), ("xRotationSpeed", 1f), ("maxRotation", 30f),
                ("gravityDownModifier", 10f), ("flyingThrustModifier", 0.5f), ("steadiness", 2f),
                ("zBackDrag", 0.05f)),
            podDamping = Asset<DamperScriptableObject>(("drag", 1f), ("sideDragFactor", new Vector3(3, 1, 0)),
                ("angularDragFactor", new Vector3(4, 4, 4)), ("floorDampingFactor", new Vector3(1, 1, 0.2f))),
            thrusterDamping = Asset<DamperScriptableObject>(),
            stabilizer = Asset<HoverScriptableObject>(("hoverHeight", 1.5f), ("power", 0.2f)),
            sideStabilizer = Asset<HoverScriptableObject>(("hoverHeight", 1f), ("power", 0.05f))
        };

        // The pod gets the tag Pod. ManualDrag looks up its damping profile by its own object's
        // tag through GetDampingForTag.
        pod = Object("Pod", position: new Vector3(0, 1, 0), tag: "Pod");
        Add<Rigidbody>(pod);
        Add<BoxCollider>(pod, ("size", new Vector3(1, 0.5f, 2)));
        Add<Racer>(pod, ("racerConfiguration", configuration));
        // The thrust point sits 1 unit behind the centre, at the rear of the 2-unit-long collider.
        // The mass centre sits 0.1 below the centre.
        Add<Thruster>(pod, ("thrustPoint", Object("Thrust Point", pod.transform, new Vector3(0, 0, -1)).transform),
            ("massCenter", Object("Mass Center", pod.transform, new Vector3(0, -0.1f, 0)).transform),
            ("distanceCheckOrigin", Object("Distance Check", pod.transform).transform));
        Add<PlayerPodInput>(pod);
        Add<Damper>(pod);
        Add<ManualDrag>(pod);
        Add<Stabilizer>(pod);
        Add<TempoMeter>(pod);
        Add<RoundTracker>(pod);
        Add<RaceTracker>(pod);
        Add<TimeDiffDisplay>(pod);
        // Four hovers tagged Stabilizer go at the corners (x ±0.5, z ±1) of the 1 by 2 collider
        // footprint.
        foreach (var (x, z) in new[] { (-0.5f, -1f), (0.5f, -1f), (-0.5f, 1f), (0.5f, 1f) })
            Add<Hover>(Object("Hover", pod.transform, new Vector3(x, 0, z), "Stabilizer"));
        // Two hovers tagged SideStabilizer go at mid-length on each side.
        foreach (var x in new[] { -0.5f, 0.5f })
            Add<Hover>(Object("Side Hover", pod.transform, new Vector3(x, 0, 0), "SideStabilizer"));
    }

    /// <summary>The hover rig beside the track, with its telemetry.</summary>
    public void BuildRig()
    {
        // These two asset instances are shared. ThrusterModule reads inputData and writes
        // telemetry, while UserInput and TelemetryDisplay are handed the same instances.
        inputData = Asset<InputData>();
        telemetry = Asset<Telemetry>();
        // x 50 is beside the track and still over the ground, which is 200 wide and so spans x
        // -100 to 100.
        rig = Object("Rig", position: new Vector3(50, 1, 0));
        var body = Add<Rigidbody>(rig);
        var massShift = Object("Mass Shift", rig.transform);
        Add<MassShiftModule>(massShift, ("targetRigidbody", body),
            ("massShiftData", Asset<MassShiftData>(("restrictions", new Vector3(0.2f, 0.1f, 0.3f)), ("drag", 0.1f),
                ("velocityDrag", 0.1f))));
        // The hover force position is the Mass Shift child, not the rig itself.
        Add<HoverModule>(rig, ("targetBody", body), ("forcePosition", massShift.transform),
            ("hoverData", Asset<HoverData>(("hoverHeight", 1f), ("power", 30f))));
        Add<ThrusterModule>(rig, ("targetBody", body), ("inputData", inputData), ("telemetry", telemetry),
            ("thrusterData", Asset<ThrusterData>(("acceleration", 10f), ("maxSpeed", 8f),
                ("floorEfficiency", new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0.6f))))));
        Add<UserInput>(rig, ("inputData", inputData));
        topTelemetry = Add<RawImage>(Object("Top Telemetry"));
        sideTelemetry = Add<RawImage>(Object("Side Telemetry"));
        Add<TelemetryDisplay>(rig, ("topTelemetry", topTelemetry), ("sideTelemetry", sideTelemetry),
            ("telemetry", telemetry), ("dragData", Asset<DragData>()), ("massCenter", massShift.transform));
    }
}
