/*
 * Holds a gun record (id, owner, slot) and a shared static pool that is searched by linear scans
 * matching on Id. Each lookup walks GunPool from index 0 or index 1, with the bound taken from one
 * of the pool's count methods and each entry read through one of its accessor methods. Finder
 * methods return the first Gun whose Id equals the argument, or null. Predicate methods report
 * whether the id is present or absent. Scans that start at index 1 never look at the entry stored
 * at index 0.
 */
using UnityEngine;

public class Gun
{
	public short Id;

	public Texture2 Owner;

	public sbyte Slot;

	public static int GunCount;

	/// <summary>
	/// Shared by every lookup below; each entry read is cast straight to Gun, so a non-Gun object
	/// reached during a scan throws InvalidCastException.
	/// </summary>
	public static ObjectList GunPool = new ObjectList();

	/// <summary>
	/// Starts at index 1, so a match at index 0 is skipped: with a pool of [Id 5, Id 7], asking for
	/// 5 returns null.
	/// </summary>
	public static Gun FindGunAfterFirstInPool(int gunId)
	{
		for (int i = 1; i < GunPool.LengthOrZero(); i++)
		{
			Gun gun = (Gun)GunPool.GetItemAt(i);
			// The short Id is widened to int for the comparison, so a gunId outside the short
			// range, such as 70000, can never match.
			if (gun.Id == gunId)
			{
				return gun;
			}
		}
		return null;
	}

