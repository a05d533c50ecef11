/*
 * UI button with an icon and two text labels that callers fill through setters, passing pointer
 * clicks on to an assignable click action.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
	public class TriButtonHandler : MonoBehaviour, IPointerClickHandler
	{
		[SerializeField] private Image icon;
		[SerializeField] private TextMeshProUGUI upperText;
		[SerializeField] private TextMeshProUGUI title;

		public Action click;

		public void SetIcon(Sprite sprite)
		{
			icon.sprite = sprite;
		}

		public void SetUpperText(string text)
		{
			upperText.text = text;
		}

		public void SetTitle(string text)
		{
			title.text = text;
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			// Precondition: click must be assigned before the first click arrives, because Invoke
			// is called on it directly.
			click.Invoke();
		}
	}
}
