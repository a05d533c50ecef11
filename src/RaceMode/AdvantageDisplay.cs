/*
 * Shows a signed time gap with two decimals, e.g. -1.234 as -1.23 in green; zero or positive gaps
 * are red.
 */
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
            text = GetComponent<TextMeshProUGUI>();
        }

        public void ShowDiff(float diff)
        {
            text.text = diff.ToString("+0.00;-0.00");
            text.color = diff < 0 ? Color.green : Color.red;
        }
    }
}
