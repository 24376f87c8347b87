/*
 * Defines twenty-one integer constants, Code0 through Code20, each equal to the number in its
 * name, so the values run from 0 to 20 with no gaps or repeats.
 */
using UnityEngine;
public class NumberedCodes {
	public const int Code0 = 0;
	public const int Code1 = 1;
	public const int Code2 = 2;
	public const int Code3 = 3;
	public const int Code4 = 4;
	public const int Code5 = 5;
	public const int Code6 = 6;
	public const int Code7 = 7;
	public const int Code8 = 8;
	public const int Code9 = 9;
	public const int Code10 = 10;
	public const int Code11 = 11;
	public const int Code12 = 12;
	public const int Code13 = 13;
	public const int Code14 = 14;
	public const int Code15 = 15;
	public const int Code16 = 16;
	public const int Code17 = 17;
	public const int Code18 = 18;
	public const int Code19 = 19;
	/// <summary>
	/// Code20 holds the highest value here, 20.
	/// </summary>
	public const int Code20 = 20;
}
