// Stand-in for the Unity engine's math, input, physics, animation, sound, rendering and UI parts:
// not Unity itself, only the members that src/ calls and what the host reads back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        // Hits the nearest enabled collider in front of the ray whose object lies within half a
        // unit of it in x and y; the ray looks along +z.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            var hit = Host.objects.Where(o => o.activeInHierarchy && o.components.OfType<Collider>().Any(c => c.enabled))
                .Select(o => o.transform)
                .Where(t => Math.Abs(t.position.x - ray.origin.x) <= 0.5f && Math.Abs(t.position.y - ray.origin.y) <= 0.5f && t.position.z >= ray.origin.z)
                .OrderBy(t => t.position.z).FirstOrDefault();
            hitInfo = new RaycastHit { transform = hit };
            return hit != null;
        }
    }

    public static class Input
    {
        internal static bool down;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }

    public class Camera : Behaviour
    {
        public float aspect;
        public float orthographicSize;

        // The screen point maps straight onto world x and y from the camera's position.
        public Ray ScreenPointToRay(Vector3 pos) =>
            new Ray(new Vector3(transform.position.x + pos.x, transform.position.y + pos.y, transform.position.z), new Vector3(0, 0, 1));
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    /// <summary>Every layer starts in "Idle"; a state holds until the next Play.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<int, string> states = new Dictionary<int, string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName, int layer, float normalizedTime) => states[layer] = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = State(layerIndex) };
        public void SetBool(string name, bool value) => bools[name] = value;

        public string State(int layer) => states.TryGetValue(layer, out var s) ? s : "Idle";
        public bool GetBool(string name) => bools.TryGetValue(name, out var b) && b;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>Every clip played, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}
