using System;
using RaceMode;
using UnityEngine;

namespace GameModes.RaceMode.Scripts
{
    /// <summary>
    /// Holds the race's laps and checkpoints and its clock; tells the trackers when a race resets
    /// and starts.
    /// </summary>
    public class RaceInfo : MonoBehaviour
    {
        public static event Action RaceReset;
        public static event Action RaceStart;

        public int rounds = 3;
        public Checkpoint[] checkpoints;

        private bool raceStarted;
        private float raceStartTime;

        private void Start()
        {
            // Checkpoint's IComparable sorts them in sibling order.
            checkpoints = FindObjectsOfType<Checkpoint>();
            Array.Sort(checkpoints);
            BeginRace();
        }

        /// <summary>
        /// Restarts the race: the trackers reset first, then the clock starts again.
        /// </summary>
        public void StartRace()
        {
            RaceReset?.Invoke();
            BeginRace();
        }

        private void BeginRace()
        {
            raceStarted = true;
            raceStartTime = Time.time;
            RaceStart?.Invoke();
        }

        public bool IsRaceStarted()
        {
            return raceStarted;
        }

        public float GetCurrentRaceTime()
        {
            return raceStarted ? Time.time - raceStartTime : 0f;
        }
    }
}
