// Stand-in for the Unity engine's event system interfaces: a pointer-down handler and its event data
// (the host's Host.Tap calls the handlers; there is no raycasting).
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
