// Stand-in for the Unity engine: animator controllers built by the host as plain states, and the
// Animator that plays them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class RuntimeAnimatorController : Object
    {
        public class State
        {
            public string name;
            /// <summary>Seconds; 0 plays until a transition leaves.</summary>
            public float length;
            /// <summary>The state that follows when this one ends.</summary>
            public string next;
            public StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0];
            /// <summary>An animation event: sent to the animator's object when the state ends.</summary>
            public string message;
            /// <summary>A child held at reachPosition while the state plays.</summary>
            public string reach;
            public Vector3 reachPosition;
        }

        /// <summary>The first state is the default one.</summary>
        public readonly List<State> states = new List<State>();
        /// <summary>Trigger name to state, from any state.</summary>
        public readonly Dictionary<string, string> triggers = new Dictionary<string, string>();
        /// <summary>From a state to another when a bool parameter has the value.</summary>
        public readonly List<Tuple<string, string, bool, string>> bools = new List<Tuple<string, string, bool, string>>();
    }

    public class Animator : Behaviour
    {
        RuntimeAnimatorController controller;
        Dictionary<string, StateMachineBehaviour[]> behaviours;
        RuntimeAnimatorController.State current;
        bool entered;
        float stateTime;
        string trigger;
        Transform reachChild;
        Vector3 reachHome;
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public float speed = 1f;

        /// <summary>Setting it enters the default state, whose behaviours hear of it on the next step.</summary>
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set
            {
                Release();
                controller = value;
                behaviours = value.states.ToDictionary(s => s.name, s => s.behaviours.Select(b => (StateMachineBehaviour)b.Clone()).ToArray());
                current = value.states[0];
                entered = false;
                trigger = null;
            }
        }

        internal override void Added()
        {
            bools = new Dictionary<string, bool>();
            floats = new Dictionary<string, float>();
            if (controller != null) runtimeAnimatorController = controller;
        }

        /// <summary>Does nothing when the controller has no transition for it.</summary>
        public void SetTrigger(string name) { if (controller != null && controller.triggers.ContainsKey(name)) trigger = name; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetFloat(string name, float value) { floats[name] = value; }

        internal void Step(float dt)
        {
            if (controller == null) return;
            if (!entered)
            {
                Enter();
                return;
            }
            string to = null;
            if (trigger != null) to = controller.triggers[trigger];
            trigger = null;
            bool value;
            foreach (Tuple<string, string, bool, string> t in controller.bools)
                if (to == null && t.Item1 == current.name && bools.TryGetValue(t.Item2, out value) && value == t.Item3) to = t.Item4;
            if (to != null)
            {
                Go(to);
                return;
            }
            stateTime += dt * speed;
            foreach (StateMachineBehaviour b in behaviours[current.name]) b.OnStateUpdate(this, new AnimatorStateInfo(), 0);
            RuntimeAnimatorController.State ended = current;
            if (ended.length <= 0 || stateTime < ended.length) return;
            if (ended.message != null) gameObject.SendMessage(ended.message);
            if (current == ended && ended.next != null) Go(ended.next);
            else stateTime = 0;
        }

        void Go(string name)
        {
            RuntimeAnimatorController before = controller;
            foreach (StateMachineBehaviour b in behaviours[current.name]) b.OnStateExit(this, new AnimatorStateInfo(), 0);
            Release();
            if (controller != before) return;
            current = controller.states.First(s => s.name == name);
            Enter();
        }

        void Enter()
        {
            entered = true;
            stateTime = 0;
            reachChild = current.reach == null ? null : transform.Find(current.reach);
            if (reachChild != null)
            {
                reachHome = reachChild.localPosition;
                reachChild.localPosition = current.reachPosition;
            }
            foreach (StateMachineBehaviour b in behaviours[current.name]) b.OnStateEnter(this, new AnimatorStateInfo(), 0);
        }

        void Release()
        {
            if (reachChild != null) reachChild.localPosition = reachHome;
            reachChild = null;
        }
    }
}
