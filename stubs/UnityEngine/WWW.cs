// Stand-in for the Unity engine's WWW download: http(s) fetched for real with HttpClient in the
// background, file:// read from disk at once. A coroutine that yields it waits until isDone.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Http and https addresses are fetched on a background task with a 30-second timeout, file
    /// addresses are read in the constructor, and any other scheme fails at once.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly string address;
        byte[] data = new byte[0];
        string err;
        volatile bool done;

        public WWW(string url)
        {
            address = url;
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) Finish(null, "Invalid URL: " + url);
            else if (uri.IsFile) ReadFile(uri.LocalPath);
            else if (uri.Scheme == "http" || uri.Scheme == "https") Task.Run(() => Fetch(uri));
            else Finish(null, "Unsupported protocol: " + uri.Scheme);
        }

        public string url { get { return address; } }
        public bool isDone { get { return done; } }
        /// <summary>Null while running and on success; the failure message (incl. "404 Not Found") otherwise.</summary>
        public string error { get { return done ? err : null; } }
        public byte[] bytes { get { return done ? data : new byte[0]; } }
        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        void ReadFile(string path)
        {
            try { Finish(File.ReadAllBytes(path), null); }
            catch (Exception e) { Finish(null, "Couldn't open file " + path + ": " + e.Message); }
        }

        async Task Fetch(Uri uri)
        {
            try
            {
                using (var response = await http.GetAsync(uri).ConfigureAwait(false))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    Finish(body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
                }
            }
            catch (Exception e) { Finish(null, e.Message); }
        }

        void Finish(byte[] body, string error)
        {
            data = body ?? new byte[0];
            err = error;
            done = true;
        }
    }
}
