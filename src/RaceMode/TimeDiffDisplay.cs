/*
 * Shows the time gap at each checkpoint against a reference. The reference is the checkpoint times
 * a selected high score put into checkpointsToCheck. With none, comparison starts once the first
 * lap ends and uses the player's own previous lap. RaceStart arrives as an event, the other
 * handlers through SendMessage from RoundTracker and RaceTracker on this object, and
 * currentCheckpoint counts checkpoints over the whole race.
 */
using Scripts.Editor;
using UnityEngine;

namespace RaceMode
{
    public class TimeDiffDisplay : MonoBehaviour
    {
        [ReadOnly]
        [SerializeField]
        public float[] checkpointsToCheck;

        [ReadOnly]
        [SerializeField]
        int currentCheckpoint;

        [ReadOnly]
        [SerializeField]
        bool shouldDiff;

        [ReadOnly]
        [SerializeField]
        bool checkSelfRound;

        private GameModes.RaceMode.Scripts.RaceInfo raceInfo;
        private RaceTracker raceTracker;
        private RoundTracker roundTracker;
        private AdvantageDisplay advantageDisplay;

        // Start is called before the first frame update
        void Start()
        {
            raceInfo = FindObjectOfType<GameModes.RaceMode.Scripts.RaceInfo>();
            raceTracker = GetComponent<RaceTracker>();
            roundTracker = GetComponent<RoundTracker>();
            advantageDisplay = FindObjectOfType<AdvantageDisplay>();
        }

        private void OnEnable()
        {
            GameModes.RaceMode.Scripts.RaceInfo.RaceStart += RaceStarted;
        }

        private void OnDisable()
        {
            GameModes.RaceMode.Scripts.RaceInfo.RaceStart -= RaceStarted;
        }

        void RaceStarted()
        {
            shouldDiff = true;
            currentCheckpoint = 0;
            shouldDiff = checkpointsToCheck.Length != 0;
        }

        void RaceFinished()
        {
            shouldDiff = false;
            checkSelfRound = false;
        }

        void RoundFinished()
        {
            // A high score reference keeps its mode; only without one does the first finished lap
            // switch to comparing against the player's own lap.
            if (shouldDiff)
                return;
            checkSelfRound = true;
            shouldDiff = true;
        }


        void CheckpointTriggered()
        {
            
            if (!shouldDiff || (checkSelfRound && raceTracker.CurrentRound == 0))
            {
                currentCheckpoint++;
                return;
            }

            float compareValue = 0;
            if (checkSelfRound)
            {
                var info = raceTracker.GetRoundInfos()[raceTracker.CurrentRound - 1];
                var checkpointTimes = info.GetCheckpointTimes();
                // currentCheckpoint counts across laps, so the remainder by the checkpoint count
                // maps it into the last lap.
                var lapCheckpoint = currentCheckpoint % raceInfo.checkpoints.Length;
                // The previous lap's stamp plus that lap's duration predicts this pass: passed at
                // 20 s in a 30 s lap means 50 s is expected, and passing at 48 s shows -2.
                compareValue = checkpointTimes[lapCheckpoint] + info.GetRoundTime();
            }
            else
            {
                compareValue = checkpointsToCheck[currentCheckpoint];
            }

            // Negative means ahead of the reference.
            var diffValue = roundTracker.GetLastCheckpointTime() - compareValue;
            advantageDisplay.ShowDiff(diffValue);
            currentCheckpoint++;
        }
    }
}
