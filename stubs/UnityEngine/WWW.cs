// Stand-in for Unity's WWW: reads a file:// address at once (no network).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW
    {
        public readonly string url, error;
        public readonly byte[] bytes = new byte[0];
        public bool isDone { get { return true; } }
        public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }

        public WWW(string url)
        {
            this.url = url;
            // Unity's WWW also downloads http addresses; here they only get this error.
            if (!url.StartsWith("file://")) error = "Only file:// addresses can be read";
            else
                try { bytes = File.ReadAllBytes(url.Substring(7)); }
                catch (Exception e) { error = e.Message; }
        }
    }
}
