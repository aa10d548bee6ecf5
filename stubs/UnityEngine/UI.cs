// Stand-in for Unity's UI package (UnityEngine.UI), UnityEngine.Events, UnityEngine.EventSystems
// and TextMesh Pro (TMPro): components hold their values and buttons run their listeners; layout
// and drawing do nothing.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 p_arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new();

        public void AddListener(UnityAction p_call) => _listeners.Add(p_call);

        public void RemoveAllListeners() => _listeners.Clear();

        public void Invoke()
        {
            foreach (var listener in _listeners.ToArray())
            {
                listener();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _listeners = new();

        public void AddListener(UnityAction<T0> p_call) => _listeners.Add(p_call);

        public void Invoke(T0 p_arg0)
        {
            foreach (var listener in _listeners.ToArray())
            {
                listener(p_arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData p_eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData p_eventData);
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable { get; set; } = true;

        public UnityEvent onClick { get; } = new();

        /// <summary>
        /// The player's click: heard only by an active, interactable button that no parent
        /// canvas group makes non-interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData p_eventData)
        {
            if (!gameObject.activeInHierarchy || !interactable)
            {
                return;
            }

            for (var parent = transform; parent != null; parent = parent.parent)
            {
                if (parent.GetComponent<CanvasGroup>() is { interactable: false })
                {
                    return;
                }
            }

            onClick.Invoke();
        }
    }

    public class Image : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;

        public Sprite sprite { get; set; }

        /// <summary>
        /// Stores any value, while Unity clamps fillAmount to the range 0 to 1.
        /// </summary>
        public float fillAmount { get; set; } = 1f;
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Empty here, while Unity recalculates the layout under the root at once, so sizes driven
        /// by layout groups never change in this stub.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform p_layoutRoot)
        {
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text { get; set; }

        public void SetText(string p_text) => text = p_text;
    }
}
