// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent and UnityAction.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<Delegate> calls = new();

        /// Instantiate's copy: listeners on objects of the copied tree call their copies.
        internal UnityEventBase Copy(Func<object, object> map)
        {
            var e = (UnityEventBase)MemberwiseClone();
            // Runtime listeners are carried into the copy here; in Unity only the persistent ones
            // set in the Inspector survive Instantiate.
            e.calls = calls.Select(d => d.Target is Object t && map(t) is var n && !ReferenceEquals(n, t) ? Delegate.CreateDelegate(d.GetType(), n, d.Method) : d).ToList();
            return e;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in calls.ToArray()) c(arg0); }
    }
}
