using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace PriraRen.Util
{
    /// <summary>
    /// Keeps one object of type T as a JSON file under Application.persistentDataPath: the
    /// constructor reads the file back, or starts a new T when there is none; Save writes it.
    /// </summary>
    public class DataFactory<T> where T : class, new()
    {
        private string m_filePath;

        /// <summary>
        /// Loads the data saved under a_fileName, or creates new data when nothing was saved.
        /// </summary>
        public DataFactory(string a_fileName)
        {
            m_filePath = Path.Combine(Application.persistentDataPath, a_fileName + ".json");
            if (File.Exists(m_filePath))
            {
                Data = JsonUtility.FromJson<T>(File.ReadAllText(m_filePath));
            }

            if (Data == null)
            {
                Data = new T();
                IsNew = true;
            }
        }

        /// <summary>
        /// True when nothing was saved before, so the data was created new.
        /// </summary>
        public bool IsNew { get; private set; }

        /// <summary>
        /// The data; changes to it are kept once Save is called.
        /// </summary>
        public T Data { get; set; }

        /// <summary>
        /// Writes the data to its file, indented when a_prettyPrint is true.
        /// </summary>
        public void Save(bool a_prettyPrint)
        {
            string json = JsonUtility.ToJson(Data);
            File.WriteAllText(m_filePath, a_prettyPrint ? JToken.Parse(json).ToString(Formatting.Indented) : json);
        }
    }
}
