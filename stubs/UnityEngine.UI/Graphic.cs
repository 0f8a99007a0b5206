// Stand-in for UnityEngine.UI.Graphic: the base of UI elements that draw, with their tint.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
