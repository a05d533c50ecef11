/*
 * One leaderboard row. SetHighScore fills the place, name and time labels and keeps the entry.
 * OnSelectHighScore makes that entry the reference run by giving its checkpoint times to
 * TimeDiffDisplay and loading its ghost in GhostDisplay.
 */
using GameModes.RaceMode.Scripts.HighScore;
using TMPro;
using UnityEngine;

namespace HighScore
{
    public class HighScoreButton : MonoBehaviour
    {
        public TextMeshProUGUI place;
        public TextMeshProUGUI name;
        public TextMeshProUGUI time;

        private GameModes.RaceMode.Scripts.HighScore.HighScore highScore;
        private RaceMode.TimeDiffDisplay timeDiffDisplay;
        private Ghost.GhostDisplay ghostDisplay;

        /// <summary>
        /// Both collaborators are looked up once in the scene; OnSelectHighScore skips any that
        /// were not found.
        /// </summary>
        void Start()
        {
            timeDiffDisplay = FindObjectOfType<RaceMode.TimeDiffDisplay>();
            ghostDisplay = FindObjectOfType<Ghost.GhostDisplay>();
        }

        public void SetHighScore(GameModes.RaceMode.Scripts.HighScore.HighScore highScoreToUpdate, int placeNumber)
        {
            name.text = highScoreToUpdate.name;
            // Shown as m:ss by TimeUtil, so fractions of a second are dropped.
            time.text = RaceMode.TimeUtil.ToReadableTime(highScoreToUpdate.totalDuration);
            place.text = placeNumber.ToString();
            highScore = highScoreToUpdate;
            
        }

        public void OnSelectHighScore()
        {
            if (timeDiffDisplay != null)
            {
                timeDiffDisplay.checkpointsToCheck = highScore.checkpoints;
            }

            if (ghostDisplay != null)
            {
                ghostDisplay.SelectGhost(highScore.id);
            }
        }
    }
}
