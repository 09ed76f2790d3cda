// Stand-in for the Unity engine (UnityEngine): Behaviour, MonoBehaviour, coroutines and the yield
// instructions. Engine runs them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool enabledValue = true;
        internal bool awoken, awaking, started, running;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (go != null && awoken && go.activeInHierarchy) Engine.EnabledChanged(this, value);
            }
        }

        public bool isActiveAndEnabled { get { return enabledValue && go != null && go.activeInHierarchy; } }

        internal void SetEnabledRaw(bool value) { enabledValue = value; }
        internal virtual void EngineEnabled() { }
        internal virtual void EngineDisabled() { }
        internal virtual void EngineUpdate() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Engine.InvokeEntry> invokes = new List<Engine.InvokeEntry>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (go == null || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Step(Engine.Phase.Immediate);
            return co;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1) ?? Engine.FindMethod(GetType(), methodName, 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var args = m.GetParameters().Length == 0 ? null : new[] { value };
            var co = StartCoroutine((IEnumerator)m.Invoke(this, args));
            if (co != null) co.methodName = methodName;
            return co;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in coroutines.ToArray()) if (c.root == routine) c.Stop();
        }
        public void StopCoroutine(string methodName)
        {
            foreach (var c in coroutines.ToArray()) if (c.methodName == methodName) c.Stop();
        }
        public void StopAllCoroutines() { foreach (var c in coroutines.ToArray()) c.Stop(); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;
        float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        bool Ready(Engine.Phase phase)
        {
            switch (waitFor)
            {
                case null: return phase == Engine.Phase.Update;
                case WaitForSeconds _: return phase == Engine.Phase.Update && Time.time >= resumeAt;
                case WaitForFixedUpdate _: return phase == Engine.Phase.Fixed;
                case WaitForEndOfFrame _: return phase == Engine.Phase.EndOfFrame;
                case Coroutine other: return phase == Engine.Phase.Update && other.done;
                case AsyncOperation op: return phase == Engine.Phase.Update && op.isDone;
                default: return phase == Engine.Phase.Update;
            }
        }

        internal void Step(Engine.Phase phase)
        {
            if (done) return;
            if (phase != Engine.Phase.Immediate && !Ready(phase)) return;
            while (stack.Count > 0)
            {
                if (done || owner.destroyed) { Stop(); return; }
                var top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (done) return;
                if (!moved) { stack.Pop(); continue; }
                var cur = top.Current;
                if (cur is IEnumerator nested) { stack.Push(nested); continue; }
                waitFor = cur;
                if (cur is WaitForSeconds ws) resumeAt = Time.time + ws.seconds;
                return;
            }
            Stop();
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime;
        float until = -1f;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0f) until = Time.unscaledTime + waitTime;
                if (Time.unscaledTime < until) return true;
                until = -1f;
                return false;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool activated;
        internal float loadProgress;
        public bool allowSceneActivation = true;
        public float progress { get { return activated ? 1f : loadProgress; } }
        public bool isDone { get { return activated; } }
        internal void Complete() { activated = true; }
    }
}
