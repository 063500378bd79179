// Stand-in for Unity's UI (UnityEngine.UI): plain components that keep what the game sets; nothing is drawn.
namespace UnityEngine.UI
{
    public sealed class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public sealed class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public float fillAmount = 1f;

        // There are no pixels: the image's size is its sprite's already.
        public void SetNativeSize()
        {
        }
    }

    public sealed class GridLayoutGroup : Behaviour
    {
        public RectOffset padding = new RectOffset();
        public Vector2 cellSize;
    }

    // Nothing drags it here: it moves only where the game sets its position.
    public sealed class ScrollRect : Behaviour
    {
        public bool horizontal = true;
        public float horizontalNormalizedPosition, verticalNormalizedPosition;
        public Vector2 velocity;
    }
}
