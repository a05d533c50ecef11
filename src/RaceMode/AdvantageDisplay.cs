using DG.Tweening;
using TMPro;
using UnityEngine;

namespace RaceMode
{
    public class AdvantageDisplay : MonoBehaviour
    {
        private TextMeshProUGUI text;

        // Start is called before the first frame update
        private void Start()
        {
        }

        /// <summary>
        /// Negative diff means ahead of the reference, shown in green.
        /// </summary>
        public void ShowDiff(float diff)
        {
            text.color = diff < 0 ? Color.green : Color.red;
        }
    }
}
