// Stand-in for UnityEngine.Animation, AnimationState, AnimationClip, AudioSource, ParticleSystem (Unity 4 engine API):
// they keep their state in scaled time; nothing moves, is shown or heard.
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
        public string name;
        public float speed = 1, time;
        public float length => clip.length;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public List<string> names = new List<string>();
        public List<AnimationClip> clips = new List<AnimationClip>();
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState current;
        float endTime;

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
                    states[name] = s = new AnimationState { clip = c, name = name };
                return s;
            }
        }

        public bool Play()
        {
            if (clip == null) return false;
            int i = clips.IndexOf(clip);
            return Start(i >= 0 ? this[names[i]] : new AnimationState { clip = clip, name = clip.name });
        }
        public bool Play(string animation) => this[animation] is AnimationState s && Start(s);

        bool Start(AnimationState s)
        {
            current = s;
            endTime = Time.time + s.length / Mathf.Max(Mathf.Abs(s.speed), 1e-6f);
            return true;
        }

        public bool isPlaying => current != null && Time.time < endTime;
        public bool IsPlaying(string name) => isPlaying && current.name == name;
        public void Stop() => current = null;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