	/// <summary>
	/// Scans from index 0 and returns on the first match, so when ids repeat, the entry with the
	/// lowest index wins; an empty pool gives null.
	/// </summary>
	public static Gun FindGunInPool(int gunId)
	{
		for (int i = 0; i < GunPool.ReportedCount(); i++)
		{
			Gun gun = (Gun)GunPool.FetchAt(i);
			if (gun.Id == gunId)
			{
				return gun;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns true on the first match and false when no entry matches, which includes an empty
	/// pool.
	/// </summary>
	public static bool HasGunIdInOwnerList(int gunId)
	{
		for (int i = 0; i < GunPool.Quantity(); i++)
		{
			if (((Gun)GunPool.ReadAt(i)).Id == gunId)
			{
				return true;
			}
		}
		return false;
	}

	public static Gun FindGunAfterFirstInOwnerList(int gunId)
	{
		for (int i = 1; i < GunPool.ReportedCount(); i++)
		{
			Gun gun = (Gun)GunPool.GetItemAt(i);
			if (gun.Id == gunId)
			{
				return gun;
			}
		}
		return null;
	}

	/// <summary>
	/// Inverse form: it returns false as soon as any entry matches and true otherwise.
	/// </summary>
	public static bool IsGunIdAbsentFromPool(int gunId)
	{
		for (int i = 0; i < GunPool.ReportedCount(); i++)
		{
			if (((Gun)GunPool.GetItemAt(i)).Id == gunId)
			{
				return false;
			}
		}
		return true;
	}

	public static Gun FindGunAfterFirstInOwners(int gunId)
	{
		for (int i = 1; i < GunPool.Quantity(); i++)
		{
			Gun gun = (Gun)GunPool.ReadAt(i);
			if (gun.Id == gunId)
			{
				return gun;
			}
		}
		return null;
	}

	/// <summary>
	/// Logs the raw id before the fields are assigned.
	/// </summary>
	public Gun(short id, Texture2 owner, sbyte slot)
	{
		GameHelper.LogDebugMessage("gun id create " + id);
		Id = id;
		Owner = owner;
		Slot = slot;
	}

	/// <summary>
	/// Because index 0 is skipped, this returns true even when only the first entry carries gunId.
	/// </summary>
	public static bool IsGunIdAbsentAfterFirstInPool(int gunId)
	{
		for (int i = 1; i < GunPool.LengthOrZero(); i++)
		{
			if (((Gun)GunPool.GetItemAt(i)).Id == gunId)
			{
				return false;
			}
		}
		return true;
	}

	public static Gun FindGunInOwnerSlots(int gunId)
	{
		for (int i = 0; i < GunPool.LengthOrZero(); i++)
		{
			Gun gun = (Gun)GunPool.ReadAt(i);
			if (gun.Id == gunId)
			{
				return gun;
			}
		}
		return null;
	}

	public static bool HasGunIdInPool(int gunId)
	{
		for (int i = 0; i < GunPool.LengthOrZero(); i++)
		{
			if (((Gun)GunPool.ReadAt(i)).Id == gunId)
			{
				return true;
			}
		}
		return false;
	}

	public static Gun FindGunInPoolByOwner(int gunId)
	{
		for (int i = 0; i < GunPool.LengthOrZero(); i++)
		{
			Gun gun = (Gun)GunPool.GetItemAt(i);
			if (gun.Id == gunId)
			{
				return gun;
			}
		}
		return null;
	}

	/// <summary>
	/// Reads entries through PeekAt, bounded by Quantity, starting after the first entry.
	/// </summary>
	public static Gun FindGunAfterFirstInOwnerSlots(int gunId)
	{
		for (int i = 1; i < GunPool.Quantity(); i++)
		{
			Gun gun = (Gun)GunPool.PeekAt(i);
			if (gun.Id == gunId)
			{
				return gun;
			}
		}
		return null;
	}

	public static Gun FindGunAfterFirstInOwnerPool(int gunId)
	{
		for (int i = 1; i < GunPool.ItemTotal(); i++)
		{
			Gun gun = (Gun)GunPool.ReadAt(i);
			if (gun.Id == gunId)
			{
				return gun;
			}
		}
		return null;
	}

	public static Gun FindGunInOwnerSlotTable(int gunId)
	{
		for (int i = 0; i < GunPool.ReportedCount(); i++)
		{
			Gun gun = (Gun)GunPool.FetchAt(i);
			if (gun.Id == gunId)
			{
				return gun;
			}
		}
		return null;
	}

	public static Gun FindGunAfterFirstInOwnerTable(int gunId)
	{
		for (int i = 1; i < GunPool.Quantity(); i++)
		{
			Gun gun = (Gun)GunPool.ReadAt(i);
			if (gun.Id == gunId)
			{
				return gun;
			}
		}
		return null;
	}

	public static Gun FindGunInSlotList(int gunId)
	{
		for (int i = 0; i < GunPool.LengthOrZero(); i++)
		{
			Gun gun = (Gun)GunPool.ReadAt(i);
			if (gun.Id == gunId)
			{
				return gun;
			}
		}
		return null;
	}

	public static Gun FindGunAfterFirstInSlotOwners(int gunId)
	{
		for (int i = 1; i < GunPool.ReportedCount(); i++)
		{
			Gun gun = (Gun)GunPool.PeekAt(i);
			if (gun.Id == gunId)
			{
				return gun;
			}
		}
		return null;
	}

	/// <summary>
	/// Starts at index 1 with an ItemTotal bound, so a match held only at index 0 yields false.
	/// </summary>
	public static bool HasGunIdAfterFirstInOwnerList(int gunId)
	{
		for (int i = 1; i < GunPool.ItemTotal(); i++)
		{
			if (((Gun)GunPool.GetItemAt(i)).Id == gunId)
			{
				return true;
			}
		}
		return false;
	}

	public static Gun FindGunAfterFirstInOwnerPoolList(int gunId)
	{
		for (int i = 1; i < GunPool.ItemTotal(); i++)
		{
			Gun gun = (Gun)GunPool.ReadAt(i);
			if (gun.Id == gunId)
			{
				return gun;
			}
		}
		return null;
	}

	public static bool HasGunIdInOwnerPool(int gunId)
	{
		for (int i = 0; i < GunPool.ItemTotal(); i++)
		{
			if (((Gun)GunPool.FetchAt(i)).Id == gunId)
			{
				return true;
			}
		}
		return false;
	}

	public static Gun FindGunAfterFirstInGunList(int gunId)
	{
		for (int i = 1; i < GunPool.LengthOrZero(); i++)
		{
			Gun gun = (Gun)GunPool.GetItemAt(i);
			if (gun.Id == gunId)
			{
				return gun;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns true when the only matching entry sits at index 0, since that slot is never checked.
	/// </summary>
	public static bool IsGunIdAbsentAfterFirstInOwners(int gunId)
	{
		for (int i = 1; i < GunPool.Quantity(); i++)
		{
			if (((Gun)GunPool.GetItemAt(i)).Id == gunId)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Checks from index 0 with a Quantity bound and returns false on the first entry whose Id
	/// matches.
	/// </summary>
	public static bool IsGunIdAbsentInOwnerPool(int gunId)
	{
		for (int i = 0; i < GunPool.Quantity(); i++)
		{
			if (((Gun)GunPool.GetItemAt(i)).Id == gunId)
			{
				return false;
			}
		}
		return true;
	}

	public static Gun FindGunAfterFirstInOwnerGuns(int gunId)
	{
		for (int i = 1; i < GunPool.Quantity(); i++)
		{
			Gun gun = (Gun)GunPool.ReadAt(i);
			if (gun.Id == gunId)
			{
				return gun;
			}
		}
		return null;
	}

	public static Gun FindGunAfterFirstInOwnerSlotList(int gunId)
	{
		for (int i = 1; i < GunPool.ItemTotal(); i++)
		{
			Gun gun = (Gun)GunPool.ReadAt(i);
			if (gun.Id == gunId)
			{
				return gun;
			}
		}
		return null;
	}

	public static bool IsGunIdAbsentInPoolOwners(int gunId)
	{
		for (int i = 0; i < GunPool.ItemTotal(); i++)
		{
			if (((Gun)GunPool.ReadAt(i)).Id == gunId)
			{
				return false;
			}
		}
		return true;
	}

	public static bool HasGunIdAfterFirstInOwnerSlots(int gunId)
	{
		for (int i = 1; i < GunPool.ItemTotal(); i++)
		{
			if (((Gun)GunPool.ReadAt(i)).Id == gunId)
			{
				return true;
			}
		}
		return false;
	}

	public static Gun FindGunAfterFirstInSlotOwnerPool(int gunId)
	{
		for (int i = 1; i < GunPool.Quantity(); i++)
		{
			Gun gun = (Gun)GunPool.PeekAt(i);
			if (gun.Id == gunId)
			{
				return gun;
			}
		}
		return null;
	}
}
