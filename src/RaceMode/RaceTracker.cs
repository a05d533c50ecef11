/*
 * Counts finished laps for one racer. While tracking, Update polls the RoundTracker on the same
 * object. On a complete lap it stores the lap's checkpoint stamps and duration as a RoundInfo,
 * lets RoundTracker start a new lap and increments the round. When the count reaches
 * RaceInfo.rounds it stops tracking and sends RaceFinished to components on this object; otherwise
 * it refreshes the round shown. The RaceReset event clears the count and the stored laps.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Scripts.Editor;
using UnityEngine;

namespace RaceMode
{
    public class RaceTracker : MonoBehaviour
    {
        private RoundTracker roundTracker;
        private GameModes.RaceMode.Scripts.RaceInfo raceInfo;

        [SerializeField]
        [ReadOnly]
        private int currentRound;

        private RoundDisplay roundDisplay;

        [SerializeField]
        [ReadOnly]
        private bool trackRounds = true;


        /// <summary>
        /// One entry per finished lap, in order; TimeDiffDisplay reads the latest one at index
        /// CurrentRound - 1.
        /// </summary>
        private readonly List<RoundInfo> roundInfos = new List<RoundInfo>();

        public int CurrentRound
        {
            get => currentRound;
            private set => currentRound = value;
        }

        // Start is called before the first frame update
        private void Start()
        {
            roundTracker = GetComponent<RoundTracker>();
            raceInfo = FindObjectOfType<GameModes.RaceMode.Scripts.RaceInfo>();
            roundDisplay = FindObjectOfType<RoundDisplay>();

            UpdateDisplay();
            trackRounds = true;
            CurrentRound = 0;
        }

        private void OnEnable()
        {
            GameModes.RaceMode.Scripts.RaceInfo.RaceReset += ResetRace;
        }

        private void OnDisable()
        {
            GameModes.RaceMode.Scripts.RaceInfo.RaceReset -= ResetRace;
        }

        private void ResetRace()
        {
            currentRound = 0;
            roundInfos.Clear();
            UpdateDisplay();
        }


        // Update is called once per frame
        private void Update()
        {
            if (!trackRounds)
                return;

            if (!roundTracker.IsRoundComplete())
                return;

            FinishRound();

            if (IsRacedFinished())
            {
                FinishRace();
            }
            else
            {
                UpdateDisplay();
            }
        }

        private void FinishRound()
        {
            // Copied to an array because roundTracker.FinishRound clears the list it comes from.
            var passedCheckpoints = roundTracker.GetPassedCheckpoints().ToArray();
            // Stores the lap's own duration, not the race-time stamp at lap end.
            var roundTime = roundTracker.GetRoundTime();
            roundInfos.Add(new RoundInfo(passedCheckpoints, roundTime));

            // Must follow the reads above: it moves the lap start and clears the checkpoints,
            // after which GetRoundTime would return 0.
            roundTracker.FinishRound();
            CurrentRound++;
        }

        private void UpdateDisplay()
        {
            // The display is one-based, so after zero finished laps it shows round 1.
            roundDisplay.round = currentRound + 1;
        }

        private void FinishRace()
        {
            trackRounds = false;
            SendMessage("RaceFinished",this, SendMessageOptions.DontRequireReceiver);
        }

        public bool IsRacedFinished()
        {
            // Exact equality: with 3 rounds the race ends right after the third FinishRound.
            return CurrentRound == raceInfo.rounds;
        }

        public List<RoundInfo> GetRoundInfos()
        {
            return roundInfos;
        }
    }

    [SuppressMessage("ReSharper", "NotAccessedField.Local")]
    [Serializable]
    public readonly struct RoundInfo
    {
        private readonly Info[] passedCheckpoints;
        private readonly float roundTime;

        internal RoundInfo(Info[] passedCheckpoints, float roundTime)
        {
            this.passedCheckpoints = passedCheckpoints;
            this.roundTime = roundTime;
        }

        public float[] GetCheckpointTimes()
        {
            return passedCheckpoints.Select(info => info.Time()).ToArray();
        }

        public float GetRoundTime()
        {
            return roundTime;
        }
    }
}
