// Stand-in for the Unity engine (UnityEngine): WWW (HTTP GET in the background, file reads, the bundle cache). Not Unity's code.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// An http:// or https:// URL is fetched with HttpClient on a worker thread; yield the WWW in a
    /// coroutine (it waits until the download is done). Any other URL (file://, or a plain path) is
    /// read at once.
    /// error is null on success, else the failure ("404 Not Found" for a non-2xx answer, whose
    /// body is still in text). Reading text or assetBundle before the download is done waits for
    /// it.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_client = CreateClient();

        private readonly string m_url;
        private readonly string m_cacheFile;
        private volatile bool m_done;
        private byte[] m_bytes;
        private string m_text;
        private string m_error;
        private Task m_task;
        private AssetBundle m_assetBundle;

        private static HttpClient CreateClient()
        {
            HttpClient client = new HttpClient();
            client.Timeout = TimeSpan.FromSeconds(30);
            return client;
        }

        public WWW(string url) : this(url, null)
        {
        }

        /// <summary>Bytes that arrive without error are also kept in cacheFile, if given.</summary>
        private WWW(string url, string cacheFile)
        {
            m_url = url ?? "";
            m_cacheFile = cacheFile;
            if (m_url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || m_url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                m_task = Task.Run(() => Download());
            }
            else
            {
                ReadFile();
            }
        }

        private void ReadFile()
        {
            string path = m_url;
            if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    path = new Uri(path).LocalPath;
                }
                catch (UriFormatException)
                {
                    path = path.Substring("file://".Length);
                }
            }
            try
            {
                m_bytes = File.ReadAllBytes(path);
                Keep();
            }
            catch (Exception e)
            {
                m_bytes = new byte[0];
                m_error = "Couldn't open file " + path + ": " + e.Message;
            }
            m_done = true;
        }

        private async Task Download()
        {
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, m_url);
                using (HttpResponseMessage response = await s_client.SendAsync(request).ConfigureAwait(false))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    m_bytes = body;
                    if (!response.IsSuccessStatusCode)
                    {
                        m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                Keep();
            }
            catch (Exception e)
            {
                m_bytes = new byte[0];
                m_error = e.InnerException != null ? e.Message + " (" + e.InnerException.Message + ")" : e.Message;
            }
            finally
            {
                m_done = true;
            }
        }

        private void Keep()
        {
            if (m_cacheFile != null && m_error == null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(m_cacheFile));
                File.WriteAllBytes(m_cacheFile, m_bytes);
            }
        }

        private void WaitDone()
        {
            if (!m_done && m_task != null)
            {
                m_task.Wait();
            }
        }

        public override bool keepWaiting
        {
            get { return !m_done; }
        }

        public float progress
        {
            get { return m_done ? 1f : 0f; }
        }

        public string error
        {
            get { return m_done ? m_error : null; }
        }

        public string text
        {
            get
            {
                WaitDone();
                if (m_text == null)
                {
                    m_text = TextAsset.DecodeText(m_bytes);
                }
                return m_text;
            }
        }

        /// <summary>The downloaded bytes opened as an asset bundle (see AssetBundle); null if they are not one.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                WaitDone();
                if (m_assetBundle == null && m_error == null && m_bytes != null)
                {
                    m_assetBundle = AssetBundle.LoadFromMemory(m_bytes);
                }
                return m_assetBundle;
            }
        }

        public void Dispose()
        {
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return LoadFromCacheOrDownload(url, version.ToString());
        }

        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash)
        {
            return LoadFromCacheOrDownload(url, hash.ToString());
        }

        /// <summary>
        /// Unity's cache: the copy kept in PersistentData/Cache/&lt;name&gt;/&lt;version or hash&gt; is read if
        /// there is one, else the url is fetched and kept there. As in Unity, a bundle is known by the
        /// url's file name only, so the same bundle from another root is served from the cache too.
        /// </summary>
        private static WWW LoadFromCacheOrDownload(string url, string key)
        {
            string file = Path.Combine(Application.persistentDataPath, "Cache", Path.GetFileName(url), key);
            return File.Exists(file) ? new WWW(file) : new WWW(url, file);
        }
    }
}
