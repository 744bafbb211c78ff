// Stand-in for Unity's UnityEngine.WWW (the old download class) and the file fetch it shares with
// UnityWebRequest: file:// URIs and plain paths are read for real; there is no network, so an
// http(s) URL fails as a connection error. The read happens on the first poll, so a busy-wait on
// isDone ends without a frame.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Downloads a URL's contents.
    /// </summary>
    public class WWW : IDisposable
    {
        private readonly FileFetch m_fetch;

        /// <summary>
        /// Starts a download of a_url.
        /// </summary>
        public WWW(string a_url)
        {
            m_fetch = new FileFetch(a_url);
        }

        /// <summary>True once the download finished (successfully or not).</summary>
        public bool isDone
        {
            get { return m_fetch.Complete(); }
        }

        /// <summary>The contents as UTF-8 text ("" on failure).</summary>
        public string text
        {
            get
            {
                m_fetch.Complete();
                return m_fetch.m_data == null ? string.Empty : Encoding.UTF8.GetString(m_fetch.m_data);
            }
        }

        /// <summary>The error, or null when the download succeeded.</summary>
        public string error
        {
            get
            {
                m_fetch.Complete();
                return m_fetch.m_error;
            }
        }

        /// <summary>Drops the downloaded data.</summary>
        public void Dispose()
        {
            m_fetch.m_data = null;
        }
    }

    /// <summary>
    /// Reads a file:// URI or a plain path once.
    /// </summary>
    internal sealed class FileFetch
    {
        private readonly string m_url;
        private bool m_isDone;
        internal byte[] m_data;
        internal string m_error;
        internal bool m_isNetworkError;

        public FileFetch(string a_url)
        {
            m_url = a_url ?? string.Empty;
        }

        /// <summary>
        /// Performs the read if not done yet; always true afterwards.
        /// </summary>
        public bool Complete()
        {
            if (m_isDone)
            {
                return true;
            }
            m_isDone = true;
            string path = m_url;
            if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                path = Uri.UnescapeDataString(path.Substring("file://".Length));
            }
            else if (path.Contains("://"))
            {
                m_isNetworkError = true;
                m_error = "Cannot connect to destination host";
                return true;
            }
            try
            {
                m_data = File.ReadAllBytes(path);
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is ArgumentException || exception is NotSupportedException)
            {
                m_isNetworkError = true;
                m_error = "Cannot read " + path + ": " + exception.Message;
            }
            return true;
        }
    }
}
