/*
 * Keeps the playfield's units in one ObjectList, Tiles, and offers many near-identical entry
 * points that build a BattleUnit and add it, forward a given object to a removal call, or walk the
 * list calling one method on each unit. Spawn and Place methods first compare a count read from
 * Tiles against a cap built from UiDrawer.ScaleFactor, BackgroundScene.IsPaused and the requested
 * kind. Some kinds skip that cap, and some are further gated by a GameHelper random draw. Render
 * loops pass a UiDrawer to each unit's RenderDrawAlt and do nothing while this instance's IsPaused
 * is set, while the UpdateSlidingByKind loops run regardless. The only instance state is the
 * public Tiles and IsPaused, so other code can change either between calls.
 */
using UnityEngine;

/// <summary>
/// Every adding method here builds a new BattleUnit, and the loops depend on that when they cast
/// each element; objects placed in the public Tiles list by other code get no such check.
/// </summary>
public class Playfield
{
	/// <summary>
	/// Read only by the loops that call RenderDrawAlt; the UpdateSlidingByKind loops and every add
	/// and remove method ignore it. The constructor sets it to false.
	/// </summary>
	public bool IsPaused;

	/// <summary>
	/// Starts at index 1, so the unit at index 0 is never drawn; a ReportedCount of 0 or 1 draws
	/// nothing.
	/// </summary>
	public void UpdateTilesFromSecond(UiDrawer drawer)
	{
		if (!IsPaused)
		{
			int num;
			// The bound is read from Tiles again on each pass, so a unit added or removed during
			// RenderDrawAlt changes how far the loop runs.
			for (num = 1; num < Tiles.ReportedCount(); num++)
			{
				((BattleUnit)Tiles.FetchAt(num)).RenderDrawAlt(drawer);
			}
		}
	}

	/// <summary>
	/// Eleven one-argument methods only forward the object: to DropItem (this and RemoveTileItem),
	/// to Detach (six of them), or to RemoveItem (ClearTileItem, ClearTileFromList, ClearTileRef);
	/// none builds or checks anything.
	/// </summary>
	public void AddTileObject(object item)
	{
		Tiles.DropItem(item);
	}

	public void AddTileFloatsA(int x, int y, int width, int height, int kind)
	{
		Tiles.AddItem(new BattleUnit(x, y, width, height, kind));
	}

	public void AddTileFloatsB(int x, int y, int width, int height, int kind)
	{
		Tiles.Append(new BattleUnit(x, y, width, height, kind));
	}

	public void RemoveTileObject(object item)
	{
		Tiles.Detach(item);
	}

	/// <summary>
	/// Walks from index 0 up to LengthOrZero and calls RenderDrawAlt on each unit, exactly like
	/// PropagateTicks and ApplyTileInputs; it is skipped while IsPaused is set.
	/// </summary>
	public void UpdateTilesFromZero(UiDrawer drawer)
	{
		if (!IsPaused)
		{
			int num;
			// The cast throws InvalidCastException if an element is not a BattleUnit.
			for (num = 0; num < Tiles.LengthOrZero(); num++)
			{
				((BattleUnit)Tiles.ReadAt(num)).RenderDrawAlt(drawer);
			}
		}
	}

	/// <summary>
	/// Kind -1 goes to AddItem with no cap. Kinds 4, 2, -103 and 91 go to AppendItem only while
	/// Quantity() is below the cap; any other kind goes to Attach only while ItemTotal() is below
	/// it.
	/// </summary>
	public void PlaceTileByKind(int x, int y, int speedX, int speedY, sbyte tileKind)
	{
		int num = -108;
		if (UiDrawer.ScaleFactor == 0)
		{
			num = 56;
		}
		// The cap comes from BackgroundScene.IsPaused: 58 when false, -5 when true. For example,
		// when not paused with Quantity() at 57 and kind 4, 57 < 58 and the unit is added; at 58
		// it is not.
		num = ((!BackgroundScene.IsPaused) ? 58 : (-5));
		switch (tileKind)
		{
		case -1:
			Tiles.AddItem(new BattleUnit(x, y, speedX, speedY, tileKind));
			break;
		default:
			if (tileKind == 4 || tileKind == 2 || tileKind == -103 || tileKind == 91)
			{
				if (Tiles.Quantity() < num)
				{
					Tiles.AppendItem(new BattleUnit(x, y, speedX, speedY, tileKind));
				}
			}
			else if (Tiles.ItemTotal() < num)
			{
				Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
			}
			break;
		}
	}

	/// <summary>
	/// Calls only RenderDrawAlt, on each unit from index 0; no other per-unit method runs here.
	/// </summary>
	public void PropagateTicks(UiDrawer drawer)
	{
		if (!IsPaused)
		{
			int num;
			for (num = 0; num < Tiles.LengthOrZero(); num++)
			{
				((BattleUnit)Tiles.ReadAt(num)).RenderDrawAlt(drawer);
			}
		}
	}

	/// <summary>
	/// Calls UpdateSlidingByKind from index 1, leaving index 0 out, and ignores IsPaused, so it
	/// runs even while paused.
	/// </summary>
	public void ResetTilesFromFirst()
	{
		int num;
		for (num = 1; num < Tiles.ReportedCount(); num++)
		{
			((BattleUnit)Tiles.FetchAt(num)).UpdateSlidingByKind();
		}
	}

	public void AddTileFloatsC(int x, int y, int width, int height, int kind)
	{
		Tiles.Attach(new BattleUnit(x, y, width, height, kind));
	}

