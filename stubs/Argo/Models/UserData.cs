// Stand-in for the Argo cloud-save SDK's models: the account part of a cloud-save user (the game
// stores nothing in it).
using System;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// The account data of a cloud-save user.
    /// </summary>
    [Serializable]
    public class UserData : BaseModel
    {
    }
}
