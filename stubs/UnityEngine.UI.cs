// Stand-in for Unity's UI and event system packages: only the members that the game's scripts call.
namespace UnityEngine.UI
{
    // Holds where its content is and how fast it moves; the scene's input sets both.
    public class ScrollRect : Behaviour
    {
        public Vector2 velocity;
        public float horizontalNormalizedPosition;
    }

    public class Image : Behaviour
    {
        public Sprite sprite
        {
            get;
            set
            {
                field = value;
                Debug.Log(name + " sprite " + value.name);
            }
        }
    }

    public class Text : Behaviour
    {
        public string text
        {
            get;
            set
            {
                field = value;
                Debug.Log(name + " text " + value);
            }
        }
    }

    public class Slider : Behaviour
    {
    }

    public class GraphicRaycaster : Behaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
