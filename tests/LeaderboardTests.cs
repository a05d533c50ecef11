using System;
using System.IO;
using System.Linq;
using API;
using HighScore;
using RaceMode;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LeaderboardTests : SceneTest
{
    private void LoadBoard()
    {
        LoadHud(() => GameScene.Object("Pod").AddComponent<TimeDiffDisplay>());
        Host.Run(0.1f);
    }

    /// <summary>
    /// Child 0 of the board is the one named Header; every other child is a row whose texts are
    /// joined with spaces, so the first row reads "1 Mira 0:17".
    /// </summary>
    private string[] Rows() => scene.highScoreDisplay.transform.Cast<Transform>().Select(row =>
            row.name == "Header" ? "Header" : string.Join(" ", row.Cast<Transform>().Select(t => t.GetComponent<TMPro.TextMeshProUGUI>().text)))
        .ToArray();

    [Fact]
    public void ListsTheActiveTracksRunsAndReloadsEveryMinute()
    {
        LoadBoard();
        var expected = new[] { "Header", "1 Mira 0:17", "2 Tove 0:19", "3 Ansel 0:22" };
        Assert.Equal(expected, Rows());
        // 200 for the header and row height + 70 per row.
        Assert.Equal(200 + 3 * 100, ((RectTransform) scene.highScoreDisplay.transform).sizeDelta.y);

        Host.Run(60);
        Assert.Equal(expected, Rows());
    }

    [Fact]
    public void AnotherTrackHasNoRowsAndAServerThatIsDownIsLogged()
    {
        SceneManager.activeSceneName = "Desert";
        LoadBoard();
        Assert.Equal(new[] { "Header" }, Rows());

        var errors = new StringWriter();
        var console = Console.Error;
        // Console.Error is swapped for a StringWriter to catch what gets logged, and is put back
        // in finally so that later tests write to the real stream even if the step throws.
        Console.SetError(errors);
        BaseApi.serverUrl = "http://localhost:1";
        try
        {
            scene.highScoreDisplay.StartLoadHighScore();
            Host.Step();
        }
        finally
        {
            Console.SetError(console);
        }
        Assert.NotEqual("", errors.ToString());
        Assert.Equal(new[] { "Header" }, Rows());
    }

    [Fact]
    public void ChoosingARunSetsTheSplitReferenceAndPlaysItsGhostFromRaceStart()
    {
        LoadBoard();
        var path = new[] { new Vector3(0, 1, 0), new Vector3(0, 1, 10), new Vector3(0, 1, 20) };
        scene.ghostDisplay.StartCoroutine(new GhostApi().SendGhost("canyon-2",
            path.Select(p => new Util.SerializableVector3 { x = p.x, y = p.y, z = p.z }).ToArray()));

        // Child 2 is the second row, Tove's 0:19 run, which is why the last reference split must
        // be 19.
        scene.highScoreDisplay.transform.GetChild(2).GetComponent<HighScoreButton>().OnSelectHighScore();
        Host.Run(1);
        Assert.Equal(19f, UnityEngine.Object.FindObjectOfType<TimeDiffDisplay>().checkpointsToCheck.Last());
        Assert.Equal(path[0], scene.ghost.transform.position);

        // A quarter second a position, the first one included.
        scene.raceInfo.StartRace();
        Host.Run(0.5f);
        Assert.True((scene.ghost.transform.position - path[1]).magnitude < 0.5f);
        Host.Run(0.3f);
        Assert.Equal(path[2], scene.ghost.transform.position);
    }
}
