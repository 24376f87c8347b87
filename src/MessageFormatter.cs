/// <summary>
/// Fills the '#' in a sheet entry's label with Position or with a signed Extra.
/// </summary>
public class MessageFormatter {
	public int Position;

	public byte Flags;

	public ItemInfo Payload;

	public int Extra;

	public bool IsReady;

	public MessageFormatter()
	{
		IsReady = false;
	}

	public MessageFormatter(sbyte sheetIndex, int position)
	{
		this.Position = position;
		Payload = GameplayScreen.SpriteSheets[sheetIndex];
	}

	// The option label holds '#' where its value goes.
	public string FormatHashSign()
	{
		return Payload.Label.Replace("#", Position.ToString());
	}

	public string FormatPlusHashSigned()
	{
		// Only positive values get a '+'; negatives keep their own minus, so 3 gives "+3", -2
		// gives "-2", 0 gives "0".
		return Payload.Label.Replace("#", (Extra > 0 ? "+" : string.Empty) + Extra);
	}

	public string FormatPipeOneOne()
	{
		return "|1|1|" + FormatHashSign();
	}
}
