using UnityEngine;

namespace WildGlow
{
    // The component that Unity calls: lays the details on its surfaces when enabled, ticks them each frame and removes them when disabled.
    public sealed class SurfaceGlow : MonoBehaviour
    {
        public Material Material;
        public Style Style;
        public Collider[] Surfaces;
        public float Night = 1f, Opacity = 1f;
        SurfaceDetails details;

        void OnEnable()
        {
            // One source for each surface, on the top of its bounds' centre; a surface that misses stays a default anchor.
            SurfaceAnchor[] sources = new SurfaceAnchor[Surfaces.Length];
            for (int i = 0; i < sources.Length; i++) SurfaceDetails.Project(Surfaces[i], Surfaces[i].bounds.center, out sources[i]);
            details = new SurfaceDetails(transform, Material, Style, sources);
        }
        void LateUpdate() => details.Tick(transform.position, Time.time, Night, Opacity);
        void OnDisable() => details.Dispose();
    }
}
