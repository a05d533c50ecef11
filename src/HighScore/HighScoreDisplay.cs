/*
 * Builds the leaderboard for the current track, named by the active scene. On Start and then every
 * 60 seconds it requests the scores and removes every child except the one named Header. It then
 * instantiates one prefab row per score, stacked downwards and bound through HighScoreButton, and
 * sets the panel height to fit the rows. Request failures are only logged.
 */
using API;
using GameModes.RaceMode.Scripts.HighScore;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

namespace HighScore
{
    public class HighScoreDisplay : MonoBehaviour
    {
        private readonly HighScoreApi highScoreApi = new HighScoreApi();

        public GameObject highScoreEntry;
        private RectTransform rectTransform;

        // Start is called before the first frame update
        void Start()
        {
            rectTransform = GetComponent<RectTransform>();
            InvokeRepeating(nameof(StartLoadHighScore), 0f, 60f);
        }

        public void StartLoadHighScore()
        {
            StartCoroutine(highScoreApi.GetHighScore(GetTrackName(), ShowHighScore, ShowProblem));
        }

        private void ShowHighScore(HighScores rootHighScore)
        {
            // A null result keeps the rows already shown.
            if (rootHighScore == null)
                return;
            CleanupChildren();

            int place = 1;
            // 200 is the base height; each row adds its height plus 70, so three rows 50 high give
            // 200 + 3 * 120 = 560.
            var contentHeight = 200f;

            foreach (var highScore in rootHighScore.highScores)
            {
                contentHeight += GenerateEntry(highScore, place);

                place++;
            }

            var sizeDelta = rectTransform.sizeDelta;
            sizeDelta.y = contentHeight;
            rectTransform.sizeDelta = sizeDelta;
        }

        private float GenerateEntry(GameModes.RaceMode.Scripts.HighScore.HighScore highScore, int placeNumber)
        {
            var entry = Instantiate(highScoreEntry, transform);
            var highScoreButton = entry.GetComponent<HighScoreButton>();

            var entryTransform = entry.GetComponent<RectTransform>();
            var rect = entryTransform.rect;
            var position = entryTransform.anchoredPosition;
            // Row n sits (height + 70) * n below the anchor, so rows 50 high land at -120, -240,
            // -360, leaving space above the first one.
            position.y = -(rect.height+70) * placeNumber;
            entryTransform.anchoredPosition = position;

            highScoreButton.SetHighScore(highScore, placeNumber);

            // Content grows by the row spacing, height plus 70.
            return rect.height + 70;
        }

        private void CleanupChildren()
        {
            foreach (Transform child in transform)
            {
                if (child.name == "Header")
                    continue;
                // Destroy takes effect at the end of the frame, so the loop can keep enumerating
                // children while marking them.
                Destroy(child.gameObject);
            }
        }

        private static string GetTrackName()
        {
            return SceneManager.GetActiveScene().name;
        }

        private static void ShowProblem(UnityWebRequest request)
        {
            Debug.LogError(request.downloadHandler.text);
        }
    }
}
