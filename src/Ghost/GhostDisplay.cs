/*
 * Replays a recorded ghost run. SelectGhost loads ghost data by high score id, snaps the ghost
 * object to its first position and builds a paused DOTween sequence of linear moves through every
 * position. The static RaceStart event then plays that sequence, or restarts it if it is already
 * playing.
 */
using API;
using DG.Tweening;
using UnityEngine;

namespace Ghost
{
    public class GhostDisplay : MonoBehaviour
    {
        private readonly GhostApi ghostApi = new GhostApi();
        private Ghost currentGhostData;
        private Sequence trail;

        public GameObject ghostRepresentation;

        public void SelectGhost(string highScoreId)
        {
            StartCoroutine(ghostApi.LoadGhost(highScoreId, ghostData =>
            {
                currentGhostData = ghostData;

                if (ghostData == null)
                {
                    return;
                }

                ghostRepresentation.transform.position = (Vector3) currentGhostData.positions[0];

                // Kill the previous sequence first so an old replay stops driving the same
                // transform.
                trail?.Kill();
                // Each point takes 0.25 s, so 40 positions replay in 10 s; the sequence stays
                // paused until BeginGhost runs.
                trail = DOTween.Sequence().Pause();
                foreach (var point in currentGhostData.PositionsV3)
                {
                    trail.Append(ghostRepresentation.transform
                        .DOMove(point, .25f)
                        .SetEase(Ease.Linear));
                }
            }));
        }

        private void OnEnable()
        {
            GameModes.RaceMode.Scripts.RaceInfo.RaceStart += BeginGhost;
        }

        private void OnDisable()
        {
            GameModes.RaceMode.Scripts.RaceInfo.RaceStart -= BeginGhost;
        }

        private void BeginGhost()
        {
            if (currentGhostData == null || trail == null)
            {
                return;
            }

            if (trail.IsPlaying())
            {
                trail.Restart();
            }
            else
            {
                trail.Play();
            }
        }
    }
}
