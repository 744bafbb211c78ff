/*
 * Moves game data between the local services and an Argo UserV3. LoadLocalDataIntoUserObject gives
 * the user new GameData and UserData, then fills the game data with Clone results of the local
 * item and player data. SetDataFromCloud does the reverse with Clone results and saves each
 * service after its data is set.
 */
using UnityEngine;
using Normeno.SDK.Argo.Models;

namespace PriraRen.ArgoConfig
{
    public class ArgoDataHelperBean : AbstractArgoDataHelper
    {
        [SerializeField]
        private GameConfigService m_gameConfigService = null;

        [SerializeField]
        private GamePlayerService m_gamePlayerService = null;

        public override void LoadLocalDataIntoUserObject(UserV3 a_user)
        {
            // Any existing gameData and userData on the user are replaced; userData is left as
            // newly constructed.
            a_user.gameData = new GameData();
            a_user.userData = new UserData();

            a_user.gameData.UserItemsData = m_gameConfigService.GameItemConfig.GetData().Clone<UserItemsData>();
            a_user.gameData.GamePlayerData = m_gamePlayerService.Data.Clone<GamePlayerData>();
        }

        public override void SetDataFromCloud(UserV3 a_user)
        {
            m_gameConfigService.GameItemConfig.SetData(a_user.gameData.UserItemsData.Clone<UserItemsData>());
            // The item config is saved right after its data is replaced, and the player service
            // after its own, so both stores hold the cloud values.
            m_gameConfigService.GameItemConfig.Save(false);

            m_gamePlayerService.Data = a_user.gameData.GamePlayerData.Clone<GamePlayerData>();
            m_gamePlayerService.Save();
        }
    }
}
