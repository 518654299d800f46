// Stand-in for Unity's engine: Animator with a controller of clips whose events call the scripts,
// and the legacy Animation component. No pose is animated: only states, times and events.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
        public int intParameter { get; set; }
        public float floatParameter { get; set; }
        public string stringParameter { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        internal float clipLength;
        internal bool loop;
        public float length { get { return clipLength; } }
        internal AnimationEvent[] events = new AnimationEvent[0];
    }

    public class RuntimeAnimatorController : Object
    {
        internal AnimationClip[] clips = new AnimationClip[0];
        public AnimationClip[] animationClips { get { return clips; } }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) { return state == name; }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public sealed class Animator : Behaviour
    {
        RuntimeAnimatorController controller;
        AnimationClip state;
        float time;
        bool entered, evaluated;

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set { controller = value; Enter(value?.clips.FirstOrDefault(), 0f); }
        }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name) hash = (hash ^ c) * 16777619;
                return hash;
            }
        }

        /// <summary>Enters the state of that name at once.</summary>
        public void SetTrigger(string name) { Enter(Clip(c => c.name == name), 0f); }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            AnimationClip clip = Clip(c => StringToHash(c.name) == stateNameHash);
            Enter(clip, normalizedTime * (clip?.length ?? 0f));
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state?.name, normalizedTime = state == null || state.length <= 0f ? 0f : time / state.length }; }

        /// <summary>Empty until the animator has been evaluated, by a frame or by Update, since it
        /// came alive.</summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return state == null || !evaluated ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = state } };
        }

        AnimationClip Clip(Func<AnimationClip, bool> match) { return controller?.clips.FirstOrDefault(match); }

        void Enter(AnimationClip clip, float at)
        {
            if (clip == null) return;
            state = clip;
            time = at;
            entered = true;
        }

        // Coming alive again starts over from the first state, as Unity's Animator does.
        void OnEnable() { Enter(controller?.clips.FirstOrDefault(), 0f); evaluated = false; }

        /// <summary>Evaluates the animator at once, moving it on by deltaTime.</summary>
        public void Update(float deltaTime) { Advance(deltaTime); }

        /// <summary>Moves the state on by dt and calls the events passed on the way. A state holds at
        /// its end; a looping one starts over.</summary>
        internal void Advance(float dt)
        {
            evaluated = true;
            AnimationClip clip = state;
            if (clip == null || dt * speed <= 0f) return;
            float from = entered ? time - 1e-6f : time;
            entered = false;
            time += dt * speed;
            while (state == clip)
            {
                float to = Math.Min(time, clip.length);
                foreach (AnimationEvent e in clip.events.Where(e => e.time > from && e.time <= to).OrderBy(e => e.time).ToList())
                {
                    Fire(e);
                    if (state != clip || entered) return;
                }
                if (!clip.loop || clip.length <= 0f || time < clip.length) { if (!clip.loop) time = Math.Min(time, clip.length); return; }
                time -= clip.length;
                from = -1e-6f;
            }
        }

        void Fire(AnimationEvent e)
        {
            bool received = false;
            foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = UnityPlayer.Method(b.GetType(), e.functionName);
                if (m == null) continue;
                received = true;
                Type p = m.GetParameters().FirstOrDefault()?.ParameterType;
                object arg = p == null ? null : p == typeof(float) ? e.floatParameter : p == typeof(string) ? e.stringParameter
                    : p.IsEnum ? Enum.ToObject(p, e.intParameter) : (object)e.intParameter;
                UnityPlayer.Call(b, e.functionName, arg);
            }
            if (!received) UnityPlayer.Print("error: AnimationEvent '" + e.functionName + "' on '" + name + "' has no receiver");
        }
    }

    /// <summary>The legacy Animation component: plays a clip by name.</summary>
    public sealed class Animation : Behaviour
    {
        internal string playing;
        public bool Play(string animation) { playing = animation; return true; }
    }
}
