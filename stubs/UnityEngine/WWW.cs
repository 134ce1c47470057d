// Stand-in for UnityEngine.WWW: a real HTTP GET (HttpClient, 10 s timeout) or a file:// read, done in the background.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task m_Task;
        byte[] m_Bytes;
        string m_Error;
        Texture2D m_Texture;

        public WWW(string url)
        {
            this.url = url;
            m_Task = Task.Run(() => Fetch(url));
        }

        public string url { get; }
        public string error { get { Wait(); return m_Error; } }
        public string text { get { Wait(); return m_Bytes == null ? "" : Encoding.UTF8.GetString(m_Bytes); } }

        // Size from a PNG's IHDR; any other content gives Unity's 8 x 8 placeholder.
        public Texture2D texture
        {
            get
            {
                if (m_Texture != null) return m_Texture;
                Wait();
                byte[] b = m_Bytes ?? new byte[0];
                bool png = b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G' && Encoding.ASCII.GetString(b, 12, 4) == "IHDR";
                m_Texture = png ? new Texture2D(BigEndian(b, 16), BigEndian(b, 20)) : new Texture2D(8, 8);
                m_Texture.name = url;
                return m_Texture;
            }
        }

        public void Dispose() { }

        internal bool DoneWithin(float seconds)
        {
            try { return m_Task.Wait(TimeSpan.FromSeconds(seconds)); } catch (AggregateException) { return true; }
        }

        // Unity blocks when a result is read before it is done.
        void Wait()
        {
            try { m_Task.Wait(); } catch (AggregateException) { }
        }

        static int BigEndian(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];

        async Task Fetch(string u)
        {
            try
            {
                if (u.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    m_Bytes = await File.ReadAllBytesAsync(new Uri(u).LocalPath);
                    return;
                }
                using HttpResponseMessage r = await s_Client.GetAsync(u);
                m_Bytes = await r.Content.ReadAsByteArrayAsync();
                if (!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (Exception e)
            {
                m_Error = e is TaskCanceledException ? "Request timeout" : e.Message;
            }
        }
    }
}
