// Stand-in for the Argo cloud-save SDK's models: a cloud-save user as the server keeps it.
using System;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// A cloud-save user: the game's data and the account data.
    /// </summary>
    [Serializable]
    public class UserV3 : BaseModel
    {
        /// <summary>
        /// The game's data.
        /// </summary>
        public GameData gameData;

        /// <summary>
        /// The account data.
        /// </summary>
        public UserData userData;
    }
}
