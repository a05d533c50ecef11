/*
 * Shows a tooltip's text in a TextMeshPro label and handles its visibility by tweening the
 * CanvasGroup alpha with DOTween.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class TooltipHandler : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI textMeshProUgui;
        [SerializeField] private CanvasGroup canvasGroup;

        private void Awake()
        {
            // Starts hidden so that the first FadeIn animates up from zero.
            canvasGroup.alpha = 0;
        }

        public void SetText(string text)
        {
            textMeshProUgui.text = text;
        }

        public void FadeIn()
        {
            canvasGroup.DOFade(1, 0.25f).SetDelay(0.25f);
        }

        public void FadeOut()
        {
            // The object is destroyed once this fade completes, so an instance cannot be shown
            // again afterwards.
            canvasGroup.DOFade(0, 0.25f).OnComplete(() => Destroy(gameObject));
        }
    }
}
