/*
 * Bean consumable currency item listed under Currencies/BoosterMachine.
 */
using System;

[Serializable]
public class BoosterMachineConsumable : BeanConsumableGameItem
{
    public override string EditorItemTypeName
    {
        get { return "Currencies/BoosterMachine"; }
    }
}
