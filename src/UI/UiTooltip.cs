/*
 * While the pointer is over this element, creates a tooltip from the prefab, lets the content
 * provider fill it in, and moves it with the mouse every frame until a pointer exit fades it out.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
	public class UiTooltip : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
	{
		[SerializeField] private TooltipHandler tooltipPrefab;

		private TooltipHandler tooltipInstance;

		private bool show;

		private Action<TooltipHandler> contentProvider;

		public void SetContent(Action<TooltipHandler> provider)
		{
			contentProvider = provider;
		}

		private void Update()
		{
			if (show)
			{
				tooltipInstance.transform.position = Input.mousePosition + offset;
			}
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			// No provider means no tooltip. The show flag stops a repeated enter event from
			// creating a second instance.
			if (contentProvider == null || show)
				return;

			show = true;
			tooltipInstance = Instantiate(tooltipPrefab, transform.root);
			contentProvider.Invoke(tooltipInstance);
			tooltipInstance.FadeIn();
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			if (contentProvider == null || !show)
				return;

			show = false;
			tooltipInstance.FadeOut();
		}

		/// <summary>
		/// Puts the tooltip 20 units right of the cursor and 20 units below it.
		/// </summary>
		private static readonly Vector3 offset = new Vector3(20, -20, 0);
	}
}
