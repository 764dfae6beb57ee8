// Stand-in for Unity's UnityWebRequest: a real HTTP GET through HttpClient, yieldable in a coroutine.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>What a coroutine yields to wait for a request; Host's frame waits until it is done.</summary>
    public class AsyncOperation
    {
        internal Task m_Task;

        public bool isDone
        {
            get { return m_Task.IsCompleted; }
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        private readonly string m_Url;
        private AsyncOperation m_Operation;

        public int timeout;
        public long responseCode { get; private set; }
        public bool isNetworkError { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        private UnityWebRequest(string url)
        {
            m_Url = url;
        }

        public static UnityWebRequest Get(string url)
        {
            return new UnityWebRequest(url);
        }

        public bool isDone
        {
            get { return m_Operation != null && m_Operation.isDone; }
        }

        /// <summary>Fetch disposes its client when the reply is read, so nothing is left to release.</summary>
        public void Dispose()
        {
        }

        public AsyncOperation Send()
        {
            m_Operation = new AsyncOperation { m_Task = Fetch() };
            return m_Operation;
        }

        private async Task Fetch()
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    if (timeout > 0)
                    {
                        client.Timeout = TimeSpan.FromSeconds(timeout);
                    }
                    HttpResponseMessage reply = await client.GetAsync(m_Url).ConfigureAwait(false);
                    responseCode = (long)reply.StatusCode;
                    downloadHandler.text = await reply.Content.ReadAsStringAsync().ConfigureAwait(false);
                }
            }
            catch (Exception)
            {
                isNetworkError = true;
            }
        }
    }
}