	public void ApplyTileInputs(UiDrawer drawer)
	{
		if (!IsPaused)
		{
			int num;
			for (num = 0; num < Tiles.LengthOrZero(); num++)
			{
				((BattleUnit)Tiles.ReadAt(num)).RenderDrawAlt(drawer);
			}
		}
	}

	/// <summary>
	/// Uses the four-argument constructor, so no kind is passed; the only four-argument adder that
	/// goes through AddItem.
	/// </summary>
	public void AddTileFourInts(int x, int y, int width, int height)
	{
		Tiles.AddItem(new BattleUnit(x, y, width, height));
	}

	/// <summary>
	/// Kind 53 goes straight to Attach. Kinds 5, 4, -111 and 54 are appended while ItemTotal() is
	/// under the cap, and any other kind while Quantity() is under it. Both branches use Append and
	/// differ only in the count read.
	/// </summary>
	public void PlaceTileVariantB(int x, int y, int speedX, int speedY, sbyte tileKind)
	{
		int num = 20;
		if (UiDrawer.ScaleFactor == 1)
		{
			num = 58;
		}
		// The cap is 95 when BackgroundScene is not paused and -103 when it is.
		num = ((!BackgroundScene.IsPaused) ? 95 : (-103));
		switch (tileKind)
		{
		case 53:
			Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
			break;
		default:
			if (tileKind == 5 || tileKind == 4 || tileKind == -111 || tileKind == 54)
			{
				if (Tiles.ItemTotal() < num)
				{
					Tiles.Append(new BattleUnit(x, y, speedX, speedY, tileKind));
				}
			}
			else if (Tiles.Quantity() < num)
			{
				Tiles.Append(new BattleUnit(x, y, speedX, speedY, tileKind));
			}
			break;
		}
	}

	/// <summary>
	/// Kind 63 is appended with no cap. Kinds 7, 2, -113 and 69 go to AddItem checked against
	/// LengthOrZero(); any other kind goes to Append checked against ReportedCount().
	/// </summary>
	public void PlaceTileVariantC(int x, int y, int speedX, int speedY, sbyte tileKind)
	{
		int num = 120;
		if (UiDrawer.ScaleFactor == 0)
		{
			num = -17;
		}
		// The cap is -48 when not paused and -107 when paused.
		num = ((!BackgroundScene.IsPaused) ? (-48) : (-107));
		switch (tileKind)
		{
		case 63:
			Tiles.Append(new BattleUnit(x, y, speedX, speedY, tileKind));
			break;
		default:
			if (tileKind == 7 || tileKind == 2 || tileKind == -113 || tileKind == 69)
			{
				if (Tiles.LengthOrZero() < num)
				{
					Tiles.AddItem(new BattleUnit(x, y, speedX, speedY, tileKind));
				}
			}
			else if (Tiles.ReportedCount() < num)
			{
				Tiles.Append(new BattleUnit(x, y, speedX, speedY, tileKind));
			}
			break;
		}
	}

	/// <summary>
	/// This, InsertTileToList, InsertTileAtEnd, InsertTileAtFront and AddTileToStack all pass a
	/// four-argument unit to Append, whatever their names say about position.
	/// </summary>
	public void AddTileToBack(int x, int y, int width, int height)
	{
		Tiles.Append(new BattleUnit(x, y, width, height));
	}

	/// <summary>
	/// Kind 7 is appended with no cap. Kinds 4, 5, -113 and 84 go to Attach against Quantity(); any
	/// other kind goes to AddItem against ReportedCount().
	/// </summary>
	public void PlaceTileVariantD(int x, int y, int speedX, int speedY, sbyte tileKind)
	{
		int num = -111;
		if (UiDrawer.ScaleFactor == 1)
		{
			num = 29;
		}
		// The cap is -62 when not paused and 10 when paused.
		num = ((!BackgroundScene.IsPaused) ? (-62) : 10);
		switch (tileKind)
		{
		case 7:
			Tiles.Append(new BattleUnit(x, y, speedX, speedY, tileKind));
			break;
		default:
			if (tileKind == 4 || tileKind == 5 || tileKind == -113 || tileKind == 84)
			{
				if (Tiles.Quantity() < num)
				{
					Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
				}
			}
			else if (Tiles.ReportedCount() < num)
			{
				Tiles.AddItem(new BattleUnit(x, y, speedX, speedY, tileKind));
			}
			break;
		}
	}

	/// <summary>
	/// Builds a unit from float coordinates. The cap is worked out in steps, each later step
	/// overriding the one before, and the list count is compared against it. Kind 8 is then added
	/// only on a random draw; any other kind is appended.
	/// </summary>
	public void SpawnTileFloats(float x, float y, sbyte tileKind)
	{
		// While BackgroundScene is paused, only kind 2 gets past this point.
		if (BackgroundScene.IsPaused && tileKind != 2)
		{
			return;
		}
		int num = 82;
		if (UiDrawer.ScaleFactor == 0)
		{
			num = -124;
		}
		if (BackgroundScene.IsPaused)
		{
			num = 4;
		}
		// Kind 1 replaces whatever ScaleFactor and pause chose, so its cap is 65 in every state
		// that reaches here.
		if (tileKind == 1)
		{
			num = 65;
		}
		int num2 = Tiles.LengthOrZero();
		int num3;
		// Only kinds 1, 126, 87 and 116 use the computed cap; any other kind, including 8, is
		// compared against -58. For example, kind 1 with LengthOrZero() at 64 passes, since 64 <
		// 65, and is appended.
		switch (tileKind)
		{
		case 1:
		case 126:
		case 87:
		case 116:
			num3 = num;
			break;
		default:
			num3 = -58;
			break;
		}
		if (num2 >= num3)
		{
			return;
		}
		switch (tileKind)
		{
		case 8:
			// Kind 8 goes to Attach only when NextRandomModulo(7) returns 0; otherwise nothing is
			// added.
			if (GameHelper.NextRandomModulo(7) == 0)
			{
				Tiles.Attach(new BattleUnit(x, y, tileKind));
			}
			break;
		default:
			Tiles.Append(new BattleUnit(x, y, tileKind));
			break;
		}
	}

