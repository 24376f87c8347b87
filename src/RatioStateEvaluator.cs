/// <summary>
/// Holds signed-byte values, a label array, two integers and three strings as public fields, with
/// no logic of its own.
/// </summary>
public class RatioStateEvaluator
{
	public sbyte Alpha;

	public sbyte Numerator;

	public sbyte Offset;

	public sbyte Beta;

	public string[] Labels;

	public sbyte Gamma;

	public sbyte Delta;

	public int State;

	public int Level;

	public string Name = string.Empty;

	public string Description = string.Empty;

	public string Tag = string.Empty;

	public RatioStateEvaluator()
	{
	}

	/// <summary>
	/// Sets only these four fields; Beta, Delta, State and Level stay zero and Labels stays null
	/// until assigned.
	/// </summary>
	public RatioStateEvaluator(sbyte alpha, sbyte numerator, sbyte offset, sbyte gamma)
	{
		Alpha = alpha;
		Numerator = numerator;
		Offset = offset;
		Gamma = gamma;
	}
}
