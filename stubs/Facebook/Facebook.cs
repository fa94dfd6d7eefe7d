// Stand-in for the Facebook SDK (Facebook.Unity): a local sign-in. Logging in signs a local user in
// with the permissions asked for, sharing answers with no post id, an app request answers a raw
// result naming the request, logging out clears the session. Nothing goes over the network.
// The session is kept in PlayerPrefs (key FBAccessToken), as the SDK keeps its token on the device,
// so it lasts across scenes and a host reset clears it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IShareResult : IResult { string PostId { get; } }
    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }
        IEnumerable<string> To { get; }
    }

    public class AccessToken
    {
        public AccessToken(string userId, IEnumerable<string> permissions)
        {
            UserId = userId;
            Permissions = (permissions ?? Enumerable.Empty<string>()).ToList();
            TokenString = "local-token-" + userId;
        }

        const string Key = "FBAccessToken";

        /// <summary>The signed-in session, or null.</summary>
        public static AccessToken CurrentAccessToken
        {
            get
            {
                string s = UnityEngine.PlayerPrefs.GetString(Key);
                if (string.IsNullOrEmpty(s)) return null;
                string[] parts = s.Split('|');
                return new AccessToken(parts[0], parts.Length > 1 && parts[1] != "" ? parts[1].Split(',') : null);
            }
            internal set
            {
                if (value == null) UnityEngine.PlayerPrefs.DeleteKey(Key);
                else UnityEngine.PlayerPrefs.SetString(Key, value.UserId + "|" + string.Join(",", value.Permissions));
            }
        }
        public string UserId { get; private set; }
        public string TokenString { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }
    }

    public static class FB
    {
        public const string LocalUserId = "local-user";
        static int nextRequest = 1;

        /// <summary>
        /// Always true here, whereas in the Facebook SDK it stays false until FB.Init has finished.
        /// </summary>
        public static bool IsInitialized { get { return true; } }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        /// <summary>
        /// Every permission asked for is granted at once and no login dialog opens, so Error and
        /// Cancelled are never set on the result, unlike the SDK, where the user can cancel.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            var token = new AccessToken(LocalUserId, permissions);
            AccessToken.CurrentAccessToken = token;
            UnityEngine.Debug.Log("Facebook: logged in " + token.UserId + " with " + string.Join(",", token.Permissions));
            callback?.Invoke(new Result
            {
                AccessToken = token,
                RawResult = "{\"user_id\":\"" + token.UserId + "\",\"granted_permissions\":\"" + string.Join(",", token.Permissions) + "\"}"
            });
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            UnityEngine.Debug.Log("Facebook: logged out");
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "",
            Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            UnityEngine.Debug.Log("Facebook: shared " + contentURL + " \"" + contentTitle + "\"");
            // No share dialog opens, and the callback runs at once.
            callback?.Invoke(new Result { RawResult = "{\"posted\":true}" });
        }

        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters,
            IEnumerable<string> excludeIds, int? maxRecipients, string data, string title,
            FacebookDelegate<IAppRequestResult> callback)
        {
            // Request ids count up from 1 within the run, whereas the SDK's ids come from
            // Facebook.
            string id = (nextRequest++).ToString();
            var recipients = (to ?? Enumerable.Empty<string>()).ToList();
            UnityEngine.Debug.Log("Facebook: app request " + id + " \"" + message + "\"");
            callback?.Invoke(new Result
            {
                RequestID = id,
                To = recipients,
                RawResult = "{\"request\":\"" + id + "\",\"to\":[" + string.Join(",", recipients.Select(r => "\"" + r + "\"")) + "]}"
            });
        }

        class Result : ILoginResult, IShareResult, IAppRequestResult
        {
            public string Error { get; set; }
            public bool Cancelled { get; set; }
            public string RawResult { get; set; }
            public AccessToken AccessToken { get; set; }
            public string PostId { get; set; }
            public string RequestID { get; set; }
            public IEnumerable<string> To { get; set; }
        }
    }
}
