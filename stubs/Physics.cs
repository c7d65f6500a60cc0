// Stand-in for Unity's camera, physics, animation and audio components (namespace UnityEngine). Not
// Unity's code: colliders are boxes around their object's position, rays test them plainly, forces
// are kept and not simulated, an animator only times its clip and sends the clip's end event, and an
// audio source only keeps whether it plays (there is no sound device).
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        /// <summary>The ray from the camera through the world point (p.x, p.y, 0).</summary>
        public Ray ScreenPointToRay(Vector3 p) =>
            new Ray { origin = transform.position, direction = (new Vector3(p.x, p.y, 0) - transform.position).normalized };
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position, s = (size + other.size) / 2;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 force;

        public void AddForce(Vector3 f) => force += f;
    }

    public class Animator : Behaviour
    {
        public float clipLength = 1f;
        public string endEvent;
        internal float elapsed;
        internal bool ended;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public static class Physics
    {
        /// <summary>Hits the nearest collider in the layer mask that the ray meets within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            float best = maxDistance;
            foreach (var c in Engine.Live<Collider>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector3 lo = c.transform.position - c.size / 2, hi = c.transform.position + c.size / 2;
                float near = 0, far = best;
                if (Slab(origin.x, direction.x, lo.x, hi.x, ref near, ref far) && Slab(origin.y, direction.y, lo.y, hi.y, ref near, ref far)
                    && Slab(origin.z, direction.z, lo.z, hi.z, ref near, ref far))
                {
                    best = near;
                    hit.collider = c;
                }
            }
            return hit.collider;
        }

        static bool Slab(float o, float d, float lo, float hi, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-9f) return o >= lo && o <= hi;
            float t1 = (lo - o) / d, t2 = (hi - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
