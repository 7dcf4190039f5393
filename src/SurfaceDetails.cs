/*
 * Builds one dynamic mesh of thin vein strips and small three-facet crystal tips laid over
 * collider surfaces, then re-positions and re-colors its vertices on each Tick. The constructor
 * walks every second source anchor, projects short wandering steps onto that anchor's collider to
 * form quads, and adds a crystal at every sixth source index. Each vertex is stored as a
 * SurfaceAnchor plus a highlight weight in parallel lists. Vertex positions and colors stay zeroed
 * until Tick fills them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace WildGlow
{
    internal sealed class SurfaceDetails : IDisposable
    {
        readonly GameObject root;
        readonly Mesh mesh;
        /// <summary>
        /// Index i in anchors and highlights describes mesh vertex i.
        /// </summary>
        readonly List<SurfaceAnchor> anchors = new List<SurfaceAnchor>();
        readonly List<float> highlights = new List<float>();
        readonly List<int> indices = new List<int>();
        Vector3[] vertices;
        Color[] colors;
        readonly Style style;

        internal SurfaceDetails(Transform parent, Material material, Style style, IReadOnlyList<SurfaceAnchor> sources)
        {
            this.style = style; root = new GameObject("Mineral veins and crystal facets"); root.hideFlags = HideFlags.DontSave; root.transform.SetParent(parent, false);
            mesh = new Mesh { name = "WildGlow surface details", hideFlags = HideFlags.DontSave }; root.AddComponent<MeshFilter>().sharedMesh = mesh;
            MeshRenderer meshRenderer = root.AddComponent<MeshRenderer>(); meshRenderer.sharedMaterial = material; meshRenderer.shadowCastingMode = ShadowCastingMode.Off; meshRenderer.receiveShadows = false;
            try
            {
                // Stepping by 2 uses sources 0, 2, 4 and so on; an invalid source or one with no
                // collider is skipped, along with its crystal.
                for (int s = 0; s < sources.Count; s += 2)
                {
                    SurfaceAnchor origin = sources[s];
                    if (!origin.Valid || !origin.Collider) continue;
                    Vector3 near = origin.World;
                    float angle = MoteMotion.Hash(s + 65) * Mathf.PI * 2f;
                    // A vein gets at most three segments, and the first rejected step ends it.
                    for (int step = 0; step < 3; step++)
                    {
                        angle += (MoteMotion.Hash(s * 7 + step) - 0.5f) * 1.2f;
                        Vector3 direction = new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle));
                        Vector3 nextNear = near + direction * (0.12f + 0.22f * MoteMotion.Hash(s + step + 3));
                        // The step is rejected if either end misses the collider, the projected
                        // ends are more than .65 apart, or their normals disagree (dot below .6).
                        if (!Project(origin.Collider, near, out SurfaceAnchor segmentStart) || !Project(origin.Collider, nextNear, out SurfaceAnchor segmentEnd) || Vector3.Distance(segmentStart.World, segmentEnd.World) > .65f || Vector3.Dot(segmentStart.WorldNormal, segmentEnd.WorldNormal) < .6f) break;
                        // The side vector gives the strip a half-width of .013 across the surface.
                        Vector3 along = (segmentEnd.World - segmentStart.World), side = Vector3.Cross(along, segmentStart.WorldNormal).normalized * .013f;
                        // Each segment adds four fresh vertices (not shared with the previous
                        // segment) and two triangles; the +side edge gets highlight .8 and the
                        // -side edge .15.
                        int i = anchors.Count; Add(segmentStart, segmentStart.World - side, .15f); Add(segmentStart, segmentStart.World + side, .8f); Add(segmentEnd, segmentEnd.World - side, .15f); Add(segmentEnd, segmentEnd.World + side, .8f); indices.AddRange(new[] { i, i+1, i+2, i+1, i+3, i+2 }); near = nextNear;
                    }
                    if (s % 6 == 0)
                    {
                        // If the normal is close to parallel with forward, the cross product is
                        // near zero, so right is used as the tangent instead.
                        Vector3 normal = origin.WorldNormal, tangent = Vector3.Cross(normal, Vector3.forward).normalized; if (tangent.sqrMagnitude < .1f) tangent = Vector3.right; Vector3 bitangent = Vector3.Cross(normal, tangent);
                        Vector3 tip = origin.World + normal * (.07f + .09f * MoteMotion.Hash(s + 39));
                        for (int facet = 0; facet < 3; facet++)
                        {
                            // Each facet covers a 120° arc of a .06 ring around the anchor. Base
                            // highlights are .15, .40 and .65, and the tip highlights are .4, .65
                            // and .9.
                            float start = facet * Mathf.PI * 2f / 3f, end = (facet + 1) * Mathf.PI * 2f / 3f; int i = anchors.Count;
                            Add(origin, origin.World + (tangent * Mathf.Cos(start) + bitangent * Mathf.Sin(start)) * .06f, .15f + facet * .25f);
                            Add(origin, origin.World + (tangent * Mathf.Cos(end) + bitangent * Mathf.Sin(end)) * .06f, .15f + facet * .25f);
                            Add(origin, tip, .4f + facet * .25f);
                            indices.AddRange(new[] { i, i + 1, i + 2 });
                        }
                    }
                }
                vertices = new Vector3[anchors.Count]; colors = new Color[anchors.Count]; mesh.vertices = vertices; mesh.colors = colors; mesh.uv = new Vector2[anchors.Count]; mesh.triangles = indices.ToArray(); mesh.MarkDynamic();
            }
            catch { Dispose(); throw; }
        }

        internal static bool Project(Collider c, Vector3 near, out SurfaceAnchor anchor)
        {
            Bounds bounds = c.bounds;
            // The ray starts .5 above the collider's bounds and runs size.y + 1, ending .5 below
            // them. A hit point is lifted .012 along its normal.
            if (c.Raycast(new Ray(new Vector3(near.x, bounds.max.y + .5f, near.z), Vector3.down), out RaycastHit hit, bounds.size.y + 1f))
            { anchor = SurfaceAnchor.At(c.transform, hit.point + hit.normal * .012f, c, hit.normal); return true; }
            anchor = default; return false;
        }
        /// <summary>
        /// The point is re-anchored to the source's transform so it follows that object.
        /// </summary>
        void Add(SurfaceAnchor source, Vector3 point, float highlight)
        { anchors.Add(SurfaceAnchor.At(source.Transform, point, source.Collider, source.WorldNormal)); highlights.Add(highlight); }

        internal void Tick(Vector3 center, float time, float night, float opacity)
        {
            for (int i = 0; i < anchors.Count; i++)
            {
                if (!anchors[i].Valid) { vertices[i] = Vector3.zero; colors[i] = Color.clear; continue; }
                // Positions are relative to center.
                vertices[i] = anchors[i].World - center;
                // i / 12 is integer division, so vertices 0–11 share one shimmer phase, 12–23 the
                // next, and so on.
                float shimmer = 0.75f + 0.25f * Mathf.Sin(time * .65f + i / 12);
                // The blend weight is highlight × .65 at night = 0 and highlight × shimmer at
                // night = 1.
                colors[i] = Color.Lerp(style.Color * .32f, style.Accent, highlights[i] * Mathf.Lerp(.65f, shimmer, night));
                // Alpha scales opacity by .85 at day and .65 at full night.
                colors[i].a = anchors[i].Valid ? opacity * Mathf.Lerp(.85f, .65f, night) : 0f;
            }
            mesh.vertices = vertices; mesh.colors = colors; mesh.RecalculateBounds();
        }
        public void Dispose()
        {
            if (mesh) UnityEngine.Object.Destroy(mesh); if (root) UnityEngine.Object.Destroy(root);
        }
    }
}
