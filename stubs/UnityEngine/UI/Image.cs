// Stand-in for the engine's UnityEngine.UI.Image: keeps the sprite it shows.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
    }
}
