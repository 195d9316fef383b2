// Stand-in for the Unity engine's built-in components: text and sprites (names only, blank placeholder art),
// sound (logged), particle systems (timed, no particles drawn), an orthographic camera on a 720 x 1280 screen
// and 2D box colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() => Debug.Log("sound: " + clip?.name);
    }

    /// <summary>Emits from OnEnable for duration seconds, or until stopped when it loops; each particle lives
    /// startLifetime seconds.</summary>
    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float duration = 5, startLifetime = 5;
        float playedAt, stoppedAt;

        void OnEnable()
        {
            playedAt = Time.time;
            stoppedAt = float.MaxValue;
        }

        public void Stop(bool withChildren)
        {
            stoppedAt = Math.Min(stoppedAt, Time.time);
            if (withChildren) foreach (var p in Children()) p.Stop(true);
        }

        public bool IsAlive(bool withChildren) =>
            Time.time < Math.Min(stoppedAt, loop ? float.MaxValue : playedAt + duration) + startLifetime
            || withChildren && Children().Any(p => p.IsAlive(true));

        IEnumerable<ParticleSystem> Children() => transform.children.Select(t => t.GetComponent<ParticleSystem>()).Where(p => p);
    }

    public class Camera : Behaviour
    {
        const float width = 720, height = 1280;
        public float orthographicSize = 5;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => Engine.Objects.FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>();

        float halfWidth => orthographicSize * width / height;

        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + transform.rotation *
            new Vector3((p.x * 2 / width - 1) * halfWidth, (p.y * 2 / height - 1) * orthographicSize, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((v.x / halfWidth + 1) * width / 2, (v.y / orthographicSize + 1) * height / 2, v.z);
        }
    }

    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public BoxCollider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>Only a ray of zero direction: the active box collider, scaled by its object, that holds the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (var g in Engine.Objects.Where(g => g.activeInHierarchy))
            {
                var box = g.GetComponent<BoxCollider2D>();
                Vector3 p = g.transform.position, s = g.transform.localScale;
                if (box && Math.Abs(origin.x - p.x) * 2 <= box.size.x * Math.Abs(s.x) && Math.Abs(origin.y - p.y) * 2 <= box.size.y * Math.Abs(s.y))
                    return new RaycastHit2D { collider = box };
            }
            return default;
        }
    }
}
