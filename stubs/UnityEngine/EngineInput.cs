// Not Unity's: the host's taps on UI objects, delivered as Unity's EventSystem would deliver a touch on that object.
using System;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>A tap: OnPointerClick (a Button's onClick, a Toggle's flip, a script's handler). False when nothing takes it.</summary>
        public static bool Click(GameObject go) => Pointer<IPointerClickHandler>(go, h => h.OnPointerClick(new PointerEventData()));
        public static bool PointerDown(GameObject go) => Pointer<IPointerDownHandler>(go, h => h.OnPointerDown(new PointerEventData()));
        public static bool PointerUp(GameObject go) => Pointer<IPointerUpHandler>(go, h => h.OnPointerUp(new PointerEventData()));

        // The object must be active and not under an enabled CanvasGroup with blocksRaycasts off; the event goes to every
        // enabled handler on the first object, from this one up its parents, that has any.
        static bool Pointer<T>(GameObject go, Action<T> send) where T : class
        {
            if (go == null || !go.activeInHierarchy) return false;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.gameObject.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && !group.blocksRaycasts) return false;
            }
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                T[] handlers = t.gameObject.GetComponents<T>().Where(h => !(h is Behaviour b) || b.enabled).ToArray();
                if (handlers.Length == 0) continue;
                foreach (T h in handlers) Guard(() => send(h));
                return true;
            }
            return false;
        }
    }
}
