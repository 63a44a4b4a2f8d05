// Stand-in for the Unity engine (UnityEngine): Animator parameters and states, StateMachineBehaviour, AnimationCurve.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized] Dictionary<string, float> values = new();
        (string state, StateMachineBehaviour b)[] held = [];
        string current;
        public float speed = 1;

        public void SetInteger(string name, int value) => values[name] = value;
        public int GetInteger(string name) => (int)values.GetValueOrDefault(name);
        public void SetBool(string name, bool value) => values[name] = value ? 1 : 0;
        public bool GetBool(string name) => values.GetValueOrDefault(name) != 0;

        /// Stand-in's own: the controller's state `state` holds the behaviour (as set in the animator controller).
        public void AddBehaviour(string state, StateMachineBehaviour behaviour) => held = [.. held, (state, behaviour)];

        /// Enters a state: the exit hooks of the old state's behaviours, then the enter hooks of the new state's.
        public void Play(string stateName)
        {
            foreach (var h in held) if (h.state == current) h.b.OnStateExit(this, default, 0);
            current = stateName;
            foreach (var h in held) if (h.state == current) h.b.OnStateEnter(this, default, 0);
        }
    }

    public struct AnimatorStateInfo { }

    public class ScriptableObject : Object { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// Evaluates linearly between its keys, holding the end values outside them.
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time) { Keyframe a = keys[i - 1], b = keys[i]; return Mathf.Lerp(a.value, b.value, (time - a.time) / (b.time - a.time)); }
            return keys[keys.Length - 1].value;
        }
    }
}
