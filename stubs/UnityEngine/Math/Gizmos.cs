// Stand-in for Unity's UnityEngine.Gizmos (editor drawing), headless: nothing is drawn.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }
    }
}
