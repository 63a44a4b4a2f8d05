// Stand-in for the Unity engine (UnityEngine.UI): the UI components that the game uses.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour { public Color color = Color.white; }
    public class Text : Graphic { public string text; }
    public class Image : Graphic { public Sprite sprite; }
    public class Outline : MonoBehaviour { }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new();
    }

    public class Slider : MonoBehaviour
    {
        float v;
        /// Kept within 0..1, the default range.
        public float value { get => v; set => v = Mathf.Clamp01(value); }
    }
}
