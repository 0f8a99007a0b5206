// Stand-in for UnityEngine.RenderTexture: a render target. No renderer draws here, so its pixels
// stay a black frame.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        readonly int w;
        readonly int h;

        public int depth;

        // The target that Texture2D.ReadPixels reads; null means the screen.
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth)
        {
            w = width;
            h = height;
            this.depth = depth;
        }

        public override int width { get { return w; } }
        public override int height { get { return h; } }

        // Every pixel of a render target here, as no camera draws into it.
        internal Color GetPixel(int x, int y) { return Color.black; }
    }
}
