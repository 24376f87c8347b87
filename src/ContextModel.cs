/// <summary>
/// Plain data holder: a Caption string and an InvalidIndex integer, with no methods.
/// </summary>
public class ContextModel {
	public string Caption;
	public int InvalidIndex;
}
