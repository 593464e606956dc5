/*
 * A Button companion component that receives pointer down and up events from the EventSystem, and
 * holds press state, a timer, timing constants and two callbacks.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
	/// <summary>
	/// Unity adds a Button when this component is added.
	/// </summary>
	[RequireComponent(typeof(Button))]
	[AddComponentMenu("UI/Extensions/Retrigger Handler")]
	public class RetriggerHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		private const float RETRIGGER_TIME = 0.05f;
		private const float RETRIGGER_DELAY = 0.4f;

		public UnityAction action;
		public UnityAction action2;
		private bool _pressed;
		private PointerEventData _heldEventData;
		private float timer;

		public void OnPointerDown(PointerEventData eventData)
		{
		}
		
		public void OnPointerUp(PointerEventData eventData)
		{
		}

		private void Update()
		{
		}

		private void OnDisable()
		{
		}
	}
}
