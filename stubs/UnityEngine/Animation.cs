// Stand-in for UnityEngine.Animation, AnimationState, AnimationClip, AudioSource, ParticleSystem (Unity 4 engine API):
// they keep their state; nothing moves, is shown or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
        public AnimationClip() { }
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public float speed = 1, time;
        public float length => clip.length;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public List<string> names = new List<string>();
        public List<AnimationClip> clips = new List<AnimationClip>();
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public void AddClip(AnimationClip clip, string newName)
        {
            int i = names.IndexOf(newName);
            if (i >= 0) clips[i] = clip; else { names.Add(newName); clips.Add(clip); }
            states.Remove(newName);
        }

        public AnimationClip GetClip(string name) { int i = names.IndexOf(name); return i < 0 ? null : clips[i]; }

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out var s) && GetClip(name) is AnimationClip c)
                    states[name] = s = new AnimationState { clip = c };
                return s;
            }
        }

        /// <summary>
        /// Nothing plays in this stub: both overloads only report whether the clip is there, and no
        /// AnimationState's time ever advances, unlike Unity, where the animation runs.
        /// </summary>
        public bool Play() => clip != null;
        public bool Play(string animation) => GetClip(animation) != null;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public float volume = 1;
        public void Play() { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }
}
