/// <summary>
/// Data holder for one actor's stats and texts; Title, Subtitle and Notes start empty and Morale
/// starts at 50.
/// </summary>
public class ActorRecord
{
	public int Id;

	public int Attack;

	public int Defense;

	public string Name;

	public int Hp;

	public int MaxHp;

	public int Speed;

	public string Summary;

	public int Experience;

	public sbyte Rank;

	public string Title = string.Empty;

	public string Subtitle = string.Empty;

	public string Notes = string.Empty;

	public int Morale = 50;

	public int Count, RoleLevel;
}
