/*
 * Stand-in for Unity's physics, camera, light, animator and particle components. They hold their
 * values; nothing moves by physics and nothing is drawn. Contacts are reported by the host
 * through Engine.Trigger, Engine.CollisionEnter and Engine.CollisionExit.
 */
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class SphereCollider : Collider
    {
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Collision
    {
        private readonly GameObject m_gameObject;

        internal Collision(GameObject other)
        {
            m_gameObject = other;
        }

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }

        // Forces are kept as a velocity change of one fixed step (mass 1); nothing moves.
        public void AddForce(Vector3 force)
        {
            velocity = velocity + force * Engine.FixedStep;
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1;
    }

    public class Animator : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        internal bool m_emission = true;

        public EmissionModule emission
        {
            get { return new EmissionModule { m_system = this }; }
        }

        public struct EmissionModule
        {
            internal ParticleSystem m_system;

            public bool enabled
            {
                get { return m_system.m_emission; }
                set { m_system.m_emission = value; }
            }
        }
    }
}
