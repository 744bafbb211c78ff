// Stand-in for Unity's UnityEngine.Networking: UnityWebRequest (Get and asset bundle requests read
// file:// URIs and plain paths; the read happens on the first poll of isDone, so a busy-wait ends
// without a frame while a yielded SendWebRequest resumes on the next frame), DownloadHandler,
// DownloadHandlerAssetBundle (parses the stand-in bundle format, see AssetBundle.cs, checking the
// CRC-32 of the file when one is given), UnityWebRequestAssetBundle and UnityWebRequestAsyncOperation.
using System;
using System.Text;

namespace UnityEngine.Networking
{
    /// <summary>
    /// A request for a URL.
    /// </summary>
    public class UnityWebRequest : IDisposable
    {
        internal readonly string m_uri;
        private readonly FileFetch m_fetch;
        private readonly DownloadHandler m_downloadHandler;
        private bool m_isSent;
        private bool m_isProcessed;
        private string m_processingError;

        private UnityWebRequest(string a_uri, DownloadHandler a_downloadHandler)
        {
            m_uri = a_uri ?? string.Empty;
            m_fetch = new FileFetch(a_uri);
            m_downloadHandler = a_downloadHandler;
            m_downloadHandler.m_request = this;
        }

        /// <summary>
        /// A GET request whose text is read through downloadHandler.
        /// </summary>
        public static UnityWebRequest Get(string a_uri)
        {
            return new UnityWebRequest(a_uri, new DownloadHandler());
        }

        internal static UnityWebRequest CreateAssetBundleRequest(string a_uri, uint a_crc)
        {
            return new UnityWebRequest(a_uri, new DownloadHandlerAssetBundle(a_crc));
        }

        /// <summary>
        /// Sends the request; yield the result in a coroutine to wait for it.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            m_isSent = true;
            return new UnityWebRequestAsyncOperation(this);
        }

        /// <summary>True once a sent request has finished.</summary>
        public bool isDone
        {
            get { return Complete(); }
        }

        /// <summary>True when the file could not be read (or the host reached).</summary>
        public bool isNetworkError
        {
            get { return Complete() && m_fetch.m_isNetworkError; }
        }

        /// <summary>True for an HTTP error status (none for files).</summary>
        public bool isHttpError
        {
            get { return false; }
        }

        /// <summary>The error, or null.</summary>
        public string error
        {
            get
            {
                Complete();
                return m_fetch.m_error ?? m_processingError;
            }
        }

        /// <summary>0 until done, then 1.</summary>
        public float downloadProgress
        {
            get { return m_isSent && Complete() ? 1f : 0f; }
        }

        /// <summary>The handler holding the received data.</summary>
        public DownloadHandler downloadHandler
        {
            get { return m_downloadHandler; }
        }

        internal byte[] data
        {
            get { return Complete() ? m_fetch.m_data : null; }
        }

        /// <summary>Drops the received data.</summary>
        public void Dispose()
        {
            m_fetch.m_data = null;
        }

        private bool Complete()
        {
            if (!m_isSent)
            {
                return false;
            }
            m_fetch.Complete();
            if (!m_isProcessed)
            {
                m_isProcessed = true;
                if (m_fetch.m_error == null)
                {
                    m_processingError = m_downloadHandler.Process(m_fetch.m_data);
                }
            }
            return true;
        }
    }

    /// <summary>
    /// The progress of a sent request.
    /// </summary>
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private readonly UnityWebRequest m_request;

        internal UnityWebRequestAsyncOperation(UnityWebRequest a_request)
        {
            m_request = a_request;
        }

        /// <summary>True once the request has finished.</summary>
        public override bool isDone
        {
            get { return m_request.isDone; }
        }
    }

    /// <summary>
    /// Receives a request's data.
    /// </summary>
    public class DownloadHandler
    {
        internal UnityWebRequest m_request;

        internal DownloadHandler()
        {
        }

        /// <summary>The data as UTF-8 text (null when nothing was received).</summary>
        public string text
        {
            get
            {
                byte[] data = m_request.data;
                return data == null ? null : Encoding.UTF8.GetString(data);
            }
        }

        /// <summary>
        /// Handles the received bytes; returns an error or null.
        /// </summary>
        internal virtual string Process(byte[] a_data)
        {
            return null;
        }
    }

    /// <summary>
    /// Receives an asset bundle.
    /// </summary>
    public class DownloadHandlerAssetBundle : DownloadHandler
    {
        private readonly uint m_crc;
        private AssetBundle m_bundle;

        internal DownloadHandlerAssetBundle(uint a_crc)
        {
            m_crc = a_crc;
        }

        /// <summary>
        /// The request's bundle, or null when it failed.
        /// </summary>
        public static AssetBundle GetContent(UnityWebRequest a_request)
        {
            var handler = a_request.downloadHandler as DownloadHandlerAssetBundle;
            if (handler == null || !a_request.isDone || a_request.error != null)
            {
                return null;
            }
            return handler.m_bundle;
        }

        internal override string Process(byte[] a_data)
        {
            if (m_crc != 0)
            {
                uint crc = Crc32.Compute(a_data);
                if (crc != m_crc)
                {
                    return "CRC Mismatch. Provided " + m_crc + ", calculated " + crc + " from data.";
                }
            }
            AssetBundle.BundleDocument document;
            try
            {
                document = JsonUtility.FromJson<AssetBundle.BundleDocument>(Encoding.UTF8.GetString(a_data));
            }
            catch (Exception exception)
            {
                return "Failed to read the asset bundle: " + exception.Message;
            }
            if (document == null)
            {
                return "Failed to read the asset bundle: empty file.";
            }
            m_bundle = new AssetBundle(System.IO.Path.GetFileName(m_request.m_uri), document);
            return null;
        }
    }

    /// <summary>
    /// Creates asset bundle requests.
    /// </summary>
    public static class UnityWebRequestAssetBundle
    {
        /// <summary>
        /// A request for a bundle; with a_crc != 0 the file's CRC-32 must match.
        /// </summary>
        public static UnityWebRequest GetAssetBundle(string a_uri, Hash128 a_hash, uint a_crc)
        {
            return UnityWebRequest.CreateAssetBundleRequest(a_uri, a_crc);
        }
    }
}
