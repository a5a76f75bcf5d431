// A plain stand-in for the Unity engine's UI image: only its colour.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
    }
}
