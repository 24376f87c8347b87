/// <summary>
/// Maps a small integer index to display text, one static resolver per table. In every resolver
/// index 0 returns GetPrimaryText or GetSecondaryText, and most map one other index to GetExtraText
/// or GetDetailText; any index without a match, including negatives, returns string.Empty. Several
/// resolvers call GetFallbackText for index 1 without returning its value and then fall through to
/// the later check. The instance fields at the end are not read or written by the resolvers.
/// </summary>
public class TextLookup
{
	/// <summary>
	/// Index 0 gives primary text and 4 extra text; 1 calls GetFallbackText, drops its value and
	/// returns empty.
	/// </summary>
	public static string ResolveText01(int index)
	{
		switch (index)
		{
			case 0:
				return Strings.GetPrimaryText();
			case 1:
				Strings.GetFallbackText();
				break;
		}
		if (index == 4)
		{
			return Strings.GetExtraText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives secondary text, 7 detail text.
	/// </summary>
	public static string ResolveText02(int index)
	{
		if (index == 0)
		{
			return Strings.GetSecondaryText();
		}
		if (index == 7)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives primary text, 5 extra text.
	/// </summary>
	public static string ResolveText03(int index)
	{
		if (index == 0)
		{
			return Strings.GetPrimaryText();
		}
		if (index == 5)
		{
			return Strings.GetExtraText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives primary text, 3 extra text.
	/// </summary>
	public static string ResolveText04(int index)
	{
		if (index == 0)
		{
			return Strings.GetPrimaryText();
		}
		if (index == 3)
		{
			return Strings.GetExtraText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Same mapping as ResolveText04.
	/// </summary>
	public static string ResolveText05(int index)
	{
		if (index == 0)
		{
			return Strings.GetPrimaryText();
		}
		if (index == 3)
		{
			return Strings.GetExtraText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives secondary text, 7 extra text; 1 drops the fallback value and returns empty.
	/// </summary>
	public static string ResolveText06(int index)
	{
		switch (index)
		{
			case 0:
				return Strings.GetSecondaryText();
			case 1:
				Strings.GetFallbackText();
				break;
		}
		if (index == 7)
		{
			return Strings.GetExtraText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives secondary text, 3 detail text.
	/// </summary>
	public static string ResolveText07(int index)
	{
		if (index == 0)
		{
			return Strings.GetSecondaryText();
		}
		if (index == 3)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives primary text, 7 detail text; 1 drops the fallback value and returns empty.
	/// </summary>
	public static string ResolveText08(int index)
	{
		switch (index)
		{
			case 0:
				return Strings.GetPrimaryText();
			case 1:
				Strings.GetFallbackText();
				break;
		}
		if (index == 7)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Same result as ResolveText08, without the fallback call for 1.
	/// </summary>
	public static string ResolveText09(int index)
	{
		if (index == 0)
		{
			return Strings.GetPrimaryText();
		}
		if (index == 7)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives primary text, 3 detail text; 1 drops the fallback value.
	/// </summary>
	public static string ResolveText10(int index)
	{
		switch (index)
		{
			case 0:
				return Strings.GetPrimaryText();
			case 1:
				Strings.GetFallbackText();
				break;
		}
		if (index == 3)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives primary text, 1 detail text.
	/// </summary>
	public static string ResolveText11(int index)
	{
		if (index == 0)
		{
			return Strings.GetPrimaryText();
		}
		if (index == 1)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Only index 0 yields text (secondary); 1 calls GetFallbackText but still returns empty.
	/// </summary>
	public static string ResolveText12(int index)
	{
		switch (index)
		{
			case 0:
				return Strings.GetSecondaryText();
			case 1:
				Strings.GetFallbackText();
				break;
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives secondary text, 4 detail text.
	/// </summary>
	public static string ResolveText13(int index)
	{
		if (index == 0)
		{
			return Strings.GetSecondaryText();
		}
		if (index == 4)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Same result as ResolveText13, plus a dropped fallback call for 1.
	/// </summary>
	public static string ResolveText14(int index)
	{
		switch (index)
		{
			case 0:
				return Strings.GetSecondaryText();
			case 1:
				Strings.GetFallbackText();
				break;
		}
		if (index == 4)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives secondary text, 8 extra text.
	/// </summary>
	public static string ResolveText15(int index)
	{
		if (index == 0)
		{
			return Strings.GetSecondaryText();
		}
		if (index == 8)
		{
			return Strings.GetExtraText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Same result as ResolveText10.
	/// </summary>
	public static string ResolveText16(int index)
	{
		switch (index)
		{
			case 0:
				return Strings.GetPrimaryText();
			case 1:
				Strings.GetFallbackText();
				break;
		}
		if (index == 3)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives primary text, 8 detail text.
	/// </summary>
	public static string ResolveText17(int index)
	{
		if (index == 0)
		{
			return Strings.GetPrimaryText();
		}
		if (index == 8)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives secondary text, 4 extra text.
	/// </summary>
	public static string ResolveText18(int index)
	{
		if (index == 0)
		{
			return Strings.GetSecondaryText();
		}
		if (index == 4)
		{
			return Strings.GetExtraText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives secondary text, 8 detail text.
	/// </summary>
	public static string ResolveText19(int index)
	{
		if (index == 0)
		{
			return Strings.GetSecondaryText();
		}
		if (index == 8)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives primary text, 7 detail text.
	/// </summary>
	public static string ResolveText20(int index)
	{
		if (index == 0)
		{
			return Strings.GetPrimaryText();
		}
		if (index == 7)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives primary text, 5 detail text.
	/// </summary>
	public static string ResolveText21(int index)
	{
		if (index == 0)
		{
			return Strings.GetPrimaryText();
		}
		if (index == 5)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 1 calls GetFallbackText, breaks out of the switch, then matches the later check and
	/// returns detail text; 0 gives primary text.
	/// </summary>
	public static string ResolveText22(int index)
	{
		switch (index)
		{
			case 0:
				return Strings.GetPrimaryText();
			case 1:
				Strings.GetFallbackText();
				break;
		}
		if (index == 1)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives secondary text, 7 extra text.
	/// </summary>
	public static string ResolveText23(int index)
	{
		if (index == 0)
		{
			return Strings.GetSecondaryText();
		}
		if (index == 7)
		{
			return Strings.GetExtraText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives primary text, 7 detail text.
	/// </summary>
	public static string ResolveText24(int index)
	{
		if (index == 0)
		{
			return Strings.GetPrimaryText();
		}
		if (index == 7)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives secondary text, 8 detail text; 1 drops the fallback value.
	/// </summary>
	public static string ResolveText25(int index)
	{
		switch (index)
		{
			case 0:
				return Strings.GetSecondaryText();
			case 1:
				Strings.GetFallbackText();
				break;
		}
		if (index == 8)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Same mapping as ResolveText18.
	/// </summary>
	public static string ResolveText26(int index)
	{
		if (index == 0)
		{
			return Strings.GetSecondaryText();
		}
		if (index == 4)
		{
			return Strings.GetExtraText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives secondary text, 2 extra text; 1 drops the fallback value.
	/// </summary>
	public static string ResolveText27(int index)
	{
		switch (index)
		{
			case 0:
				return Strings.GetSecondaryText();
			case 1:
				Strings.GetFallbackText();
				break;
		}
		if (index == 2)
		{
			return Strings.GetExtraText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives primary text, 5 detail text; 1 drops the fallback value.
	/// </summary>
	public static string ResolveText28(int index)
	{
		switch (index)
		{
			case 0:
				return Strings.GetPrimaryText();
			case 1:
				Strings.GetFallbackText();
				break;
		}
		if (index == 5)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives primary text, 4 extra text.
	/// </summary>
	public static string ResolveText29(int index)
	{
		if (index == 0)
		{
			return Strings.GetPrimaryText();
		}
		if (index == 4)
		{
			return Strings.GetExtraText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives secondary text, 6 detail text; 1 drops the fallback value.
	/// </summary>
	public static string ResolveText30(int index)
	{
		switch (index)
		{
			case 0:
				return Strings.GetSecondaryText();
			case 1:
				Strings.GetFallbackText();
				break;
		}
		if (index == 6)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives secondary text, 5 detail text.
	/// </summary>
	public static string ResolveText31(int index)
	{
		if (index == 0)
		{
			return Strings.GetSecondaryText();
		}
		if (index == 5)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives primary text, 2 detail text.
	/// </summary>
	public static string ResolveText32(int index)
	{
		if (index == 0)
		{
			return Strings.GetPrimaryText();
		}
		if (index == 2)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives primary text, 8 extra text; 1 drops the fallback value.
	/// </summary>
	public static string ResolveText33(int index)
	{
		switch (index)
		{
			case 0:
				return Strings.GetPrimaryText();
			case 1:
				Strings.GetFallbackText();
				break;
		}
		if (index == 8)
		{
			return Strings.GetExtraText();
		}
		return string.Empty;
	}

	/// <summary>
	/// The one resolver that returns the fallback text: 0 secondary, 1 fallback, 2 extra.
	/// </summary>
	public static string ResolveText34(int index)
	{
		switch (index)
		{
			case 0:
				return Strings.GetSecondaryText();
			case 1:
				return Strings.GetFallbackText();
		}
		if (index == 2)
		{
			return Strings.GetExtraText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Only index 0 yields text (secondary).
	/// </summary>
	public static string ResolveText35(int index)
	{
		if (index == 0)
		{
			return Strings.GetSecondaryText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives primary text, 4 detail text.
	/// </summary>
	public static string ResolveText36(int index)
	{
		if (index == 0)
		{
			return Strings.GetPrimaryText();
		}
		if (index == 4)
		{
			return Strings.GetDetailText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Index 0 gives secondary text, 7 extra text.
	/// </summary>
	public static string ResolveText37(int index)
	{
		if (index == 0)
		{
			return Strings.GetSecondaryText();
		}
		if (index == 7)
		{
			return Strings.GetExtraText();
		}
		return string.Empty;
	}

	/// <summary>
	/// Per-instance data for one entry, separate from the static resolvers above.
	/// </summary>
	public int Id;

	public short Width;

	public short Height;

	public short Offset;

	public string Title;

	public sbyte Category;

	public string Name;

	public int Cost;

	public int Duration;

	public int Power;

	public int Accuracy;

	public string Description;
}
