// Stand-in for the Unity engine: UnityEngine.UI's Text and Image, and the pointer-down event of
// UnityEngine.EventSystems, which Host sends on a click.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        float fill = 1f;
        public Sprite sprite;
        /// <summary>Kept between 0 and 1.</summary>
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public RaycastResult pointerCurrentRaycast;
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    /// <summary>While one is in the scene, a click sends OnPointerDown to the object hit.</summary>
    public class Physics2DRaycaster : MonoBehaviour { }
}
