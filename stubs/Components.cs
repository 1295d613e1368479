// Stand-in for the Unity engine's built-in components (renderers, camera, audio, physics, text
// and UI): they hold the values the scripts set; nothing is drawn, and a sound prints a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material
    {
        public Color color { get; set; } = Color.white;

        // Only the main colour property, "_Color", is the colour; other names have no effect here.
        public void SetColor(string name, Color value)
        {
            if (name == "_Color")
            {
                color = value;
            }
        }
    }

    public class Renderer : Behaviour
    {
        public Material material { get; set; } = new Material();
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    // Changing positionCount keeps the points that remain.
    public class LineRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3>();

        public int positionCount
        {
            get { return points.Count; }
            set
            {
                points.RemoveRange(Math.Min(value, points.Count), Math.Max(points.Count - value, 0));
                points.AddRange(new Vector3[Math.Max(value - points.Count, 0)]);
            }
        }

        public void SetPosition(int index, Vector3 position)
        {
            points[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return points[index];
        }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor { get; set; }
    }

    // The speaker's stand-in: a sound prints a line naming its object.
    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Console.WriteLine("sound: " + name);
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
    }

    public class Collider : Behaviour
    {
    }

    public class SphereCollider : Collider
    {
    }

    public class Collision
    {
        // host
        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }

    public enum TextAnchor
    {
        MiddleCenter
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public float characterSize { get; set; } = 1f;
        public int fontSize { get; set; }
        public TextAnchor anchor { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }
}
