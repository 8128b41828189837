using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace NetworkCheck.Tests
{
    /// <summary>
    /// The help desk for one test: an HttpListener made the program's proxy, so the program's own URLs
    /// reach it. Each request is kept as its query; Answer gives the reply, null for an error (500).
    /// </summary>
    sealed class HelpDesk : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly IWebProxy oldProxy = WebRequest.DefaultWebProxy;
        readonly List<NameValueCollection> requests = new List<NameValueCollection>();
        public Func<NameValueCollection, string> Answer = query => "true";

        public HelpDesk()
        {
            int port = FreePort();
            // Mono matches the prefix against the host of the URL asked for, which a proxy gets whole.
            listener.Prefixes.Add(string.Format("http://*:{0}/", port));
            listener.Start();
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        void Serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    string url = context.Request.RawUrl;
                    NameValueCollection query = HttpUtility.ParseQueryString(url.Substring(url.IndexOf('?') + 1));
                    string answer = Answer(query);
                    byte[] body = Encoding.UTF8.GetBytes(answer ?? "");
                    context.Response.StatusCode = answer == null ? 500 : 200;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                    lock (requests)
                    {
                        requests.Add(query);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public int Count
        {
            get { lock (requests) return requests.Count; }
        }

        /// <summary>
        /// Takes the first request for the method (that matches), waiting up to 30 seconds for it.
        /// </summary>
        public NameValueCollection Next(string method, Func<NameValueCollection, bool> match = null)
        {
            NameValueCollection found = null;
            Until(() =>
            {
                lock (requests)
                {
                    found = requests.Find(query => query["method"] == method && (match == null || match(query)));
                    return found != null && requests.Remove(found);
                }
            }, 300, "no " + method + " request");
            return found;
        }

        /// <summary>
        /// Waits for the condition, 100 ms a try; throws when the tries run out.
        /// </summary>
        public static void Until(Func<bool> condition, int tries = 100, string what = "not yet")
        {
            for (int i = 0; !condition(); i++)
            {
                if (i == tries)
                {
                    throw new TimeoutException(what);
                }
                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = oldProxy;
            listener.Close();
        }
    }
}
