// A plain stand-in for the Unity engine's physics: boxes, bodies and the character controller.
// No physics engine runs; the host sends the contact messages (OnTriggerEnter and the like).
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // A box of size around its object's position.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal Vector3 ClosestPoint(Vector3 point)
        {
            Vector3 min = transform.position - size / 2, max = transform.position + size / 2;
            return new Vector3(System.Math.Clamp(point.x, min.x, max.x), System.Math.Clamp(point.y, min.y, max.y), System.Math.Clamp(point.z, min.z, max.z));
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Rigidbody : Component
    {
        // Moves the body every frame.
        public Vector3 velocity;

        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public class CharacterController : Component
    {
        // Where the feet (the object's position) end inside a solid box, they stand on its top.
        public void Move(Vector3 motion)
        {
            Vector3 feet = transform.position + motion;
            foreach (Collider box in SceneManager.Active<Collider>())
                if (!box.isTrigger && box.gameObject != gameObject && box.ClosestPoint(feet) == feet)
                    feet.y = box.transform.position.y + box.size.y / 2;
            transform.position = feet;
        }
    }

    public struct LayerMask
    {
        public int value;
    }

    public static class Physics
    {
        public static bool CheckSphere(Vector3 position, float radius, LayerMask layerMask) =>
            SceneManager.Active<Collider>().Any(box => (layerMask.value & 1 << box.gameObject.layer) != 0
                && Vector3.Distance(box.ClosestPoint(position), position) <= radius);
    }
}
