// Stand-in for the time server NetworkTimer asks: a loopback HTTP server answering, as that one does,
// "0=" and the Unix time in milliseconds. The example and tests start it and point NETWORK_TIME_URL here.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace TimeServer
{
    public class LocalTimeServer : IDisposable
    {
        private readonly HttpListener m_Listener = new HttpListener();

        public string url { get; private set; }

        public LocalTimeServer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            url = "http://127.0.0.1:" + port + "/";
            m_Listener.Prefixes.Add(url);
            m_Listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await m_Listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                byte[] body = Encoding.UTF8.GetBytes("0=" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            m_Listener.Close();
        }
    }
}
