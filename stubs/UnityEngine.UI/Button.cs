// Stand-in for UnityEngine.UI.Button: a UI button. The host has no UI event system, so a press
// is made by calling the handler it leads to.
namespace UnityEngine.UI
{
    public class Button : Selectable
    {
    }
}