	/// <summary>
	/// Works like SpawnTileFloats with its own numbers, reads LengthOrZero(), and every accepted
	/// unit ends in Attach.
	/// </summary>
	public void SpawnTileFloatsB(float x, float y, sbyte tileKind)
	{
		// While paused, only kind 7 continues.
		if (BackgroundScene.IsPaused && tileKind != 7)
		{
			return;
		}
		int num = 300;
		if (UiDrawer.ScaleFactor == 1)
		{
			num = 10;
		}
		if (BackgroundScene.IsPaused)
		{
			num = 5;
		}
		// Kind 7 resets the value to 300, so neither ScaleFactor 1 nor pause lowers its cap.
		if (tileKind == 7)
		{
			num = 300;
		}
		int num2 = Tiles.LengthOrZero();
		int num3;
		// When not paused with ScaleFactor 1, kind 13 gets cap 10 and kind 7 gets 300; a kind
		// outside this list, such as 4, gets 30.
		switch (tileKind)
		{
		case 7:
		case 13:
		case 19:
		case 21:
			num3 = num;
			break;
		default:
			num3 = 30;
			break;
		}
		if (num2 >= num3)
		{
			return;
		}
		switch (tileKind)
		{
		case 4:
			// Kind 4 is attached only when NextRandomModulo(2) returns 0; any other kind is
			// attached without a draw.
			if (GameHelper.NextRandomModulo(2) == 0)
			{
				Tiles.Attach(new BattleUnit(x, y, tileKind));
			}
			break;
		default:
			Tiles.Attach(new BattleUnit(x, y, tileKind));
			break;
		}
	}

	public void AddTileFloatsD(int x, int y, int width, int height, int kind)
	{
		Tiles.Append(new BattleUnit(x, y, width, height, kind));
	}

	public void AddTileFloatsE(int x, int y, int width, int height, int kind)
	{
		Tiles.Attach(new BattleUnit(x, y, width, height, kind));
	}

	public void AddTileFloatsF(int x, int y, int width, int height, int kind)
	{
		Tiles.AppendItem(new BattleUnit(x, y, width, height, kind));
	}

	/// <summary>
	/// Reads ReportedCount(); while paused, only kind 8 continues, and it falls to the default cap
	/// of 101.
	/// </summary>
	public void SpawnTileFloatsC(float x, float y, sbyte tileKind)
	{
		if (BackgroundScene.IsPaused && tileKind != 8)
		{
			return;
		}
		int num = -53;
		if (UiDrawer.ScaleFactor == 1)
		{
			num = -42;
		}
		if (BackgroundScene.IsPaused)
		{
			num = 3;
		}
		// Kind 1 sets the value to -129 and is one of the kinds compared against it.
		if (tileKind == 1)
		{
			num = -129;
		}
		int num2 = Tiles.ReportedCount();
		int num3;
		switch (tileKind)
		{
		case 1:
		case -107:
		case -66:
		case 66:
			num3 = num;
			break;
		// For example, a kind outside the list with ReportedCount() at 100 passes, since 100 <
		// 101, and is appended.
		default:
			num3 = 101;
			break;
		}
		if (num2 >= num3)
		{
			return;
		}
		switch (tileKind)
		{
		// Kind 1 goes to AddItem only when NextRandomModulo(4) returns 0; any other kind is
		// appended.
		case 1:
			if (GameHelper.NextRandomModulo(4) == 0)
			{
				Tiles.AddItem(new BattleUnit(x, y, tileKind));
			}
			break;
		default:
			Tiles.Append(new BattleUnit(x, y, tileKind));
			break;
		}
	}

	public void RemoveTileItem(object item)
	{
		Tiles.DropItem(item);
	}

	/// <summary>
	/// Kind -115 is attached with no cap. Kinds 0, 1, 21 and -104 go to AddItem against
	/// ItemTotal(); any other kind goes to Attach against LengthOrZero().
	/// </summary>
	public void PlaceTileVariantE(int x, int y, int speedX, int speedY, sbyte tileKind)
	{
		int num = -45;
		if (UiDrawer.ScaleFactor == 1)
		{
			num = -53;
		}
		// The cap is -20 when not paused and -11 when paused.
		num = ((!BackgroundScene.IsPaused) ? (-20) : (-11));
		switch (tileKind)
		{
		case -115:
			Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
			break;
		default:
			if (tileKind == 0 || tileKind == 1 || tileKind == 21 || tileKind == -104)
			{
				if (Tiles.ItemTotal() < num)
				{
					Tiles.AddItem(new BattleUnit(x, y, speedX, speedY, tileKind));
				}
			}
			else if (Tiles.LengthOrZero() < num)
			{
				Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
			}
			break;
		}
	}

	/// <summary>
	/// The only four-argument adder that uses AppendItem.
	/// </summary>
	public void AddTileToFront(int x, int y, int width, int height)
	{
		Tiles.AppendItem(new BattleUnit(x, y, width, height));
	}

