// Stand-in for UnityEngine.Renderer, SpriteRenderer and Sprite: nothing is drawn; bounds and
// visibility in the main camera (OnBecameVisible/OnBecameInvisible) are kept.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        bool m_enabled = true;
        [NonSerialized] internal bool visible;

        /// <summary>
        /// Always true here, with no setter, whereas Unity's Renderer.enabled can be set to hide
        /// the renderer.
        /// </summary>
        public bool enabled { get { return m_enabled; } }

        /// <summary>
        /// For a plain Renderer this is a zero-size box at the position, whereas Unity derives the
        /// bounds from what the renderer draws.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return new Bounds(transform.position, Vector3.zero);
                Bounds local = sprite.bounds;
                return transform.WorldBounds(local.center, local.extents);
            }
        }
    }

    public sealed class Sprite : Object
    {
        Rect m_rect;
        Vector2 m_pivot;
        float m_pixelsPerUnit;

        Sprite() { }

        // In pixels from the rect's bottom-left corner.
        public Vector2 pivot { get { return m_pivot; } }
        public float pixelsPerUnit { get { return m_pixelsPerUnit; } }

        public Bounds bounds
        {
            get
            {
                float ppu = m_pixelsPerUnit;
                Vector3 size = new Vector3(m_rect.width / ppu, m_rect.height / ppu, 0f);
                Vector3 center = new Vector3((m_rect.width / 2f - m_pivot.x) / ppu, (m_rect.height / 2f - m_pivot.y) / ppu, 0f);
                return new Bounds(center, size);
            }
        }

        // pivot is normalised (0..1) over the rect, as Unity.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite s = new Sprite();
            s.m_rect = rect;
            s.m_pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            s.m_pixelsPerUnit = pixelsPerUnit;
            return s;
        }
    }
}
