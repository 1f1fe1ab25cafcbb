// Stand-in for Unity's UI package: the Image and Button components that the scripts read.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
    }
}
