// A plain stand-in for the Unity engine (see README): 2D contacts, told by the host; nothing is simulated.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>The Rigidbody2D on this object or the nearest parent that holds one.</summary>
        internal Rigidbody2D body
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D b) return b;
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Rigidbody2D : Component
    {
        /// <summary>Only AddForce changes it; nothing moves by itself.</summary>
        public Vector2 velocity;
        public Vector2 position => transform.position;
        public void AddForce(Vector2 force) => velocity += force;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int bits) => new LayerMask { value = bits };
    }

    public static class Physics2D
    {
        internal static readonly List<(Collider2D a, Collider2D b)> contacts = new List<(Collider2D, Collider2D)>();

        /// <summary>A collider on a layer in the mask whose box meets the circle, else null.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (var c in Engine.Objects.SelectMany(g => g.GetComponents<BoxCollider2D>()))
            {
                if (!Usable(c) || (layerMask >> c.gameObject.layer & 1) == 0) continue;
                Vector2 centre = c.transform.position;
                centre += c.offset;
                var near = new Vector2(Mathf.Clamp(point.x, centre.x - c.size.x / 2, centre.x + c.size.x / 2),
                                       Mathf.Clamp(point.y, centre.y - c.size.y / 2, centre.y + c.size.y / 2));
                if ((near - point).magnitude <= radius) return c;
            }
            return null;
        }

        /// <summary>The host says that two objects start touching; the scripts hear it in the next frame.</summary>
        public static void Touch(GameObject a, GameObject b) => Engine.Tell(() => Meet(a, b));

        static void Meet(GameObject a, GameObject b)
        {
            var ca = a.GetComponent<Collider2D>();
            var cb = b.GetComponent<Collider2D>();
            if (!Usable(ca) || !Usable(cb))
            {
                Engine.Log($"no contact: {a.name} and {b.name} need active, enabled colliders");
                return;
            }
            if (contacts.Any(c => c == (ca, cb) || c == (cb, ca))) return;
            contacts.Add((ca, cb));
            Tell(ca, cb, "Enter2D");
            Tell(cb, ca, "Enter2D");
        }

        /// <summary>The host says that two objects stop touching.</summary>
        public static void Untouch(GameObject a, GameObject b) => Engine.Tell(() => End(contacts.Where(c => c.a.gameObject == a && c.b.gameObject == b || c.a.gameObject == b && c.b.gameObject == a).ToList()));

        /// <summary>Ends, with Exit messages, the contacts of colliders disabled, deactivated or destroyed.</summary>
        internal static void Prune() => End(contacts.Where(c => !Usable(c.a) || !Usable(c.b)).ToList());

        static void End(List<(Collider2D a, Collider2D b)> ended)
        {
            foreach (var c in ended)
            {
                contacts.Remove(c);
                Tell(c.a, c.b, "Exit2D");
                Tell(c.b, c.a, "Exit2D");
            }
        }

        static bool Usable(Collider2D c) => c && c.enabled && c.gameObject.activeInHierarchy;

        /// <summary>Reaches the scripts of the collider's object and of a parent that holds its Rigidbody2D.</summary>
        static void Tell(Collider2D self, Collider2D other, string when)
        {
            bool trigger = self.isTrigger || other.isTrigger;
            object arg = trigger ? other : new Collision2D { gameObject = other.gameObject };
            string message = (trigger ? "OnTrigger" : "OnCollision") + when;
            Engine.Send(self.gameObject, message, arg);
            var b = self.body;
            if (b && b.gameObject != self.gameObject) Engine.Send(b.gameObject, message, arg);
        }
    }
}
