/// <summary>
/// The track a VIP reward sits on. VipRewardNonConsumable items store the number, so members keep
/// their values.
/// </summary>
public enum EVipRewardType
{
    Free = 0,
    Vip = 1,
    Depot = 2
}
