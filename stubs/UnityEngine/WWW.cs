// Stand-in for Unity's WWW download (no Unity here): an HTTP GET through HttpClient, which follows http_proxy, or a file:// read, run on a task.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        volatile bool done;
        byte[] data = new byte[0];
        string failure;
        static int pending;
        // How many downloads are under way (the host waits for them as a user would).
        public static int Pending { get { return pending; } }

        public WWW(string url)
        {
            System.Threading.Interlocked.Increment(ref pending);
            System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    var uri = new Uri(url);
                    if (uri.IsFile)
                        data = File.ReadAllBytes(uri.LocalPath);
                    else
                        using (var client = new HttpClient())
                        using (var response = await client.GetAsync(uri))
                        {
                            data = await response.Content.ReadAsByteArrayAsync();
                            if (!response.IsSuccessStatusCode)
                                failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                }
                catch (Exception e)
                {
                    failure = e.Message;
                }
                done = true;
                System.Threading.Interlocked.Decrement(ref pending);
            });
        }

        public string error { get { return done ? failure : null; } }
        public string text { get { return done ? Encoding.UTF8.GetString(data) : string.Empty; } }
        public override bool keepWaiting { get { return !done; } }

        // Nothing native to free here: the client that fetched the data is disposed when the download ends.
        public void Dispose() { }

        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s).Replace("%20", "+");
        }
    }
}