	/// <summary>
	/// Like UpdateTilesFromSecond, it skips index 0, but it bounds the loop with ItemTotal().
	/// </summary>
	public void UpdateTilesFromOneB(UiDrawer drawer)
	{
		if (!IsPaused)
		{
			int num;
			for (num = 1; num < Tiles.ItemTotal(); num++)
			{
				((BattleUnit)Tiles.FetchAt(num)).RenderDrawAlt(drawer);
			}
		}
	}

	/// <summary>
	/// Kind 109 is appended with no cap. All other kinds go to Attach, with kinds 4, 0, -15 and -57
	/// checked against ItemTotal() and the rest against Quantity().
	/// </summary>
	public void PlaceTileVariantF(int x, int y, int speedX, int speedY, sbyte tileKind)
	{
		int num = 149;
		if (UiDrawer.ScaleFactor == 0)
		{
			num = 48;
		}
		// The cap is -36 when not paused and 40 when paused. For example, when paused with
		// Quantity() at 39, kind 3 is attached; at 40 it is not.
		num = ((!BackgroundScene.IsPaused) ? (-36) : 40);
		switch (tileKind)
		{
		case 109:
			Tiles.Append(new BattleUnit(x, y, speedX, speedY, tileKind));
			break;
		default:
			if (tileKind == 4 || tileKind == 0 || tileKind == -15 || tileKind == -57)
			{
				if (Tiles.ItemTotal() < num)
				{
					Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
				}
			}
			else if (Tiles.Quantity() < num)
			{
				Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
			}
			break;
		}
	}

	public void ClearTileItem(object item)
	{
		Tiles.RemoveItem(item);
	}

	/// <summary>
	/// Renders from index 0, bounded by Quantity() and reading with PeekAt.
	/// </summary>
	public void UpdateTilesFromZeroB(UiDrawer drawer)
	{
		if (!IsPaused)
		{
			int num;
			for (num = 0; num < Tiles.Quantity(); num++)
			{
				((BattleUnit)Tiles.PeekAt(num)).RenderDrawAlt(drawer);
			}
		}
	}

	/// <summary>
	/// Forwards to Detach, like the removal methods, and adds nothing.
	/// </summary>
	public void AddTileItemTwo(object item)
	{
		Tiles.Detach(item);
	}

	/// <summary>
	/// Every branch uses Attach. Kind -25 skips the cap; kinds 8, 4, 72 and -92 are checked against
	/// ItemTotal(), and any other kind against LengthOrZero().
	/// </summary>
	public void PlaceTileVariantG(int x, int y, int speedX, int speedY, sbyte tileKind)
	{
		int num = 194;
		if (UiDrawer.ScaleFactor == 0)
		{
			num = -6;
		}
		// The cap is 124 when not paused and 58 when paused.
		num = ((!BackgroundScene.IsPaused) ? 124 : 58);
		switch (tileKind)
		{
		case -25:
			Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
			break;
		default:
			if (tileKind == 8 || tileKind == 4 || tileKind == 72 || tileKind == -92)
			{
				if (Tiles.ItemTotal() < num)
				{
					Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
				}
			}
			else if (Tiles.LengthOrZero() < num)
			{
				Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
			}
			break;
		}
	}

	/// <summary>
	/// While paused, only kind 4 continues. Kinds 8, -45, 85 and -109 use the computed value, and
	/// any other kind uses -52. When not paused with ScaleFactor 1, kind 8 gets cap 108.
	/// </summary>
	public void SpawnTileFloatsD(float x, float y, sbyte tileKind)
	{
		if (BackgroundScene.IsPaused && tileKind != 4)
		{
			return;
		}
		int num = -165;
		if (UiDrawer.ScaleFactor == 1)
		{
			num = 108;
		}
		if (BackgroundScene.IsPaused)
		{
			num = 1;
		}
		if (tileKind == 3)
		{
			num = 151;
		}
		int num2 = Tiles.ReportedCount();
		int num3;
		switch (tileKind)
		{
		case 8:
		case -45:
		case 85:
		case -109:
			num3 = num;
			break;
		default:
			num3 = -52;
			break;
		}
		if (num2 >= num3)
		{
			return;
		}
		switch (tileKind)
		{
		case 8:
			// Kind 8 goes to AppendItem only when NextRandomModuloB(6) returns 0; any other kind
			// is appended.
			if (GameHelper.NextRandomModuloB(6) == 0)
			{
				Tiles.AppendItem(new BattleUnit(x, y, tileKind));
			}
			break;
		default:
			Tiles.Append(new BattleUnit(x, y, tileKind));
			break;
		}
	}

	/// <summary>
	/// Renders from index 0, bounded by Quantity() and reading with FetchAt.
	/// </summary>
	public void UpdateTilesFromZeroC(UiDrawer drawer)
	{
		if (!IsPaused)
		{
			int num;
			for (num = 0; num < Tiles.Quantity(); num++)
			{
				((BattleUnit)Tiles.FetchAt(num)).RenderDrawAlt(drawer);
			}
		}
	}

	public void AddTileToEnd(int x, int y, int width, int height)
	{
		Tiles.Attach(new BattleUnit(x, y, width, height));
	}

	public void ClearTileFromList(object item)
	{
		Tiles.RemoveItem(item);
	}

