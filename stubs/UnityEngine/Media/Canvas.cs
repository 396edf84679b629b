// Stand-in for Unity's UnityEngine.Canvas, headless: the UI root's settings only.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
}
