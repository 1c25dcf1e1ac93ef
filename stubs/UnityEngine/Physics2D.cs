// Stand-in for the engine's 2D physics queries (UnityEngine.Physics2D, RaycastHit2D). There is no
// physics world: a ray cast with no direction is a point test against the enabled BoxCollider2D
// boxes of active objects (position ± size × scale / 2 in x and y). Any other cast, or any other
// collider shape, hits nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public Vector2 point { get; set; }
        public float distance { get; set; }
        public Transform transform { get { return collider ? collider.transform : null; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            if (direction != Vector2.zero)
                return new RaycastHit2D();
            foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>())
            {
                if (!box.enabled || !box.gameObject.activeInHierarchy)
                    continue;
                Vector3 centre = box.transform.position;
                Vector3 scale = box.transform.lossyScale;
                float halfWidth = Mathf.Abs(box.size.x * scale.x) / 2f;
                float halfHeight = Mathf.Abs(box.size.y * scale.y) / 2f;
                if (Mathf.Abs(origin.x - centre.x) <= halfWidth && Mathf.Abs(origin.y - centre.y) <= halfHeight)
                    return new RaycastHit2D { collider = box, point = origin };
            }
            return new RaycastHit2D();
        }
    }
}
