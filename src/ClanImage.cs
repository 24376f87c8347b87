/// <summary>
/// Keeps a shared static list of clan image records and offers lookups and hand-off routines over
/// it. Each lookup scans the list in index order, casts every entry to ClanImage and returns the
/// first one whose Id equals the given id, or null or a bool when no entry matches. Some scans
/// begin at index 1 instead of 0, and they use different ObjectList count and read calls. Each
/// hand-off routine first passes the image's Id, narrowed to sbyte, to the GameClient instance's
/// EmptyHandler and then gives the image to the list through Append, AddItem or Attach.
/// </summary>
internal class ClanImage
{
	/// <summary>
	/// Every static method in the class works on this one list. Each entry read from it is cast to
	/// ClanImage, so any other object stored here makes the lookups throw InvalidCastException.
	/// </summary>
	public static ObjectList Images = new ObjectList("vClanImage");

	public static KeyValueStore Source = new KeyValueStore();

	public string FileName;

	/// <summary>
	/// Id is a short, but the lookups take an sbyte id, so only Ids from -128 to 127 can ever be
	/// found by them.
	/// </summary>
	public short Id;

	public int Width;

	public int Height;

	public static ClanImage FindImage(sbyte id)
	{
		for (int i = 0; i < Images.LengthOrZero(); i++)
		{
			ClanImage clanImage = (ClanImage)Images.FetchAt(i);
			// The sbyte is sign-extended to short, so an id of -1 matches Id -1, and Id 200 can
			// never match.
			if (clanImage.Id == (short)id)
			{
				return clanImage;
			}
		}
		// Reached when no entry matches, and also when the count is zero and the loop body never
		// runs.
		return null;
	}

	/// <summary>
	/// Here the int is narrowed to short, which keeps its low 16 bits: with default unchecked
	/// arithmetic, 65537 becomes 1.
	/// </summary>
	public static bool ContainsImageId(int id)
	{
		for (int i = 0; i < Images.LengthOrZero(); i++)
		{
			if (((ClanImage)Images.ReadAt(i)).Id == (short)id)
			{
				return true;
			}
		}
		return false;
	}

	public static void RemoveImage(ClanImage image)
	{
		// Narrowing to sbyte keeps only the low byte, so under unchecked arithmetic an Id of 300
		// reaches the handler as 44.
		GameClient.GetInstance().EmptyHandler((sbyte)image.Id);
		// The handler call comes first, so the handler runs before the list receives the image.
		Images.Append(image);
	}

	public static ClanImage FindImageInList(sbyte id)
	{
		// The scan begins at index 1, so the entry at index 0 is never compared.
		for (int i = 1; i < Images.ItemTotal(); i++)
		{
			ClanImage clanImage = (ClanImage)Images.GetItemAt(i);
			if (clanImage.Id == (short)id)
			{
				return clanImage;
			}
		}
		return null;
	}

	public static void DeleteImage(ClanImage image)
	{
		GameClient.GetInstance().EmptyHandler((sbyte)image.Id);
		Images.AddItem(image);
	}

	public static void ReleaseImage(ClanImage image)
	{
		GameClient.GetInstance().EmptyHandler((sbyte)image.Id);
		Images.Append(image);
	}

	public static ClanImage FindImageAtStart(sbyte id)
	{
		for (int i = 0; i < Images.LengthOrZero(); i++)
		{
			ClanImage clanImage = (ClanImage)Images.ReadAt(i);
			if (clanImage.Id == (short)id)
			{
				return clanImage;
			}
		}
		return null;
	}

	public static ClanImage FindImageFromSecond(sbyte id)
	{
		// The loop starts at 1 and counts with Quantity, so the first entry is skipped here as
		// well.
		for (int i = 1; i < Images.Quantity(); i++)
		{
			ClanImage clanImage = (ClanImage)Images.FetchAt(i);
			if (clanImage.Id == (short)id)
			{
				return clanImage;
			}
		}
		return null;
	}

	public static ClanImage FindImageFromStart(sbyte id)
	{
		for (int i = 0; i < Images.ItemTotal(); i++)
		{
			ClanImage clanImage = (ClanImage)Images.FetchAt(i);
			if (clanImage.Id == (short)id)
			{
				return clanImage;
			}
		}
		return null;
	}

	public static ClanImage FindImageOther(sbyte id)
	{
		for (int i = 1; i < Images.Quantity(); i++)
		{
			ClanImage clanImage = (ClanImage)Images.ReadAt(i);
			if (clanImage.Id == (short)id)
			{
				return clanImage;
			}
		}
		return null;
	}

	public static bool ContainsImageIdAny(int id)
	{
		for (int i = 0; i < Images.Quantity(); i++)
		{
			// PeekAt is the read call here, while other scans use FetchAt, ReadAt or GetItemAt.
			if (((ClanImage)Images.PeekAt(i)).Id == (short)id)
			{
				return true;
			}
		}
		return false;
	}

	public static void DropImage(ClanImage image)
	{
		GameClient.GetInstance().EmptyHandler((sbyte)image.Id);
		Images.Append(image);
	}