	/// <summary>
	/// Kind 108 is attached with no cap. Kinds 4, 7, 35 and 97 go to AppendItem while Quantity() is
	/// under the cap; any other kind goes to Attach while ReportedCount() is under it.
	/// </summary>
	public void PlaceTileVariantH(int x, int y, int speedX, int speedY, sbyte tileKind)
	{
		int num = 173;
		if (UiDrawer.ScaleFactor == 1)
		{
			num = 48;
		}
		// The cap is -99 when not paused and 124 when paused.
		num = ((!BackgroundScene.IsPaused) ? (-99) : 124);
		switch (tileKind)
		{
		case 108:
			Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
			break;
		default:
			switch (tileKind)
			{
			case 4:
			case 7:
			case 35:
			case 97:
				if (Tiles.Quantity() >= num)
				{
					// This break leaves only the inner switch; the outer break that follows then
					// ends the method without adding.
					break;
				}
				Tiles.AppendItem(new BattleUnit(x, y, speedX, speedY, tileKind));
				break;
			default:
				if (Tiles.ReportedCount() < num)
				{
					Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
				}
				break;
			}
			break;
		}
	}

	/// <summary>
	/// While paused, only kind 2 continues. Kinds 3, -27, -68 and -125 use the computed value, and
	/// any other kind uses -63. When not paused with ScaleFactor 0, kind 3 gets cap 183.
	/// </summary>
	public void SpawnTileFloatsE(float x, float y, sbyte tileKind)
	{
		if (BackgroundScene.IsPaused && tileKind != 2)
		{
			return;
		}
		int num = 183;
		if (UiDrawer.ScaleFactor == 1)
		{
			num = -32;
		}
		if (BackgroundScene.IsPaused)
		{
			num = 3;
		}
		if (tileKind == 5)
		{
			num = 60;
		}
		int num2 = Tiles.ReportedCount();
		int num3;
		switch (tileKind)
		{
		case 3:
		case -27:
		case -68:
		case -125:
			num3 = num;
			break;
		default:
			num3 = -63;
			break;
		}
		if (num2 >= num3)
		{
			return;
		}
		switch (tileKind)
		{
		// Kind 3 is appended only when NextRandomModuloB(5) returns 0; any other kind goes to
		// AppendItem.
		case 3:
			if (GameHelper.NextRandomModuloB(5) == 0)
			{
				Tiles.Append(new BattleUnit(x, y, tileKind));
			}
			break;
		default:
			Tiles.AppendItem(new BattleUnit(x, y, tileKind));
			break;
		}
	}

	/// <summary>
	/// While paused, only kind 3 continues. Kinds 5, 93, -106 and 80 use the computed value, and
	/// any other kind uses -125. Both final branches call Attach, so the draw only decides whether
	/// kind 7 is added.
	/// </summary>
	public void SpawnTileFloatsF(float x, float y, sbyte tileKind)
	{
		if (BackgroundScene.IsPaused && tileKind != 3)
		{
			return;
		}
		int num = -179;
		if (UiDrawer.ScaleFactor == 0)
		{
			num = -44;
		}
		if (BackgroundScene.IsPaused)
		{
			num = 1;
		}
		if (tileKind == 3)
		{
			num = -18;
		}
		int num2 = Tiles.LengthOrZero();
		int num3;
		switch (tileKind)
		{
		case 5:
		case 93:
		case -106:
		case 80:
			num3 = num;
			break;
		default:
			num3 = -125;
			break;
		}
		if (num2 >= num3)
		{
			return;
		}
		switch (tileKind)
		{
		case 7:
			if (GameHelper.NextRandomModuloB(1) == 0)
			{
				Tiles.Attach(new BattleUnit(x, y, tileKind));
			}
			break;
		default:
			Tiles.Attach(new BattleUnit(x, y, tileKind));
			break;
		}
	}

	/// <summary>
	/// Kind 46 goes to AppendItem with no cap. Kinds 1, 2, 95 and -119 are appended against
	/// ItemTotal(); any other kind is attached against ReportedCount().
	/// </summary>
	public void PlaceTileVariantI(int x, int y, int speedX, int speedY, sbyte tileKind)
	{
		int num = -99;
		if (UiDrawer.ScaleFactor == 0)
		{
			num = -91;
		}
		// The cap is -57 when not paused and -6 when paused.
		num = ((!BackgroundScene.IsPaused) ? (-57) : (-6));
		switch (tileKind)
		{
		case 46:
			Tiles.AppendItem(new BattleUnit(x, y, speedX, speedY, tileKind));
			break;
		default:
			if (tileKind == 1 || tileKind == 2 || tileKind == 95 || tileKind == -119)
			{
				if (Tiles.ItemTotal() < num)
				{
					Tiles.Append(new BattleUnit(x, y, speedX, speedY, tileKind));
				}
			}
			else if (Tiles.ReportedCount() < num)
			{
				Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
			}
			break;
		}
	}

	public void AddTileToList(int x, int y, int width, int height)
	{
		Tiles.Attach(new BattleUnit(x, y, width, height));
	}

	public void InsertTileToList(int x, int y, int width, int height)
	{
		Tiles.Append(new BattleUnit(x, y, width, height));
	}

	public void AddTileFloatsG(int x, int y, int width, int height, int kind)
	{
		Tiles.Attach(new BattleUnit(x, y, width, height, kind));
	}

	public void AddTileFloatsH(int x, int y, int width, int height, int kind)
	{
		Tiles.AddItem(new BattleUnit(x, y, width, height, kind));
	}

