// Stand-in for Unity's renderers and effects: Renderer, SpriteRenderer, LineRenderer,
// ParticleSystem and Animator keep the state the scripts set (colour, points, triggers, states
// played) for the host to read. Nothing is drawn or animated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        /// <summary>A new line has Unity's two default points.</summary>
        Vector3[] positions = { Vector3.zero, Vector3.forward };
        public float startWidth = 1f;
        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, Math.Max(0, value)); }
        }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        /// <summary>No particles are simulated, so there are none to remove.</summary>
        public void Clear() { }
    }

    public class Animator : Behaviour
    {
        /// <summary>For the host: every trigger set and every state asked to play, in order.</summary>
        public readonly List<string> Triggers = new List<string>();
        public readonly List<string> Played = new List<string>();
        public void SetTrigger(string name) { Triggers.Add(name); }
        public void Play(string stateName) { Played.Add(stateName); }
    }
}
