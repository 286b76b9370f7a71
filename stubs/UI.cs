// Engine stand-in: the UI and event system parts the screens use, as plain values. The host delivers the
// pointer events through the handler interfaces.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour { }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        /// <summary>
        /// A plain field in this stub, so setting it fires no change event, unlike Unity, where
        /// setting isOn notifies onValueChanged.
        /// </summary>
        public bool isOn;
    }

    public class Scrollbar : Selectable
    {
        /// <summary>Copied with its scrollbar; listeners on copied objects move to the copies.</summary>
        [System.Serializable]
        public class ScrollEvent
        {
            System.Action<float> mListeners;

            public void AddListener(System.Action<float> call) { mListeners += call; }
            public void Invoke(float value) { mListeners?.Invoke(value); }
        }

        float mValue;

        /// <summary>Called with the new value whenever it changes, as the editor wires it.</summary>
        public ScrollEvent onValueChanged = new ScrollEvent();

        public float value
        {
            get { return mValue; }
            set
            {
                float old = mValue;
                mValue = Mathf.Clamp01(value);
                if (mValue != old)
                    onValueChanged.Invoke(mValue);
            }
        }
    }

    public class LayoutElement : Behaviour
    {
        public float preferredWidth = -1f;
        public float preferredHeight = -1f;
    }

    public class GraphicRaycaster : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public int pixelDragThreshold = 10;
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;

        /// <summary>
        /// The eventSystem argument is ignored in this stub, while Unity keeps it on the event
        /// data.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
}
