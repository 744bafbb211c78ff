/// <summary>
/// The two views of the upgrades panel: vehicle upgrades and cosmetics.
/// </summary>
public enum UpgradeCosmeticsScreen
{
    VEHICLEUPGRADE,
    COSMETICS
}