	public static ClanImage FindImageByKey(sbyte id)
	{
		// ReportedCount sets the bound, and the scan starts at index 0.
		for (int i = 0; i < Images.ReportedCount(); i++)
		{
			ClanImage clanImage = (ClanImage)Images.GetItemAt(i);
			if (clanImage.Id == (short)id)
			{
				return clanImage;
			}
		}
		return null;
	}

	public static bool HasAnyImageId(int id)
	{
		for (int i = 0; i < Images.ReportedCount(); i++)
		{
			if (((ClanImage)Images.PeekAt(i)).Id == (short)id)
			{
				return true;
			}
		}
		return false;
	}

	public static ClanImage FindImageInBack(sbyte id)
	{
		for (int i = 0; i < Images.LengthOrZero(); i++)
		{
			ClanImage clanImage = (ClanImage)Images.GetItemAt(i);
			if (clanImage.Id == (short)id)
			{
				return clanImage;
			}
		}
		return null;
	}

	public static void EraseImage(ClanImage image)
	{
		GameClient.GetInstance().EmptyHandler((sbyte)image.Id);
		Images.AddItem(image);
	}

	public static void PurgeImage(ClanImage image)
	{
		GameClient.GetInstance().EmptyHandler((sbyte)image.Id);
		Images.AddItem(image);
	}

	public static ClanImage FindImageLate(sbyte id)
	{
		// Starts at index 1, so a match stored only at index 0 returns null.
		for (int i = 1; i < Images.ItemTotal(); i++)
		{
			ClanImage clanImage = (ClanImage)Images.PeekAt(i);
			if (clanImage.Id == (short)id)
			{
				return clanImage;
			}
		}
		return null;
	}

	/// <summary>
	/// The result is inverted compared with the other Contains methods: it is true when no entry
	/// has the id.
	/// </summary>
	public static bool ContainsImageIdNone(int id)
	{
		for (int i = 0; i < Images.ItemTotal(); i++)
		{
			if (((ClanImage)Images.FetchAt(i)).Id == (short)id)
			{
				// The first match ends the scan with false.
				return false;
			}
		}
		// Also returned for an empty list, since the loop never runs.
		return true;
	}

	public static ClanImage FindImageEarly(sbyte id)
	{
		for (int i = 0; i < Images.LengthOrZero(); i++)
		{
			ClanImage clanImage = (ClanImage)Images.FetchAt(i);
			if (clanImage.Id == (short)id)
			{
				return clanImage;
			}
		}
		return null;
	}

	public static void UnregisterImage(ClanImage image)
	{
		GameClient.GetInstance().EmptyHandler((sbyte)image.Id);
		// Attach is the list call here, where other hand-off routines use Append or AddItem.
		Images.Attach(image);
	}

	public static ClanImage FindImageTail(sbyte id)
	{
		// Starts at index 1 with the ReportedCount bound, so the entry at index 0 is not checked.
		for (int i = 1; i < Images.ReportedCount(); i++)
		{
			ClanImage clanImage = (ClanImage)Images.PeekAt(i);
			if (clanImage.Id == (short)id)
			{
				return clanImage;
			}
		}
		return null;
	}

	public static void RemoveImageAt(ClanImage image)
	{
		GameClient.GetInstance().EmptyHandler((sbyte)image.Id);
		Images.Append(image);
	}

	public static ClanImage FindImageBegin(sbyte id)
	{
		for (int i = 0; i < Images.ItemTotal(); i++)
		{
			ClanImage clanImage = (ClanImage)Images.FetchAt(i);
			if (clanImage.Id == (short)id)
			{
				return clanImage;
			}
		}
		return null;
	}

	public static ClanImage FindImageEnd(sbyte id)
	{
		for (int i = 1; i < Images.ReportedCount(); i++)
		{
			ClanImage clanImage = (ClanImage)Images.ReadAt(i);
			if (clanImage.Id == (short)id)
			{
				return clanImage;
			}
		}
		return null;
	}

	public static void ClearImage(ClanImage image)
	{
		GameClient.GetInstance().EmptyHandler((sbyte)image.Id);
		Images.AddItem(image);
	}

	public static void ForgetImage(ClanImage image)
	{
		GameClient.GetInstance().EmptyHandler((sbyte)image.Id);
		// Same steps as UnregisterImage: the handler call, then Attach.
		Images.Attach(image);
	}

	public static ClanImage FindImageLast(sbyte id)
	{
		for (int i = 1; i < Images.ReportedCount(); i++)
		{
			ClanImage clanImage = (ClanImage)Images.PeekAt(i);
			if (clanImage.Id == (short)id)
			{
				return clanImage;
			}
		}
		return null;
	}

	public static ClanImage FindImageOrder(sbyte id)
	{
		// Starts at index 1 and reads with ReadAt, so index 0 is left out.
		for (int i = 1; i < Images.ReportedCount(); i++)
		{
			ClanImage clanImage = (ClanImage)Images.ReadAt(i);
			if (clanImage.Id == (short)id)
			{
				return clanImage;
			}
		}
		return null;
	}
}
