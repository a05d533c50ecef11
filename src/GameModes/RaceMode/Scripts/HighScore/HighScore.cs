using System;

namespace GameModes.RaceMode.Scripts.HighScore
{
    [Serializable]
    public class HighScore
    {
        public string id;
        public string name;
        public float totalDuration;

        /// <summary>
        /// The race-time stamp of every checkpoint of the run, all laps in order.
        /// </summary>
        public float[] checkpoints;
    }

    [Serializable]
    public class HighScores
    {
        public HighScore[] highScores;
    }
}
