/// <summary>
/// This is a plain data record. Tags, Gold and Experience are not set by the constructor and stay
/// null or 0.
/// </summary>
public class CharacterProfile {
    public short Id;
    public sbyte Stars;
    public sbyte Tier;
    public string Name;
    public string[] Tags;
    public string Description;
    public sbyte Rarity;
    public short Cost;
    public short Power;
    public bool IsLocked;
    public int Gold;
    public int Experience;
    public int Health;
    public int Kind, IconId, RequiredLevel, BonusValue;

    /// <summary>
    /// Id comes from level and IsLocked from stopallLong. Every other argument maps to the field
    /// of the same name.
    /// </summary>
    public CharacterProfile(short level, sbyte Stars, sbyte Tier, string Name, string Description, sbyte Rarity, int Health, short Cost, short Power, bool stopallLong) {
        Id = level;
        this.Stars = Stars;
        this.Tier = Tier;
        this.Name = Name;
        this.Description = Description;
        this.Rarity = Rarity;
        this.Health = Health;
        this.Cost = Cost;
        this.Power = Power;
        this.IsLocked = stopallLong;
    }
}