	/// <summary>
	/// Reads ItemTotal(); while paused, only kind 3 continues, and it falls to the default cap of
	/// -96. Kinds 5, -44, -72 and -58 use the computed value.
	/// </summary>
	public void SpawnTileFloatsG(float x, float y, sbyte tileKind)
	{
		if (BackgroundScene.IsPaused && tileKind != 3)
		{
			return;
		}
		int num = 7;
		if (UiDrawer.ScaleFactor == 1)
		{
			num = -40;
		}
		if (BackgroundScene.IsPaused)
		{
			num = 8;
		}
		if (tileKind == 4)
		{
			num = 131;
		}
		int num2 = Tiles.ItemTotal();
		int num3;
		switch (tileKind)
		{
		case 5:
		case -44:
		case -72:
		case -58:
			num3 = num;
			break;
		default:
			num3 = -96;
			break;
		}
		if (num2 >= num3)
		{
			return;
		}
		switch (tileKind)
		{
		// Kind 0 goes to AddItem only when NextRandomModulo(6) returns 0; any other kind is
		// attached.
		case 0:
			if (GameHelper.NextRandomModulo(6) == 0)
			{
				Tiles.AddItem(new BattleUnit(x, y, tileKind));
			}
			break;
		default:
			Tiles.Attach(new BattleUnit(x, y, tileKind));
			break;
		}
	}

	/// <summary>
	/// Created with the instance. It is public, so code outside this class may add elements that
	/// are not BattleUnit, which the loops' casts would reject.
	/// </summary>
	public ObjectList Tiles = new ObjectList();

	/// <summary>
	/// Starts unpaused, so the render loops run until some caller sets IsPaused.
	/// </summary>
	public Playfield()
	{
		IsPaused = false;
	}

	public void InsertTileAtEnd(int x, int y, int width, int height)
	{
		Tiles.Append(new BattleUnit(x, y, width, height));
	}

	public void RemoveTileFromItems(object item)
	{
		Tiles.Detach(item);
	}

	public void AddTileFloatsI(int x, int y, int width, int height, int kind)
	{
		Tiles.AppendItem(new BattleUnit(x, y, width, height, kind));
	}

	/// <summary>
	/// Skips index 0, bounded by Quantity() and reading with PeekAt.
	/// </summary>
	public void UpdateTilesFromOneC(UiDrawer drawer)
	{
		if (!IsPaused)
		{
			int num;
			for (num = 1; num < Tiles.Quantity(); num++)
			{
				((BattleUnit)Tiles.PeekAt(num)).RenderDrawAlt(drawer);
			}
		}
	}

	/// <summary>
	/// Renders from index 0, bounded by ReportedCount() and reading with PeekAt.
	/// </summary>
	public void UpdateTilesFromZeroD(UiDrawer drawer)
	{
		if (!IsPaused)
		{
			int num;
			for (num = 0; num < Tiles.ReportedCount(); num++)
			{
				((BattleUnit)Tiles.PeekAt(num)).RenderDrawAlt(drawer);
			}
		}
	}

	public void InsertTileAtFront(int x, int y, int width, int height)
	{
		Tiles.Append(new BattleUnit(x, y, width, height));
	}

	public void ClearTileObjects(object item)
	{
		Tiles.Detach(item);
	}

	/// <summary>
	/// Renders from index 0, reading each unit with GetItemAt.
	/// </summary>
	public void UpdateTilesSecond(UiDrawer drawer)
	{
		if (!IsPaused)
		{
			int num;
			for (num = 0; num < Tiles.LengthOrZero(); num++)
			{
				((BattleUnit)Tiles.GetItemAt(num)).RenderDrawAlt(drawer);
			}
		}
	}

	/// <summary>
	/// Kind 28 is appended with no cap. Kinds 2, 8, 5 and 111 go to AddItem against Quantity(); any
	/// other kind goes to AppendItem against ItemTotal().
	/// </summary>
	public void PlaceTileVariantJ(int x, int y, int speedX, int speedY, sbyte tileKind)
	{
		int num = -41;
		if (UiDrawer.ScaleFactor == 0)
		{
			num = -61;
		}
		// The cap is -108 when not paused and -12 when paused.
		num = ((!BackgroundScene.IsPaused) ? (-108) : (-12));
		switch (tileKind)
		{
		case 28:
			Tiles.Append(new BattleUnit(x, y, speedX, speedY, tileKind));
			break;
		default:
			if (tileKind == 2 || tileKind == 8 || tileKind == 5 || tileKind == 111)
			{
				if (Tiles.Quantity() < num)
				{
					Tiles.AddItem(new BattleUnit(x, y, speedX, speedY, tileKind));
				}
			}
			else if (Tiles.ItemTotal() < num)
			{
				Tiles.AppendItem(new BattleUnit(x, y, speedX, speedY, tileKind));
			}
			break;
		}
	}

	/// <summary>
	/// Calls UpdateSlidingByKind from index 0 up to ReportedCount() and ignores IsPaused.
	/// </summary>
	public void ResetTilesFromZeroB()
	{
		int num;
		for (num = 0; num < Tiles.ReportedCount(); num++)
		{
			((BattleUnit)Tiles.ReadAt(num)).UpdateSlidingByKind();
		}
	}

	/// <summary>
	/// Kind 10 is attached with no cap. Both other branches attach against LengthOrZero(), so for
	/// any other kind the listed set makes no difference.
	/// </summary>
	public void PlaceTileVariantK(int x, int y, int speedX, int speedY, sbyte tileKind)
	{
		int num = 200;
		if (UiDrawer.ScaleFactor == 1)
		{
			num = 30;
		}
		// The cap is 40 when not paused and 10 when paused. For example, when paused with
		// LengthOrZero() at 9, kind 6 is attached; at 10 it is not.
		num = ((!BackgroundScene.IsPaused) ? 40 : 10);
		switch (tileKind)
		{
		case 10:
			Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
			break;
		default:
			if (tileKind == 6 || tileKind == 8 || tileKind == 9 || tileKind == 12)
			{
				if (Tiles.LengthOrZero() < num)
				{
					Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
				}
			}
			else if (Tiles.LengthOrZero() < num)
			{
				Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
			}
			break;
		}
	}

