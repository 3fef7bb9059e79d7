// Stand-in for the Unity UI Extensions package (no Unity here): a UI line that holds its points and thickness; nothing is drawn.
namespace UnityEngine.UI.Extensions
{
    public class UILineRenderer : MaskableGraphic
    {
        public Vector2[] Points { get; set; }
        public float LineThickness { get; set; } = 2f;
    }

    public class ExampleSelectable : MonoBehaviour { }
}
