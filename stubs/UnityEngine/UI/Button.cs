// Stand-in for Unity's Selectable and Button (UnityEngine.UI): a clickable UI element with its interactable flag;
// Button's onClick event holds the listeners to call. Nothing reads a pointer: the host invokes onClick itself (the
// event system's part).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		[SerializeField] private bool m_Interactable = true;

		public bool interactable
		{
			get { return this.m_Interactable; }
			set { this.m_Interactable = value; }
		}
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		[SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return this.m_OnClick; }
			set { this.m_OnClick = value; }
		}
	}
}