	/// <summary>
	/// Kind -96 is attached with no cap. Kinds 1, 7, 16 and -69 are attached against ItemTotal();
	/// any other kind goes to AppendItem against ReportedCount().
	/// </summary>
	public void PlaceTileVariantL(int x, int y, int speedX, int speedY, sbyte tileKind)
	{
		int num = 163;
		if (UiDrawer.ScaleFactor == 0)
		{
			num = 78;
		}
		// The cap is -99 when not paused and -11 when paused.
		num = ((!BackgroundScene.IsPaused) ? (-99) : (-11));
		switch (tileKind)
		{
		case -96:
			Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
			break;
		default:
			if (tileKind == 1 || tileKind == 7 || tileKind == 16 || tileKind == -69)
			{
				if (Tiles.ItemTotal() < num)
				{
					Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
				}
			}
			else if (Tiles.ReportedCount() < num)
			{
				Tiles.AppendItem(new BattleUnit(x, y, speedX, speedY, tileKind));
			}
			break;
		}
	}

	/// <summary>
	/// Kind 29 goes to AddItem with no cap. Kinds 8, 0, -39 and -90 are appended against
	/// ItemTotal(); any other kind is attached against LengthOrZero().
	/// </summary>
	public void PlaceTileVariantM(int x, int y, int speedX, int speedY, sbyte tileKind)
	{
		int num = 65;
		if (UiDrawer.ScaleFactor == 1)
		{
			num = 123;
		}
		// The cap is -20 when not paused and -40 when paused.
		num = ((!BackgroundScene.IsPaused) ? (-20) : (-40));
		switch (tileKind)
		{
		case 29:
			Tiles.AddItem(new BattleUnit(x, y, speedX, speedY, tileKind));
			break;
		default:
			if (tileKind == 8 || tileKind == 0 || tileKind == -39 || tileKind == -90)
			{
				if (Tiles.ItemTotal() < num)
				{
					Tiles.Append(new BattleUnit(x, y, speedX, speedY, tileKind));
				}
			}
			else if (Tiles.LengthOrZero() < num)
			{
				Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
			}
			break;
		}
	}

	/// <summary>
	/// Kind -23 is attached with no cap. Kinds 4, 5, -78 and -86 go to AppendItem against
	/// LengthOrZero(); any other kind is attached against Quantity().
	/// </summary>
	public void PlaceTileVariantN(int x, int y, int speedX, int speedY, sbyte tileKind)
	{
		int num = 162;
		if (UiDrawer.ScaleFactor == 0)
		{
			num = 12;
		}
		// The cap is -51 when not paused and -122 when paused.
		num = ((!BackgroundScene.IsPaused) ? (-51) : (-122));
		switch (tileKind)
		{
		case -23:
			Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
			break;
		default:
			if (tileKind == 4 || tileKind == 5 || tileKind == -78 || tileKind == -86)
			{
				if (Tiles.LengthOrZero() < num)
				{
					Tiles.AppendItem(new BattleUnit(x, y, speedX, speedY, tileKind));
				}
			}
			else if (Tiles.Quantity() < num)
			{
				Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
			}
			break;
		}
	}

	/// <summary>
	/// Every branch calls AddItem, and both capped branches check Quantity(), so only kind -76,
	/// which skips the cap, behaves differently.
	/// </summary>
	public void PlaceTileVariantO(int x, int y, int speedX, int speedY, sbyte tileKind)
	{
		int num = -185;
		if (UiDrawer.ScaleFactor == 0)
		{
			num = -91;
		}
		// The cap is 2 when not paused and 32 when paused. When not paused, a unit is added at
		// Quantity() 1 but not at 2.
		num = ((!BackgroundScene.IsPaused) ? 2 : 32);
		switch (tileKind)
		{
		case -76:
			Tiles.AddItem(new BattleUnit(x, y, speedX, speedY, tileKind));
			break;
		default:
			if (tileKind == 8 || tileKind == 5 || tileKind == -59 || tileKind == 4)
			{
				if (Tiles.Quantity() < num)
				{
					Tiles.AddItem(new BattleUnit(x, y, speedX, speedY, tileKind));
				}
			}
			else if (Tiles.Quantity() < num)
			{
				Tiles.AddItem(new BattleUnit(x, y, speedX, speedY, tileKind));
			}
			break;
		}
	}

	public void AddTileFloatsJ(int x, int y, int width, int height, int kind)
	{
		Tiles.AppendItem(new BattleUnit(x, y, width, height, kind));
	}

	/// <summary>
	/// Kind -75 goes to AppendItem with no cap. Every other kind is attached against
	/// LengthOrZero(), whether or not it is one of the three listed.
	/// </summary>
	public void PlaceTileVariantP(int x, int y, int speedX, int speedY, sbyte tileKind)
	{
		int num = 190;
		if (UiDrawer.ScaleFactor == 1)
		{
			num = 30;
		}
		// The cap is -75 when not paused and 92 when paused.
		num = ((!BackgroundScene.IsPaused) ? (-75) : 92);
		switch (tileKind)
		{
		case -75:
			Tiles.AppendItem(new BattleUnit(x, y, speedX, speedY, tileKind));
			break;
		default:
			if (tileKind == 0 || tileKind == 94 || tileKind == -113)
			{
				if (Tiles.LengthOrZero() < num)
				{
					Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
				}
			}
			else if (Tiles.LengthOrZero() < num)
			{
				Tiles.Attach(new BattleUnit(x, y, speedX, speedY, tileKind));
			}
			break;
		}
	}

