/*
 * Unit tests check that the `Strings` table members return their own names, that
 * `LifecycleHooks.OnRollback` prints its argument to the console, and that the `GameHelper` math
 * helpers give absolute values and integer square roots. They also check that `ChatEntry.Show`
 * adds entries to one shared list, newest first.
 */
using System;
using System.IO;
using Xunit;

public class TablesTests
{
	[Fact]
	public void StringsGiveTheirOwnNames()
	{
		Assert.Equal("About", Strings.About());
		Assert.Equal("ButtonTextA", Strings.ButtonTextA);
		Assert.Equal(new[] { "ChatRow" }, Strings.ChatRow());
		Assert.Equal(new[] { "LabelSetA", string.Empty }, Strings.LabelSetA);
		Assert.Equal("FOODENAACKI", Strings.FOODENAACKI()[1]);
		// `KCKNBDBPJOM` must have at least one entry for each of `ItemInfo2.KindCategories`.
		Assert.True(Strings.KCKNBDBPJOM().Length >= ItemInfo2.KindCategories.Length);
	}

	[Fact]
	public void LifecycleHooksWriteThroughDebugLog()
	{
		TextWriter old = Console.Out;
		StringWriter sw = new StringWriter();
		Console.SetOut(sw);
		// `Console.Out` is put back in `finally`, so later tests still write to the real console
		// even if the hook throws.
		try { LifecycleHooks.OnRollback("tables-hook"); } finally { Console.SetOut(old); }
		Assert.Contains("tables-hook", sw.ToString());
	}

	[Theory]
	[InlineData(-7, 7)]
	[InlineData(0, 0)]
	[InlineData(9, 9)]
	public void AbsoluteValue(int value, int expected)
	{
		Assert.Equal(expected, GameHelper.AbsoluteValueB(value));
	}

	[Fact]
	public void IntegerSqrtIsWithinOneOfTheRoot()
	{
		for (int v = 0; v < 100000; v++)
		{
			Assert.InRange(GameHelper.IntegerSqrtB(v) - (int)Math.Sqrt(v), -1, 1);
		}
		Assert.Equal(0, GameHelper.IntegerSqrtB(-5));
		Assert.Equal(5, GameHelper.IntegerSqrtB(3 * 3 + 4 * 4));
	}

	[Fact]
	public void ChatEntriesShowNewestFirstInOneList()
	{
		// `AllEntries` is shared static state, so it is cleared first to keep entries from other
		// tests out of the count.
		ChatEntry.AllEntries.ResetList();
		ChatEntry a = new ChatEntry(), b = new ChatEntry(), c = new ChatEntry();
		ChatEntry.Show(a, 0, false);
		ChatEntry.Show(b, 3, false);
		ChatEntry.Show(c, 0, false);
		// Showing a, then b, then c gives the order [c, b, a], even though b was shown with 3
		// instead of 0.
		Assert.Same(c, ChatEntry.AllEntries.ReadAt(0));
		Assert.Same(a, ChatEntry.AllEntries.ReadAt(2));
		Assert.Equal(3, ChatEntry.AllEntries.LengthOrZero());
	}
}
