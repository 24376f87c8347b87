public partial class BattleController : GameScreen2, IStateNotifier
{
    /// <summary>
    /// Writes partId into one field of Character.Current chosen by slot; any slot other than 0, 1
    /// or 2 only logs the message.
    /// </summary>
    public void ApplyClothes(short partId, int slot)
    {
        GameHelper.LogDebugMessage("set clothes " + partId.ToString());
        if (slot == 0)
        {
            Character.Current.BackLimbIndex = partId;
        }
        if (slot == 1)
        {
            Character.Current.BodyPartId = partId;
        }
        if (slot == 2)
        {
            // Slot 2 stores the part id in Damage.
            Character.Current.Damage = partId;
        }
    }
}
