// Stand-in for Firebase (Firebase, Firebase.Analytics): analytics events are written to the log as
// "Analytics: <event> <name>=<value> ...". Nothing is sent anywhere.
using System.Globalization;
using System.Linq;

namespace Firebase
{
    /// <summary>The default app; here only so that `using Firebase;` has a namespace to name.</summary>
    public sealed class FirebaseApp
    {
        FirebaseApp() { }
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();
        public string Name { get { return "[DEFAULT]"; } }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        public Parameter(string parameterName, string parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, long parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, double parameterValue) { Name = parameterName; Value = parameterValue; }

        public string Name { get; private set; }
        public object Value { get; private set; }

        public override string ToString() { return Name + "=" + System.Convert.ToString(Value, CultureInfo.InvariantCulture); }
    }

    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) { LogEvent(name, new Parameter[0]); }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            string args = string.Join(" ", (parameters ?? new Parameter[0]).Where(p => p != null).Select(p => p.ToString()));
            UnityEngine.Debug.Log(("Analytics: " + name + " " + args).TrimEnd());
        }
    }
}
