/// <summary>
/// Where a spend or an earn came from. The lower-cased name is sent to analytics, so the names are
/// data. PURCHASE_IAP is the origin GameItemsConfig gives a purchase the store has taken payment
/// for.
/// </summary>
public enum Origin
{
    PURCHASE_BOOSTER,
    SAVE_BOOSTER,
    REFRESH_ORDER,
    CLAIM_LOST_PACKAGE,
    PURCHASE_IAP
}
