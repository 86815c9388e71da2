// A plain stand-in for the Unity engine, so that the scripts build and run outside it: no physics, drawing or sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public float radius;


        public Collider()
        {
            Physics.colliders.Add(this);
        }
    }

    public class CapsuleCollider : Collider
    {
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;


        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction * (1 / direction.magnitude);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Camera : Component
    {
        public int pixelWidth;
        public int pixelHeight;


        // Through a point on the screen, in pixels from its bottom left corner, with a field of view of 60°
        public Ray ScreenPointToRay(Vector3 position)
        {
            var scale = (float)Math.Tan(Math.PI / 6) / (pixelHeight * 0.5f);
            var direction = new Vector3((position.x - pixelWidth * 0.5f) * scale, (position.y - pixelHeight * 0.5f) * scale, 1);
            return new Ray(transform.position, transform.TransformVector(direction));
        }
    }

    public static class Physics
    {
        // Every collider made; the host clears it for a new scene
        public static List<Collider> colliders = new List<Collider>();


        // The nearest collider of an active object that the ray enters within maxDistance; one that it starts inside is skipped
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            // Treats every collider as a sphere of its radius round its object's position, checks
            // only its own object's activeSelf and ignores layers, where Unity uses the collider's
            // real shape.
            foreach (var collider in colliders)
            {
                var offset = collider.transform.position - ray.origin;
                var along = offset.x * ray.direction.x + offset.y * ray.direction.y + offset.z * ray.direction.z;
                var halfChordSquared = collider.radius * collider.radius - (offset.magnitude * offset.magnitude - along * along);
                var distance = along - Mathf.Sqrt(halfChordSquared);
                if (collider.gameObject.activeSelf && offset.magnitude > collider.radius && halfChordSquared >= 0 && distance >= 0 && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo.collider = collider;
                }
            }

            return hitInfo.collider != null;
        }
    }

    public class Material
    {
        private Dictionary<string, Color> _colors = new Dictionary<string, Color>();


        public void SetColor(string name, Color value)
        {
            _colors[name] = value;
        }

        public Color GetColor(string name)
        {
            Color value;
            _colors.TryGetValue(name, out value);
            return value;
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public float volume;
        public AudioClip clip;

        private float _end;


        public bool isPlaying
        {
            get { return Time.time < _end; }
        }

        public void Play()
        {
            _end = Time.time + clip.length;
        }
    }
}
