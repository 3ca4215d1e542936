// Stand-in for Unity's EventSystems: TouchScreen (called by the start) plays the finger. A press goes to the
// nearest active object whose enabled BoxCollider holds the point; moves and the release go to that object.
using System.Linq;

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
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

    public static class TouchScreen
    {
        private static GameObject pressed;
        private static bool dragging;

        // Returns the object pressed, or null where no collider holds the point.
        public static GameObject Press(Vector2 screenPosition)
        {
            Camera camera = Object.FindObjectsOfType<Camera>().FirstOrDefault();
            Vector3 point = camera.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, 0f));
            BoxCollider hit = Object.FindObjectsOfType<BoxCollider>()
                .Where(item => item.enabled && Holds(item, point))
                .OrderBy(item => item.transform.position.z)
                .FirstOrDefault();
            pressed = hit == null ? null : hit.gameObject;
            dragging = false;
            Send<IPointerDownHandler>(screenPosition, (handler, data) => handler.OnPointerDown(data));
            return pressed;
        }

        public static void Move(Vector2 screenPosition)
        {
            // Drag begins on the first Move, however short the distance. Unity's EventSystem waits
            // until the pointer passes its drag threshold.
            if (!dragging)
            {
                dragging = true;
                Send<IBeginDragHandler>(screenPosition, (handler, data) => handler.OnBeginDrag(data));
            }
            Send<IDragHandler>(screenPosition, (handler, data) => handler.OnDrag(data));
        }

        public static void Release(Vector2 screenPosition)
        {
            Send<IPointerUpHandler>(screenPosition, (handler, data) => handler.OnPointerUp(data));
            if (dragging)
            {
                Send<IEndDragHandler>(screenPosition, (handler, data) => handler.OnEndDrag(data));
            }
            pressed = null;
            dragging = false;
        }

        private static bool Holds(BoxCollider collider, Vector3 point)
        {
            Vector3 scale = collider.transform.lossyScale;
            Vector3 position = collider.transform.position;
            float centerX = position.x + collider.center.x * scale.x;
            float centerY = position.y + collider.center.y * scale.y;
            return Mathf.Abs(point.x - centerX) <= Mathf.Abs(collider.size.x * scale.x) / 2f
                && Mathf.Abs(point.y - centerY) <= Mathf.Abs(collider.size.y * scale.y) / 2f;
        }

        private static void Send<T>(Vector2 screenPosition, System.Action<T, PointerEventData> call)
        {
            if (pressed == null)
            {
                return;
            }
            PointerEventData data = new PointerEventData { position = screenPosition };
            // Only the pressed object's own components get the event. Unity's EventSystem passes
            // it up to the nearest parent that has a handler.
            pressed.components.OfType<T>().ToList().ForEach(handler => call(handler, data));
        }
    }
}
