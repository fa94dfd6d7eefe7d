// Stand-in for the Unity engine's input dispatch, host side (not Unity API): Click presses a UI
// Button, Tap sends a pointer-down to an object's IPointerDownHandler components.
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>Presses go's Button: when go is active in the hierarchy and the Button is enabled
        /// and interactable, invokes onClick and returns true; otherwise returns false.</summary>
        public static bool Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            Button b = go.GetComponent<Button>();
            if (b == null || !b.enabled || !b.interactable) return false;
            b.onClick.Invoke();
            return true;
        }

        /// <summary>Calls OnPointerDown on each enabled IPointerDownHandler component of go when go is
        /// active in the hierarchy; returns true if any was called.</summary>
        public static bool Tap(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in go.GetComponents<Component>())
            {
                var h = c as IPointerDownHandler;
                if (h == null || c == null) continue;
                var b = c as Behaviour;
                if (b != null && !b.enabled) continue;
                h.OnPointerDown(new PointerEventData());
                any = true;
            }
            return any;
        }
    }
}
