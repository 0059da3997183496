// Stands in for Unity UI Extensions' UILineRenderer (UnityEngine.UI.Extensions): a line through points.
namespace UnityEngine.UI.Extensions
{
    public class UILineRenderer : Graphic
    {
        public Vector2[] Points;
        public float Resoloution;
    }
}
