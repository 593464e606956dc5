// Stand-in for Unity's event-system types (UnityEngine.EventSystems): UIBehaviour (the base of the UI components), the
// pointer handler interfaces that UI scripts implement, and the pointer event data passed to them. Nothing here reads
// a pointer: the host calls the handlers.
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler : IEventSystemHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public abstract class UIBehaviour : MonoBehaviour
	{
	}

	/// <summary>The scene's event system; the stand-in keeps none of its own state.</summary>
	public class EventSystem : UIBehaviour
	{
	}

	public class BaseEventData
	{
		private readonly EventSystem m_EventSystem;

		public BaseEventData(EventSystem eventSystem)
		{
			this.m_EventSystem = eventSystem;
		}
	}

	/// <summary>One pointer's press: where it is and where it went down, in screen pixels.</summary>
	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0,
			Right = 1,
			Middle = 2
		}

		public Vector2 position;
		public Vector2 pressPosition;
		public InputButton button;
		public int pointerId;

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}
	}
}
