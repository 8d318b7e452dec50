// Stand-in for UnityEngine's RectTransform, RectTransformUtility, Canvas and CanvasGroup (engine, not
// rebuilt). A RectTransform is a Transform whose anchoredPosition is its local x/y (anchors taken at the
// parent's pivot) plus a size; nothing is laid out or drawn.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        private Vector2 size = new Vector2(100f, 100f);
        private Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { Vector3 p = localPosition; return new Vector2(p.x, p.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Vector2 sizeDelta { get => size; set => size = value; }
        public Vector2 offsetMin
        {
            get { Vector2 a = anchoredPosition; return new Vector2(a.x - size.x * pivot.x, a.y - size.y * pivot.y); }
            set
            {
                Vector2 d = new Vector2(value.x - offsetMin.x, value.y - offsetMin.y);
                size = new Vector2(size.x - d.x, size.y - d.y);
                Vector2 a = anchoredPosition;
                anchoredPosition = new Vector2(a.x + d.x * (1f - pivot.x), a.y + d.y * (1f - pivot.y));
            }
        }
        public Vector2 offsetMax
        {
            get { Vector2 a = anchoredPosition; return new Vector2(a.x + size.x * (1f - pivot.x), a.y + size.y * (1f - pivot.y)); }
            set
            {
                Vector2 d = new Vector2(value.x - offsetMax.x, value.y - offsetMax.y);
                size = new Vector2(size.x + d.x, size.y + d.y);
                Vector2 a = anchoredPosition;
                anchoredPosition = new Vector2(a.x + d.x * pivot.x, a.y + d.y * pivot.y);
            }
        }
    }

    public static class RectTransformUtility
    {
        // Screen space is the world space of an overlay canvas (cam == null).
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 p = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z));
            localPoint = new Vector2(p.x, p.y);
            return true;
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public string sortingLayerName { get; set; } = "Default";
    }

    public class CanvasGroup : Behaviour
    {
        private float a = 1f;
        public float alpha { get => a; set => a = Mathf.Clamp01(value); }
    }
}
