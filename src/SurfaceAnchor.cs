using UnityEngine;

namespace WildGlow
{
    // A point and normal on a surface, kept in its transform's space so that they follow the surface as it moves.
    internal readonly struct SurfaceAnchor
    {
        internal readonly Transform Transform; internal readonly Collider Collider; readonly Vector3 local, localNormal;
        SurfaceAnchor(Transform transform, Vector3 local, Collider collider, Vector3 localNormal) { Transform = transform; this.local = local; Collider = collider; this.localNormal = localNormal; }
        internal bool Valid => Transform;
        internal Vector3 World => Transform.TransformPoint(local);
        internal Vector3 WorldNormal => Transform.TransformDirection(localNormal);
        internal static SurfaceAnchor At(Transform transform, Vector3 world, Collider collider, Vector3 worldNormal) => new SurfaceAnchor(transform, transform.InverseTransformPoint(world), collider, transform.InverseTransformDirection(worldNormal));
    }
}
