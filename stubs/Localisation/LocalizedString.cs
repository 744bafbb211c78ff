// Stand-in for the localisation library's LocalizedString: a term that converts to its text,
// looked up in the shipped Data/localisation.json (a flat term -> text object).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// Holds a localisation term. Converting it to a string (implicitly, with a (string) cast or
    /// with ToString) gives the term's text, or the term itself when the texts have none for it.
    /// </summary>
    [Serializable]
    public struct LocalizedString
    {
        private const string c_textsFileName = "localisation.json";

        private static Dictionary<string, string> s_texts;

        [SerializeField]
        private string m_term;

        /// <summary>
        /// Makes a localised string for a_term.
        /// </summary>
        public LocalizedString(string a_term)
        {
            m_term = a_term;
        }

        /// <summary>
        /// The text of the term, or the term when there is no text for it (null for no term).
        /// </summary>
        public override string ToString()
        {
            if (m_term == null)
            {
                return null;
            }

            string text;
            return GetTexts().TryGetValue(m_term, out text) ? text : m_term;
        }

        /// <summary>
        /// The text of the term.
        /// </summary>
        public static implicit operator string(LocalizedString a_localizedString)
        {
            return a_localizedString.ToString();
        }

        /// <summary>
        /// A localised string holding a_term.
        /// </summary>
        public static implicit operator LocalizedString(string a_term)
        {
            return new LocalizedString(a_term);
        }

        /// <summary>
        /// Reads the shipped texts once; without the file every term stands for itself.
        /// </summary>
        private static Dictionary<string, string> GetTexts()
        {
            if (s_texts == null)
            {
                string path = Path.Combine(AppContext.BaseDirectory, "Data", c_textsFileName);
                s_texts = File.Exists(path)
                    ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path))
                    : new Dictionary<string, string>();
            }

            return s_texts;
        }
    }
}
