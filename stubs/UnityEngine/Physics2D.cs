// Stand-in for UnityEngine's 2D physics components: no physics engine runs, so a Rigidbody2D only
// keeps the velocity it is given and colliders only carry their settings; contacts come from the
// host through SceneRunner.Contact.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float mass { get; set; } = 1f;

        // A force applied over one fixed step.
        public void AddForce(Vector2 force)
        {
            velocity += force * Time.fixedDeltaTime / mass;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public PhysicsMaterial2D sharedMaterial { get; set; }
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; private set; }
    }

    public class PhysicsMaterial2D : Object
    {
        public PhysicsMaterial2D(string name)
        {
            this.name = name;
        }

        public float bounciness { get; set; }
        public float friction { get; set; } = 0.4f;
    }
}
