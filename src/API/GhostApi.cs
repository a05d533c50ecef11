/*
 * Wraps the ghost endpoints as coroutines to run with StartCoroutine. LoadGhost fetches a ghost by
 * high score id, parses the JSON response into a Ghost with JsonUtility, logs it and hands it to
 * the callback. SendGhost packs an id and positions into a Ghost and posts it as JSON, with
 * response and failure callbacks that do nothing.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace API
{
    public class GhostApi : BaseApi
    {
        public IEnumerator LoadGhost(string highScoreId, Action<Ghost.Ghost> ghostLoaded)
        {
            yield return Get(
                $"/api/ghost/show?highScoreId={highScoreId}",
                response =>
                {
                    Ghost.Ghost ghost = JsonUtility.FromJson<Ghost.Ghost>(response);
                    Debug.Log(ghost);
                    ghostLoaded(ghost);
                }, request => { });
        }

        public IEnumerator SendGhost(string highScoreId, Util.SerializableVector3[] positions)
        {
            var ghost = new Ghost.Ghost();
            ghost.positions = positions;
            ghost.highScoreId = highScoreId;

            yield return PostJson(
                "/api/ghost/send",
                JsonUtility.ToJson(ghost),
                response => { },
                request => { }
            );
        }
    }
}
