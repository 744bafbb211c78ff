// Stand-in for the Argo cloud-save SDK's models: the game's part of a cloud-save user.
using System;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// The game's data saved in the cloud: the player's items and player data.
    /// </summary>
    [Serializable]
    public class GameData : BaseModel
    {
        /// <summary>
        /// The player's items.
        /// </summary>
        public UserItemsData UserItemsData;

        /// <summary>
        /// The player's progress.
        /// </summary>
        public GamePlayerData GamePlayerData;
    }
}
