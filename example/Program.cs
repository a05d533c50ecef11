// The start: does the host's part of the game. It runs the stand-in game server, loads the scene,
// plays as the player through the stand-in gamepad and pointer, and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using API;
using HighScore;
using RaceMode;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

// Invariant culture keeps the printed numbers, such as {time:00.0}, using '.' whatever the
// machine's locale is.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// If GAME_SERVER_PORT is unset, "0" is used and Server picks a free loopback port. A value that is
// not a number makes int.Parse throw.
using var server = new GameServer.Server(int.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "0"));
BaseApi.serverUrl = server.Url;
SceneManager.activeSceneName = "Canyon";
Console.WriteLine($"Game server stand-in on {server.Url}; scene {SceneManager.activeSceneName}");

var scene = GameScene.Load();
var floorDamping = scene.configuration.podDamping;
// The callback writes each new value into the pod's damping asset, so the field edits at the end
// change the pod's floor damping.
scene.vector3Input.BindValue(floorDamping.floorDampingFactor, value =>
{
    floorDamping.floorDampingFactor = value;
    Console.WriteLine($"[vector] pod floorDampingFactor is now {value}");
});

// The top run's ghost: one position every 0.25 s along the looping track.
const string topRunId = "canyon-1";
const float topRunDuration = 17.2f;
// 17.2 / 0.25 is 68.8, which truncates to 68, so there are 69 positions. z covers three laps in
// 17.2 s and wraps at LapLength: for i = 40 (t = 10 s), 10 × 300 / 17.2 ≈ 174.4 gives z ≈ 74.4.
var positions = Enumerable.Range(0, (int) (topRunDuration / 0.25f) + 1).Select(i => new Util.SerializableVector3
{
    y = 1, z = i * 0.25f * 3 * GameScene.LapLength / topRunDuration % GameScene.LapLength
}).ToArray();
scene.ghostDisplay.StartCoroutine(new GhostApi().SendGhost(topRunId, positions));
Console.WriteLine($"[ghost] sent {positions.Length} positions for run {topRunId}");

Host.Run(0.1f);
// The rows are read only after the 0.1 s run. The Header child is skipped.
var rows = scene.highScoreDisplay.transform.Cast<Transform>().Where(t => t.name != "Header").ToList();
foreach (var row in rows)
{
    var button = row.GetComponent<HighScoreButton>();
    Console.WriteLine($"[leaderboard] {button.place.text}. {button.name.text} {button.time.text}");
}

Input.mousePosition = new Vector3(400, 300, 0);
scene.restartTooltip.OnPointerEnter(new PointerEventData { position = Input.mousePosition });
Host.Run(0.6f);
var tooltip = UnityEngine.Object.FindObjectOfType<TooltipHandler>();
Console.WriteLine($"[tooltip] \"{tooltip.transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text}\" alpha {tooltip.GetComponent<CanvasGroup>().alpha:0.00} at {tooltip.transform.position}");
scene.restartTooltip.OnPointerExit(new PointerEventData { position = Input.mousePosition });
Host.Run(0.3f);
Console.WriteLine($"[tooltip] gone: {UnityEngine.Object.FindObjectOfType<TooltipHandler>() == null}");

// If the leaderboard came back empty, rows[0] throws.
rows[0].GetComponent<HighScoreButton>().OnSelectHighScore();
Console.WriteLine($"[select] racing against {rows[0].GetComponent<HighScoreButton>().name.text}");
Host.Step();

scene.restartButton.OnPointerClick(new PointerEventData());
Console.WriteLine($"[restart] clicked \"{scene.restartButton.name}\": race time {scene.raceInfo.GetCurrentRaceTime():0.00}");

StandInGamepad.Set("<Gamepad>/rightTrigger", 1);
var raceTracker = scene.pod.GetComponent<RaceTracker>();
var round = scene.roundText.text;
var advantage = scene.advantageText.text;
// The loop stops when the race finishes, or after 6000 frames at most.
for (var frame = 1; frame <= 120 * 50 && !raceTracker.IsRacedFinished(); frame++)
{
    var time = scene.raceInfo.GetCurrentRaceTime();
    // Overdrive is held from 5 s to 10 s of race time. The stick is pushed right from 12 s to 13
    // s.
    StandInGamepad.Set("<Gamepad>/buttonSouth", time > 5 && time < 10 ? 1 : 0);
    StandInGamepad.Set("<Gamepad>/leftStick/x", time > 12 && time < 13 ? 1 : 0);
    Host.Step();
    // The track loops: past the last checkpoint the pod is set back at the start line.
    if (scene.pod.transform.position.z > GameScene.LapLength)
        scene.pod.transform.position -= new Vector3(0, 0, GameScene.LapLength);
    if (scene.advantageText.text != advantage)
        Console.WriteLine($"[split] {advantage = scene.advantageText.text} ({(scene.advantageText.color == Color.green ? "green" : "red")})");
    if (scene.roundText.text != round)
        Console.WriteLine($"[lap] round {round = scene.roundText.text}, race time {scene.raceTimeText.text}");
    // Every 50th frame prints a status line.
    if (frame % 50 == 0)
        Console.WriteLine($"t={time:00.0}s round {scene.roundText.text} lap {scene.roundTimeText.text} race {scene.raceTimeText.text}" +
                          $" | pod {scene.pod.transform.position} speed {scene.speedText.text} | advantage {scene.advantageText.text}" +
                          $" | ghost {scene.ghost.transform.position}" +
                          $" | rig speed {scene.rig.GetComponent<Rigidbody>().velocity.magnitude:0.0} thrust {scene.telemetry.thrustXZ}" +
                          $" efficiency {scene.telemetry.efficiency:0.00} floor {scene.telemetry.floorDistance:0.00} in air {scene.telemetry.inAir}");
}
Console.WriteLine(raceTracker.IsRacedFinished()
    ? $"[finish] race finished after {raceTracker.GetRoundInfos().Count} laps in {scene.raceTimeText.text}"
    : "[finish] the race did not finish");
StandInGamepad.Set("<Gamepad>/rightTrigger", 0);

// The three strings are paired with the x, y and z fields. Each is set as text, then onEndEdit is
// fired as if the edit had been confirmed.
foreach (var (field, text) in scene.vectorFields.Zip(new[] { "2", "1.5", "0.5" }))
{
    field.text = text;
    field.onEndEdit.Invoke(text);
}
Host.Reset();
