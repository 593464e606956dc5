// Stand-in for Unity's event-system types (UnityEngine.EventSystems): UIBehaviour (the base of the UI components), the
// pointer handler interfaces that UI scripts declare, and the pointer event data type their handlers take. Nothing
// here reads a pointer or calls a handler.
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public interface IPointerDownHandler : IEventSystemHandler
	{
	}

	public interface IPointerUpHandler : IEventSystemHandler
	{
	}

	public abstract class UIBehaviour : MonoBehaviour
	{
	}

	public class BaseEventData
	{
	}

	/// <summary>One pointer's press; nothing makes one here, so it carries no values.</summary>
	public class PointerEventData : BaseEventData
	{
	}
}
