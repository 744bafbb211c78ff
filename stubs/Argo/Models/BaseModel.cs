// Stand-in for the Argo cloud-save SDK's models: the base of every model sent to the server.
using System;
using UnityEngine;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// A model that can be copied.
    /// </summary>
    [Serializable]
    public class BaseModel
    {
        /// <summary>
        /// A deep copy of this model as a T, made by a JSON round trip (serialized fields only).
        /// </summary>
        public T Clone<T>()
        {
            return JsonUtility.FromJson<T>(JsonUtility.ToJson(this));
        }
    }
}
