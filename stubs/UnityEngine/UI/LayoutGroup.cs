// Stand-in for Unity's UnityEngine.UI layout groups (the horizontal-or-vertical base and Grid), headless: settings only, no layout pass.
namespace UnityEngine.UI
{
    public abstract class LayoutGroup : MonoBehaviour
    {
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize = new Vector2(100f, 100f);

        public Vector2 spacing;
    }
}
