// Stand-in for UnityEngine.Font: a font asset (it holds no glyphs here).
namespace UnityEngine
{
    public class Font : Object
    {
    }
}
