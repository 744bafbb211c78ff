using UnityEngine;

/// <summary>
/// Which catalogue items and shop lists the game uses for each purpose (shipped as
/// Data/game_config.json).
/// </summary>
public class ElveDorGameConfig : ScriptableObject
{
    public GCConfigReference GemItems;
    public GCConfigReference CoinItems;
    public GCConfigReference LootItems;
    public GCConfigReference OrderBoardSlotItems;

    public LootTypeItems LootTypeItems;
    public NonConsumableItems NonConsumables;
    public TutorialItems TutorialItems;

    public GCGameItemReference StarterBundle;
    public GCGameItemReference SpenderBundle;
    public GCGameItemReference VIPBundle;

    public GCGameItemReference LostPackage;
    public GCGameItemReference LostPackageSlot;
    public GCGameItemReference BoosterTokenConsumable;
    public GCGameItemReference LootRewardBundleItem;
    public GCGameItemReference PowerupRewardBundleItem;
}
