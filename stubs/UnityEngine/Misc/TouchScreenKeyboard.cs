// Stand-in for Unity's TouchScreenKeyboard (no Unity here): only the type, which SearchController declares a field of.
namespace UnityEngine
{
    public class TouchScreenKeyboard { }
}
