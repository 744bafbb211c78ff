/// <summary>
/// One purchase button of the booster machine: how it pays and whether it can be pressed.
/// </summary>
public class BoosterButtonUIDataItem
{
    /// <summary>
    /// How the button pays: Gem, Token or Advert.
    /// </summary>
    public BoosterMachineButtonType ButtonType;

    /// <summary>
    /// True when the button can be pressed.
    /// </summary>
    public bool IsEnabled;
}
