// Stand-in for UnityEngine.UI.Selectable: the base of UI controls that can take input.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
    }
}