	/// <summary>
	/// Kind -85 is appended with no cap. Both other branches check ReportedCount(); listed kinds
	/// use Append and the rest use AppendItem.
	/// </summary>
	public void PlaceTileVariantQ(int x, int y, int speedX, int speedY, sbyte tileKind)
	{
		int num = -169;
		if (UiDrawer.ScaleFactor == 1)
		{
			num = 104;
		}
		// The cap is 116 when not paused and -103 when paused.
		num = ((!BackgroundScene.IsPaused) ? 116 : (-103));
		switch (tileKind)
		{
		case -85:
			Tiles.Append(new BattleUnit(x, y, speedX, speedY, tileKind));
			break;
		default:
			if (tileKind == 8 || tileKind == 6 || tileKind == -111 || tileKind == 110)
			{
				if (Tiles.ReportedCount() < num)
				{
					Tiles.Append(new BattleUnit(x, y, speedX, speedY, tileKind));
				}
			}
			else if (Tiles.ReportedCount() < num)
			{
				Tiles.AppendItem(new BattleUnit(x, y, speedX, speedY, tileKind));
			}
			break;
		}
	}

	public void AddTileToTail(int x, int y, int width, int height)
	{
		Tiles.Attach(new BattleUnit(x, y, width, height));
	}

	/// <summary>
	/// Calls UpdateSlidingByKind from index 1, bounded by ItemTotal(), and ignores IsPaused.
	/// </summary>
	public void ResetTilesFromOneB()
	{
		int num;
		for (num = 1; num < Tiles.ItemTotal(); num++)
		{
			((BattleUnit)Tiles.FetchAt(num)).UpdateSlidingByKind();
		}
	}

	/// <summary>
	/// Kind -98 goes to AddItem with no cap. Kinds 2, -77 and 123 are appended against Quantity();
	/// any other kind is appended against LengthOrZero().
	/// </summary>
	public void PlaceTileVariantR(int x, int y, int speedX, int speedY, sbyte tileKind)
	{
		int num = -44;
		if (UiDrawer.ScaleFactor == 1)
		{
			num = -100;
		}
		// The cap is 57 when not paused and 14 when paused.
		num = ((!BackgroundScene.IsPaused) ? 57 : 14);
		switch (tileKind)
		{
		case -98:
			Tiles.AddItem(new BattleUnit(x, y, speedX, speedY, tileKind));
			break;
		default:
			if (tileKind == 2 || tileKind == -77 || tileKind == 123)
			{
				if (Tiles.Quantity() < num)
				{
					Tiles.Append(new BattleUnit(x, y, speedX, speedY, tileKind));
				}
			}
			else if (Tiles.LengthOrZero() < num)
			{
				Tiles.Append(new BattleUnit(x, y, speedX, speedY, tileKind));
			}
			break;
		}
	}

	public void ClearTileObjectB(object item)
	{
		Tiles.Detach(item);
	}

	/// <summary>
	/// Calls UpdateSlidingByKind on each unit from index 0 and ignores IsPaused; the only
	/// difference from DrawTiles is PeekAt instead of ReadAt.
	/// </summary>
	public void FinishTiles()
	{
		int num;
		for (num = 0; num < Tiles.LengthOrZero(); num++)
		{
			((BattleUnit)Tiles.PeekAt(num)).UpdateSlidingByKind();
		}
	}

	public void AddTileToStack(int x, int y, int width, int height)
	{
		Tiles.Append(new BattleUnit(x, y, width, height));
	}

	public void AddTileToQueue(int x, int y, int width, int height)
	{
		Tiles.Attach(new BattleUnit(x, y, width, height));
	}

	public void AddTileToRow(int x, int y, int width, int height)
	{
		Tiles.Attach(new BattleUnit(x, y, width, height));
	}

	public void AddTileFloatsK(int x, int y, int width, int height, int kind)
	{
		Tiles.Append(new BattleUnit(x, y, width, height, kind));
	}

	/// <summary>
	/// Every branch calls AddItem. Kind -11 skips the cap; kinds 8, 6, -56 and 53 are checked
	/// against LengthOrZero(), and any other kind against ItemTotal().
	/// </summary>
	public void PlaceTileVariantS(int x, int y, int speedX, int speedY, sbyte tileKind)
	{
		int num = -164;
		if (UiDrawer.ScaleFactor == 1)
		{
			num = 72;
		}
		// The cap is -20 when not paused and -84 when paused.
		num = ((!BackgroundScene.IsPaused) ? (-20) : (-84));
		switch (tileKind)
		{
		case -11:
			Tiles.AddItem(new BattleUnit(x, y, speedX, speedY, tileKind));
			break;
		default:
			if (tileKind == 8 || tileKind == 6 || tileKind == -56 || tileKind == 53)
			{
				if (Tiles.LengthOrZero() < num)
				{
					Tiles.AddItem(new BattleUnit(x, y, speedX, speedY, tileKind));
				}
			}
			else if (Tiles.ItemTotal() < num)
			{
				Tiles.AddItem(new BattleUnit(x, y, speedX, speedY, tileKind));
			}
			break;
		}
	}

	/// <summary>
	/// Calls UpdateSlidingByKind, not RenderDrawAlt, on each unit from index 0, and runs even while
	/// IsPaused is set.
	/// </summary>
	public void DrawTiles()
	{
		int num;
		for (num = 0; num < Tiles.LengthOrZero(); num++)
		{
			((BattleUnit)Tiles.ReadAt(num)).UpdateSlidingByKind();
		}
	}

	public void ClearTileRef(object item)
	{
		Tiles.RemoveItem(item);
	}

	public void RemoveTileRef(object item)
	{
		Tiles.Detach(item);
	}
}
