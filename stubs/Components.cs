// Engine stand-in: cameras, renderers, effects, animation, audio and canvases. No drawing and no sound:
// each keeps the state the game scripts read back, and audio writes one line naming the clip it plays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Sprite : Object { }

    public sealed class Mesh : Object { }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // Channels and stream are ignored; no sample data is kept.
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> mOffsets = new Dictionary<string, Vector2>();

        public Color color = Color.white;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            foreach (KeyValuePair<string, Vector2> pair in source.mOffsets)
                mOffsets[pair.Key] = pair.Value;
        }

        public Vector2 GetTextureOffset(string propertyName) { return mOffsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { mOffsets[propertyName] = offset; }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2,
    }

    /// <summary>Orthographic: a screen pixel is 2 × orthographicSize / Screen.height world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                Camera[] all = Scene.LiveObjects().SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToArray();
                // Falls back to any enabled camera when none is tagged MainCamera; Unity's
                // Camera.main gives null then.
                return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault();
            }
        }

        float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        /// <summary>
        /// Always projects as orthographic, whatever the camera's setting; Unity projects a
        /// perspective camera through its field of view.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var local = new Vector3((position.x - Screen.width / 2f) * UnitsPerPixel, (position.y - Screen.height / 2f) * UnitsPerPixel, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x / UnitsPerPixel + Screen.width / 2f, local.y / UnitsPerPixel + Screen.height / 2f, local.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // The ray starts on the camera's own plane, while Unity starts it at the near clip
            // plane.
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.forward);
        }
    }

    public class Renderer : Component
    {
        Material mShared;
        Material mInstance;

        public bool enabled = true;

        /// <summary>The first read makes this renderer's own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (mInstance == null && mShared != null)
                    mInstance = new Material(mShared) { name = mShared.name + " (Instance)" };
                return mInstance;
            }
            set { mInstance = value; mShared = value; }
        }

        public Material sharedMaterial
        {
            get { return mInstance ?? mShared; }
            set { mShared = value; mInstance = null; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    /// <summary>Alive for its duration after Play.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool playOnAwake;
        float mAliveUntil = -1f;

        public bool isPlaying { get; private set; }

        void Awake()
        {
            if (playOnAwake)
                Play();
        }

        public void Play()
        {
            isPlaying = true;
            mAliveUntil = Time.time + duration;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        /// <summary>
        /// Alive only for duration after Play, with no particle lifetimes or looping, and a read
        /// past that clears isPlaying; in Unity a looping system stays alive until it is stopped.
        /// </summary>
        public bool IsAlive(bool withChildren = true)
        {
            if (Time.time < mAliveUntil)
                return true;
            isPlaying = false;
            return withChildren && GetComponentsInChildren<ParticleSystem>().Any(p => p != this && p.IsAlive(false));
        }
    }

    public class Animation : Behaviour
    {
        public float length = 1f;
        float mPlayingUntil = -1f;

        public bool isPlaying { get { return Time.time < mPlayingUntil; } }

        /// <summary>
        /// Always succeeds and runs for length seconds; Unity returns false when there is no clip
        /// to play.
        /// </summary>
        public bool Play()
        {
            mPlayingUntil = Time.time + length;
            return true;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> mParameters = new Dictionary<string, object>();

        public void SetInteger(string name, int value) { mParameters[name] = value; }
        public int GetInteger(string name) { return mParameters.TryGetValue(name, out object v) ? (int)v : 0; }
        public void SetBool(string name, bool value) { mParameters[name] = value; }
        public bool GetBool(string name) { return mParameters.TryGetValue(name, out object v) && (bool)v; }
        public void StopPlayback() { }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Linear between its keys, held flat before the first and after the last.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

        public int length { get { return keys.Length; } }

        public float Evaluate(float time)
        {
            if (keys.Length == 0)
                return 0;
            if (time <= keys[0].time)
                return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    float span = keys[i].time - keys[i - 1].time;
                    float t = span <= 0 ? 1 : (time - keys[i - 1].time) / span;
                    // Unity eases through each key's tangents, so values between keys differ from
                    // this straight line.
                    return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * t;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    /// <summary>Plays a clip for its length and writes one line naming it.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        float mPlayingUntil = -1f;
        bool mPaused;

        public bool isPlaying { get { return !mPaused && (Time.time < mPlayingUntil || (loop && mPlayingUntil >= 0)); } }

        public void Play()
        {
            if (clip == null)
                return;
            mPaused = false;
            mPlayingUntil = Time.time + clip.length;
            Debug.Log("[audio] " + name + " plays " + clip.name);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot == null)
                return;
            mPlayingUntil = Math.Max(mPlayingUntil, Time.time + oneShot.length);
            Debug.Log("[audio] " + name + " plays " + oneShot.name);
        }

        public void Pause() { mPaused = true; }

        public void Stop()
        {
            mPaused = false;
            mPlayingUntil = -1f;
        }
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }
}
