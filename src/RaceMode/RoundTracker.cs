/*
 * Tracks checkpoint passes within the current lap. A trigger counts only after the race has
 * started, and only for the checkpoint expected next in RaceInfo.checkpoints, so gates must be
 * passed in array order. Each pass stores the race time and notifies other components on this
 * object through CheckpointTriggered. RaceTracker polls IsRoundComplete and then calls
 * FinishRound, which starts the next lap. The RaceReset event clears all lap state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using GameModes.RaceMode.Scripts;
using Scripts.Editor;
using UnityEngine;
using UnityEngine.Serialization;

namespace RaceMode
{
    public class RoundTracker : MonoBehaviour
    {
        private RaceInfo raceInfo;

        [SerializeField]
        [ReadOnly]
        private int nextCheckpointIndex;

        [SerializeField]
        private List<Info> checkpointPassed = new List<Info>();

        private RoundDisplay roundDisplay;
        /// <summary>
        /// Race time at which the current lap began, taken from the previous lap's final
        /// checkpoint.
        /// </summary>
        private float lastRoundTime;

        void Start()
        {
            raceInfo = FindObjectOfType<RaceInfo>();
            roundDisplay = FindObjectOfType<RoundDisplay>();
        }

        private void OnEnable()
        {
            RaceInfo.RaceReset += ResetRace;
        }

        private void OnDisable()
        {
            RaceInfo.RaceReset -= ResetRace;
        }

        private void ResetRace()
        {
            lastRoundTime = 0f;
            nextCheckpointIndex = 0;
            checkpointPassed.Clear();
            UpdateDisplay();
        }

        // Update is called once per frame
        private void Update()
        {
            UpdateDisplay();
        }

        private void OnTriggerEnter(Collider other)
        {
            var checkpoint = other.GetComponent<Checkpoint>();
            if (checkpoint == null
                || !raceInfo.IsRaceStarted()
                || !checkpoint.Equals(GetNextCheckpoint())) return;

            var info = new Info(raceInfo.GetCurrentRaceTime(), checkpoint);
            checkpointPassed.Add(info);
            checkpoint.PassThrough();
            nextCheckpointIndex++;

            // Sent after the pass is recorded, so receivers see it through GetLastCheckpointTime.
            SendMessage("CheckpointTriggered", SendMessageOptions.DontRequireReceiver);
        }

        public void FinishRound()
        {
            // Read before the list is cleared; the last checkpoint's stamp becomes the new lap's
            // start.
            lastRoundTime = GetLastCheckpointTime();
            checkpointPassed.Clear();
            nextCheckpointIndex = 0;
            SendMessage("RoundFinished", SendMessageOptions.DontRequireReceiver);
        }

        public float GetLastCheckpointTime()
        {
            if (checkpointPassed.Count == 0)
                return 0;
            return checkpointPassed.Last().Time();
        }


        public float GetRoundTime()
        {
            // Shows 0 until the lap's first checkpoint, including right after FinishRound.
            if (checkpointPassed.Count == 0)
                return 0;
            // Example: the lap began at 40 s and the race clock reads 55 s, giving 15 s.
            return raceInfo.GetCurrentRaceTime() - lastRoundTime;
        }

        public Checkpoint GetNextCheckpoint()
        {
            // nextCheckpointIndex equals the number of passes this lap; FinishRound sets it back
            // to 0 after the last one.
            return raceInfo.checkpoints[nextCheckpointIndex];
        }

        public bool IsRoundComplete()
        {
            return checkpointPassed.Count == raceInfo.checkpoints.Length;
        }

        internal List<Info> GetPassedCheckpoints()
        {
            // Returns the live list, not a copy.
            return checkpointPassed;
        }

        private void UpdateDisplay()
        {
            roundDisplay.roundTime = GetRoundTime();
        }
    }

    [SuppressMessage("ReSharper", "NotAccessedField.Local")]
    [Serializable]
    public struct Info
    {
        [ReadOnly]
        [SerializeField]
        private float passedStamp;

        [ReadOnly]
        [SerializeField]
        private Checkpoint checkpoint;


        internal Info(float passedStamp, Checkpoint checkpoint)
        {
            this.passedStamp = passedStamp;
            this.checkpoint = checkpoint;
        }

        /// <summary>
        /// Positive when other was passed later than this one.
        /// </summary>
        internal float Diff(Info other)
        {
            return other.passedStamp - passedStamp;
        }

        public float Time()
        {
            return passedStamp;
        }

        public Checkpoint GetCheckpoint()
        {
            return checkpoint;
        }

        public override string ToString()
        {
            return TimeUtil.ToReadableTime(passedStamp);
        }
    }
}
