/// <summary>
/// A plain, mutable pair of a column index and a row index.
/// </summary>
internal class GridCell
{
	public int Column;

	public int Row;
}
