/*
 * Fetches a track's leaderboard: GetHighScore yields to BaseApi.Get, and JsonUtility turns the
 * response into HighScores before onLoaded is called; errors go to onError.
 */
using System;
using System.Collections;
using GameModes.RaceMode.Scripts.HighScore;
using UnityEngine;
using UnityEngine.Networking;

namespace API
{
    public class HighScoreApi : BaseApi
    {
        public IEnumerator GetHighScore(string track, Action<HighScores> onLoaded, Action<UnityWebRequest> onError)
        {
            yield return Get(
                $"/api/highscore/list?track={track}",
                response => onLoaded(JsonUtility.FromJson<HighScores>(response)),
                onError);
        }
    }
}
