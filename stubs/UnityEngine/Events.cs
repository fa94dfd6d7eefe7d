// Stand-in for the Unity engine's events: UnityAction delegates and UnityEvent with runtime listeners
// and persistent (inspector-style) calls that Instantiate retargets to the clone.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>One persistent call: a method name on a target, with an optional fixed argument.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        public object arg;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        // Serialized, so Instantiate deep-copies it and points targets inside the clone at the clone.
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();

        /// <summary>Host-side: adds a call as if wired in the inspector (method looked up by name on target).</summary>
        public void AddPersistentListener(Object target, string method, object arg = null)
        {
            if (persistentCalls == null) persistentCalls = new List<PersistentCall>();
            persistentCalls.Add(new PersistentCall { target = target, method = method, arg = arg });
        }

        protected void InvokePersistent(bool hasValue, object value)
        {
            if (persistentCalls == null) return;
            foreach (var call in persistentCalls.ToArray())
            {
                // A destroyed or missing target is skipped, as Unity does.
                if (call == null || call.target == null || string.IsNullOrEmpty(call.method)) continue;
                bool withArg = call.arg != null || hasValue;
                object a = call.arg ?? (hasValue ? value : null);
                MethodInfo m = FindMethod(call.target.GetType(), call.method, a, withArg);
                if (m == null) throw new MissingMethodException(call.target.GetType().Name, call.method);
                var ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { Convert(a, ps[0].ParameterType) };
                try { m.Invoke(call.target, args); }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        static object Convert(object a, Type t)
        {
            if (a == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(a)) return a;
            return System.Convert.ChangeType(a, t, System.Globalization.CultureInfo.InvariantCulture);
        }

        // Instance method by name, public or not, on the type or its bases; prefers the overload
        // whose single parameter fits the argument when there is one, else the parameterless one.
        static MethodInfo FindMethod(Type type, string name, object arg, bool withArg)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            MethodInfo none = null, fits = null, one = null;
            for (Type t = type; t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    var ps = m.GetParameters();
                    if (ps.Length == 0) none ??= m;
                    else if (ps.Length == 1)
                    {
                        one ??= m;
                        if (arg != null && ps[0].ParameterType.IsInstanceOfType(arg)) fits ??= m;
                    }
                }
            return withArg ? fits ?? one ?? none : none ?? fits ?? one;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] List<UnityAction> calls;

        public void AddListener(UnityAction call) { (calls ??= new List<UnityAction>()).Add(call); }
        public void RemoveListener(UnityAction call) { calls?.RemoveAll(c => c == call); }
        public void RemoveAllListeners() { calls?.Clear(); }

        public void Invoke()
        {
            InvokePersistent(false, null);
            if (calls == null) return;
            foreach (var c in calls.ToArray()) c();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] List<UnityAction<T0>> calls;

        public void AddListener(UnityAction<T0> call) { (calls ??= new List<UnityAction<T0>>()).Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls?.RemoveAll(c => c == call); }
        public void RemoveAllListeners() { calls?.Clear(); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(true, arg0);
            if (calls == null) return;
            foreach (var c in calls.ToArray()) c(arg0);
        }
    }
}
