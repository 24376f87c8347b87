/*
 * Holds eight option constants covering 0 to 7, each equal to its name's number although declared
 * out of order.
 */
using UnityEngine;
public class OptionIndexes {
	public const int Option2 = 2;
	public const int Option1 = 1;
	public const int Option4 = 4;
	public const int Option7 = 7;
	public const int Option0 = 0;
	public const int Option3 = 3;
	public const int Option6 = 6;
	public const int Option5 = 5;
}
