using Normeno.SDK.Argo.Models;
using UnityEngine;

namespace PriraRen.ArgoConfig
{
    /// <summary>
    /// Moves the game's data between the device and the cloud-save user object. The cloud-save
    /// manager calls it when it uploads and when the player picks the cloud copy.
    /// </summary>
    public abstract class AbstractArgoDataHelper : MonoBehaviour
    {
        /// <summary>
        /// Fills a_user with the data held on the device.
        /// </summary>
        public abstract void LoadLocalDataIntoUserObject(UserV3 a_user);

        /// <summary>
        /// Replaces the data held on the device with a_user's.
        /// </summary>
        public abstract void SetDataFromCloud(UserV3 a_user);
    }
}
