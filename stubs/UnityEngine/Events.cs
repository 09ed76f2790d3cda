// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent with runtime listeners and the
// persistent ones a scene file would hold (UnityEditor.Events.UnityEventTools adds those; Instantiate
// points them at the clone, as Unity does).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal class PersistentCall
        {
            public Delegate call;
            public object[] arguments;
        }

        internal readonly List<PersistentCall> persistent = new List<PersistentCall>();
        internal readonly List<Delegate> runtime = new List<Delegate>();

        public void RemoveAllListeners() { runtime.Clear(); }

        protected void Add(Delegate d) { if (d != null) runtime.Add(d); }
        protected void Remove(Delegate d)
        {
            int i = runtime.FindLastIndex(x => x.Equals(d));
            if (i >= 0) runtime.RemoveAt(i);
        }
        protected void Call(params object[] args)
        {
            var calls = persistent.Select(p => Tuple.Create(p.call, p.arguments ?? args))
                .Concat(runtime.Select(d => Tuple.Create(d, args))).ToList();
            foreach (var c in calls)
            {
                var target = c.Item1.Target as Object;
                if (!ReferenceEquals(target, null) && !target) continue;
                try { c.Item1.DynamicInvoke(c.Item2); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
        }

        internal void AddPersistent(Delegate d, object[] arguments) { persistent.Add(new PersistentCall { call = d, arguments = arguments }); }

        internal UnityEventBase CloneWith(Func<object, object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var p in persistent)
            {
                var d = p.call;
                var t = d.Target == null ? null : map(d.Target);
                copy.persistent.Add(new PersistentCall { call = t == null || ReferenceEquals(t, d.Target) ? d : Delegate.CreateDelegate(d.GetType(), t, d.Method), arguments = p.arguments == null ? null : p.arguments.Select(a => a is UnityEngine.Object ? map(a) : a).ToArray() });
            }
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke() { Call(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void Invoke(T0 arg0) { Call(arg0); }
    }
}

namespace UnityEditor.Events
{
    using UnityEngine.Events;

    /// <summary>Stand-in for the editor's inspector wiring: a listener that a scene file would hold.</summary>
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call) { unityEvent.AddPersistent(call, null); }
        public static void AddVoidPersistentListener(UnityEventBase unityEvent, UnityAction call) { unityEvent.AddPersistent(call, new object[0]); }
        public static void AddIntPersistentListener(UnityEventBase unityEvent, UnityAction<int> call, int argument) { unityEvent.AddPersistent(call, new object[] { argument }); }
        public static void AddBoolPersistentListener(UnityEventBase unityEvent, UnityAction<bool> call, bool argument) { unityEvent.AddPersistent(call, new object[] { argument }); }
        public static void AddStringPersistentListener(UnityEventBase unityEvent, UnityAction<string> call, string argument) { unityEvent.AddPersistent(call, new object[] { argument }); }
    }
}
