// Stands in for the Unity engine, which can't run here: box colliders, the character controller,
// ray casts and sphere overlaps, and the layers, kept plain. A collider is a box turned with its
// object, not scaled by its parents.
using System;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        internal abstract Vector3 Center { get; }
        internal abstract Vector3 HalfSize { get; }

        // p in the box's own frame, and the box's half size.
        internal Vector3 Local(Vector3 p, out Vector3 half)
        {
            half = Vector3.Scale(HalfSize, transform.localScale);
            return Quaternion.Inverse(transform.rotation) * (p - transform.position) - Vector3.Scale(Center, transform.localScale);
        }

        internal static float At(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 Center => center;
        internal override Vector3 HalfSize => size / 2;
    }

    public class CharacterController : Collider
    {
        public float height { get; set; } = 2;
        public float radius { get; set; } = 0.5f;
        public float skinWidth { get; set; } = 0.08f;
        public Vector3 center { get; set; }
        public bool isGrounded { get; private set; }
        internal override Vector3 Center => center;
        internal override Vector3 HalfSize => new Vector3(radius, height / 2, radius);

        // Moves by the motion; where it is not upward and a collider lies under the bottom within
        // skinWidth, the bottom is set on it and the controller is grounded.
        public void Move(Vector3 motion)
        {
            transform.position += motion;
            isGrounded = false;
            Vector3 middle = transform.position + center;
            if (motion.y <= 0 && Physics.Raycast(middle, Vector3.down, out RaycastHit hit, height / 2 + skinWidth))
            {
                transform.position += Vector3.up * (hit.point.y - (middle.y - height / 2));
                isGrounded = true;
            }
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        static Collider[] Colliders(int layerMask) => GameObject.all
            .Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
            .SelectMany(g => g.components.OfType<Collider>()).ToArray();

        // The nearest collider that the ray enters within maxDistance; one that holds the origin is passed over.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            direction = direction.normalized;
            if (direction.magnitude == 0) return false;
            foreach (var collider in Colliders(layerMask))
            {
                Vector3 o = collider.Local(origin, out Vector3 half), d = Quaternion.Inverse(collider.transform.rotation) * direction;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float oi = Collider.At(o, i), di = Collider.At(d, i), hi = Collider.At(half, i);
                    if (Math.Abs(di) < 1e-7f) { if (Math.Abs(oi) > hi) exit = float.NegativeInfinity; continue; }
                    float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter >= 0 && enter <= exit && enter <= maxDistance && (hitInfo.collider is null || enter < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = collider, point = origin + direction * enter, distance = enter };
            }
            return hitInfo.collider is not null;
        }

        // The colliders whose box the sphere touches.
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Colliders(layerMask).Where(collider =>
            {
                Vector3 p = collider.Local(position, out Vector3 half);
                Vector3 nearest = new Vector3(Mathf.Clamp(p.x, -half.x, half.x), Mathf.Clamp(p.y, -half.y, half.y), Mathf.Clamp(p.z, -half.z, half.z));
                return (p - nearest).magnitude <= radius;
            }).ToArray();
    }

    public struct LayerMask
    {
        // The engine's built-in layers; a host names the others as the project's settings would.
        static readonly string[] names = new[] { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" }.Concat(new string[26]).ToArray();
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName ?? "");
        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | 1 << l);
        public static void SetLayerName(int layer, string layerName) => names[layer] = layerName;
    }
}
