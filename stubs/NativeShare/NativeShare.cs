// Stand-in for the native share plug-in, which opens the phone's share sheet. There is no share
// sheet here: the share is kept (LastShare) so a test can read what was shared, and logged.
using UnityEngine;

/// <summary>
/// Opens the phone's share sheet.
/// </summary>
public static class NativeShare
{
    /// <summary>
    /// What one Share call handed to the share sheet.
    /// </summary>
    public sealed class ShareData
    {
        /// <summary>The text shared.</summary>
        public string m_body;
        /// <summary>The file shared.</summary>
        public string m_filePath;
        /// <summary>The link shared.</summary>
        public string m_url;
        /// <summary>The subject line.</summary>
        public string m_subject;
        /// <summary>The file's type.</summary>
        public string m_mimeType;
        /// <summary>Whether the app chooser was shown.</summary>
        public bool m_chooser;
        /// <summary>The chooser's title.</summary>
        public string m_chooserText;
    }

    /// <summary>
    /// The last share, or null when nothing has been shared.
    /// </summary>
    public static ShareData LastShare { get; private set; }

    /// <summary>
    /// Shares a_body with the file at a_filePath (of type a_mimeType) and a_url, titled a_subject;
    /// with a_chooser the sheet is titled a_chooserText.
    /// </summary>
    public static void Share(string a_body, string a_filePath, string a_url, string a_subject, string a_mimeType, bool a_chooser, string a_chooserText)
    {
        LastShare = new ShareData
        {
            m_body = a_body,
            m_filePath = a_filePath,
            m_url = a_url,
            m_subject = a_subject,
            m_mimeType = a_mimeType,
            m_chooser = a_chooser,
            m_chooserText = a_chooserText,
        };

        Debug.Log("NativeShare - shared " + a_filePath + " (" + a_mimeType + ")");
    }
}
