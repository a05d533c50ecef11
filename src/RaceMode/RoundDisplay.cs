/*
 * Draws the round counter, the current lap time and the total race time each frame. round and
 * roundTime are pushed in by RaceTracker and RoundTracker, while raceTime is read from RaceInfo,
 * found at Start. All times are shown as m:ss.
 */
using GameModes.RaceMode.Scripts;
using Scripts.Editor;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

namespace RaceMode
{
    public class RoundDisplay : MonoBehaviour
    {
        private RaceInfo raceInfo;

        [SerializeField]
        private TextMeshProUGUI raceTimeText;

        [SerializeField]
        private TextMeshProUGUI roundTimeText;

        [SerializeField]
        private TextMeshProUGUI roundText;

        [ReadOnly]
        public int round;

        [ReadOnly]
        public float raceTime;

        [ReadOnly]
        public float roundTime;


        void Start()
        {
            raceInfo = FindObjectOfType<RaceInfo>();
        }


        void Update()
        {
            raceTime = raceInfo.GetCurrentRaceTime();
            roundText.text = round + " / " + raceInfo.rounds;
            roundTimeText.text = TimeUtil.ToReadableTime(roundTime);
            raceTimeText.text = TimeUtil.ToReadableTime(raceTime);
        }
    }
}
