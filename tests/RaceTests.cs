/*
 * Tests lap counting, the race HUD and split times on the game's track, with a pod that has
 * gravity off and is moved by hand. Pass waits, puts the pod inside a checkpoint's trigger for one
 * step and then takes it back out. Lap chains Pass over the checkpoints in order, and FinishProbe
 * records the RaceFinished message.
 */
using GameModes.RaceMode.Scripts;
using RaceMode;
using UnityEngine;
using Xunit;

public class RaceTests : SceneTest
{
    public class FinishProbe : MonoBehaviour
    {
        public bool finished;
        /// <summary>
        /// Private and with no caller in this code: it runs only when a message of that name
        /// reaches the pod.
        /// </summary>
        private void RaceFinished() => finished = true;
    }

    private GameObject pod;

    /// <summary>Track and HUD of the game's scene, and a pod that the test moves by hand.</summary>
    private void LoadRace() => LoadHud(() =>
    {
        pod = GameScene.Object("Pod", position: new Vector3(0, 1, 0), tag: "Pod");
        GameScene.Add<Rigidbody>(pod, ("useGravity", false));
        GameScene.Add<BoxCollider>(pod);
        pod.AddComponent<RoundTracker>();
        pod.AddComponent<RaceTracker>();
        pod.AddComponent<TimeDiffDisplay>();
        pod.AddComponent<FinishProbe>();
    });

    /// <summary>Waits, then moves the pod into a checkpoint's trigger for one frame.</summary>
    private void Pass(int checkpoint, float after)
    {
        // The wait is one 0.02 s step short, so with the Step below the checkpoint is reached
        // exactly after seconds later.
        Host.Run(after - 0.02f);
        pod.transform.position = scene.checkpoints[checkpoint].transform.position;
        Host.Step();
        // Moving the pod back out ends the contact, so the next Pass into a trigger counts as a
        // new enter; Physics.Simulate sends OnTriggerEnter only for pairs that were apart the step
        // before.
        pod.transform.position = new Vector3(0, 1, 15);
    }

    private void Lap(params float[] splits)
    {
        for (var i = 0; i < splits.Length; i++)
            if (splits[i] >= 0)
                Pass(i, splits[i]);
    }

    [Fact]
    public void ThreeLapsFinishTheRaceInOrderOnly()
    {
        LoadRace();
        var tracker = pod.GetComponent<RaceTracker>();

        Lap(2, 2);
        Pass(0, 2); // out of order: checkpoint 3 is next
        Assert.Equal(0, tracker.CurrentRound);
        Pass(2, 2);
        Assert.Equal(1, tracker.CurrentRound);
        Host.Run(0.1f);
        Assert.Equal("2 / 3", scene.roundText.text);
        Assert.Equal("0:00", scene.roundTimeText.text);
        Lap(2, 2, 2);
        Pass(0, 3);
        Host.Run(1.1f);
        Assert.Equal("0:04", scene.roundTimeText.text);
        // Lap 1 ends at 8 s and lap 2 at 14.1 s (8 + 0.1 + 6); 3 + 1.1 more gives 18.2 s, so the
        // race shows 0:18 and the round 4.1 s, 0:04.
        Assert.Equal("0:18", scene.raceTimeText.text);
        Assert.False(pod.GetComponent<FinishProbe>().finished);
        Pass(1, 2);
        Pass(2, 2);

        Assert.True(tracker.IsRacedFinished());
        Assert.True(pod.GetComponent<FinishProbe>().finished);
        // Adding 0.5 before flooring rounds each lap to the nearest second, so 6.1 s becomes 6.
        Assert.Equal(new[] { 8, 6, 8 }, tracker.GetRoundInfos().ConvertAll(info => Mathf.FloorToInt(info.GetRoundTime() + 0.5f)));
    }

    [Fact]
    public void SplitsCompareWithThePreviousLap()
    {
        LoadRace();

        Lap(3, 3, 3);
        Assert.Equal("", scene.advantageText.text);
        Pass(0, 2);
        Assert.Equal("-1.00", scene.advantageText.text);
        Assert.Equal(Color.green, scene.advantageText.color);
        // Times count from the lap start: 2 + 5 = 7 against 3 + 3 = 6 gives +1.00, not the +2 that
        // the single splits would give.
        Pass(1, 5);
        Assert.Equal("+1.00", scene.advantageText.text);
        Assert.Equal(Color.red, scene.advantageText.color);
        Pass(2, 3);
        // Lap 3 (3, 3, 3) against lap 2 (2, 5, 3).
        Pass(0, 3);
        Assert.Equal("+1.00", scene.advantageText.text);
        Lap(-1, 3, 3);
        Assert.Equal("-1.00", scene.advantageText.text);
    }

    [Fact]
    public void SplitsCompareWithASelectedRun()
    {
        LoadRace();
        // Reference times of 2, 4, 6 and 8 s: a pass after 2.5 s gives +0.50, and one 1 s later,
        // at 3.5 against 4, gives -0.50.
        pod.GetComponent<TimeDiffDisplay>().checkpointsToCheck = new[] { 2f, 4f, 6f, 8f };
        scene.raceInfo.StartRace();

        Pass(0, 2.5f);
        Assert.Equal("+0.50", scene.advantageText.text);
        Assert.Equal(Color.red, scene.advantageText.color);
        Pass(1, 1);
        Assert.Equal("-0.50", scene.advantageText.text);
        Assert.Equal(Color.green, scene.advantageText.color);
    }

    [Fact]
    public void RestartResetsLapsAndClock()
    {
        LoadRace();
        Lap(2, 2, 2);
        Pass(0, 2);
        Assert.Equal(1, pod.GetComponent<RaceTracker>().CurrentRound);

        scene.raceInfo.StartRace();
        Host.Step();

        Assert.Equal(0, pod.GetComponent<RaceTracker>().CurrentRound);
        Assert.Equal("1 / 3", scene.roundText.text);
        Assert.Equal("0:00", scene.roundTimeText.text);
        Assert.True(scene.raceInfo.GetCurrentRaceTime() < 0.05f);
        Pass(0, 1);
        // After the restart, passing checkpoint 0 completes no lap, so no round is recorded and
        // checkpoint 1 is next.
        Assert.Empty(pod.GetComponent<RaceTracker>().GetRoundInfos());
        Assert.Equal(scene.checkpoints[1], pod.GetComponent<RoundTracker>().GetNextCheckpoint());
    }
}
