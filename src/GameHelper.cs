/// <summary>
/// A static toolbox: fixed-point trigonometry from per-degree lookup tables, integer geometry
/// (point and rectangle tests, distance, angle between two points), random helpers built on the
/// shared RandomProvider, number and duration text, image loading with a record-store fallback, and
/// thin forwarders to RmsStorage. SineTable is filled when the class loads, but CosineTable and
/// TangentTable stay null until InitializeAssetsD builds them. So SinLookup, LookupCosineValueC,
/// FindTableIndexB and the ComputeAngle methods need that call first. All table lookups first pass
/// the angle through WrapDegrees360, and ComputeDistance relies on IntegerSqrtB.
/// </summary>
public class GameHelper {
	public const int ColorKeyPrimary = 16767817;
	public const int ColorKeySecondary = 8040447;
	public const int ColorKeyTertiary = 84643;
	public const int ColorKeyQuaternary = 2276847;
	public const int ColorKeyQuinary = 1144763;
	public const int ColorKeySenary = 2263535;
	public const int ColorKeySeptenary = 1133755;
	private static short[] CosineTable;
	private static int[] TangentTable;
	public static Texture2 SeparatorImage;
	public static Texture2 ServerImage;

	/// <summary>
	/// This and AppendLogEntry, RecordEventEntry, PersistRecord, StoreLogEntry and WriteRecordD are
	/// six identical forwards to RmsStorage.SaveRmsInt. Despite the names, nothing is appended or
	/// logged here.
	/// </summary>
	public static void WriteLogEntry(string key, int value) {
		RmsStorage.SaveRmsInt(key, value);
	}

	/// <summary>
	/// LoadArmyIpLink reads back the same "ARMYIPlink" key, so the two literals must stay equal.
	/// </summary>
	public static void SaveArmyIpLink(string link) {
		RmsStorage.SaveRmsString("ARMYIPlink", link);
	}

	public static int LoadedSpriteFlagsA = UiDrawer.FlagSnapBottom | UiDrawer.FlagHalfWidth;
	public static int LoadedSpriteFlagsB = UiDrawer.FlagSnapBottom | UiDrawer.FlagDocked;
	public static int LoadedSpriteFlagsC = UiDrawer.FlagSnapBottom | UiDrawer.FlagFullWidth;
	public static int OverlaySpriteFlagsA = UiDrawer.FlagFullHeight | UiDrawer.FlagHalfWidth;
	public static int OverlaySpriteFlagsB = UiDrawer.FlagFullHeight | UiDrawer.FlagDocked;
	public static int OverlaySpriteFlagsC = UiDrawer.FlagFullHeight | UiDrawer.FlagFullWidth;
	public static int HeaderSpriteFlagsA = UiDrawer.FlagHalfHeight | UiDrawer.FlagHalfWidth;
	public static int HeaderSpriteFlagsB = UiDrawer.FlagHalfHeight | UiDrawer.FlagDocked;
	public static int[] PaletteColors = new int[]{1618168, 1938102, 43488, 16316528, 1628316, 3270903, 3576979, 6999725, 14594155, 8562616, 16026508, 1052688, 13952747, 15268088, 1628316, 6269332, 3940431, 3940431};
	public static RandomProvider RandomSource = new RandomProvider();
	/// <summary>
	/// One entry per degree from 0 to 90, rising from 0 to 1024. InitializeAssetsD derives
	/// CosineTable and TangentTable from it, so its length must stay 91.
	/// </summary>
	private static short[] SineTable = new short[]{0, 18, 36, 54, 71, 89, 107, 125, 143, 160, 178, 195, 213, 230, 248, 265, 282, 299, 316, 333, 350, 367, 384, 400, 416, 433, 449, 465, 481, 496, 512, 527, 543, 558, 573, 587, 602, 616, 630, 644, 658, 672, 685, 698, 711, 724, 737, 749, 761, 773, 784, 796, 807, 818, 828, 839, 849, 859, 868, 878, 887, 896, 904, 912, 920, 928, 935, 943, 949, 956, 962, 968, 974, 979, 984, 989, 994, 998, 1002, 1005, 1008, 1011, 1014, 1016, 1018, 1020, 1022, 1023, 1023, 1024, 1024};
	public static ObjectList SharedCache = new ObjectList();

	/// <summary>
	/// Only the first digit below the unit is kept. For 1,500,000,000 the fraction is 500,000,000 /
	/// 100,000,000 = 5 and the count becomes 1, giving "1,5" plus the unit; an exact 2,000,000
	/// gives "2" plus the unit. Counts below a million, negatives included, come back as plain
	/// digits.
	/// </summary>
	public static string FormatAbbreviatedCount(int count) {
		string number = string.Empty;
		string unit = string.Empty;
		number = string.Empty;
		if (count >= 1000000000) {
			unit = Strings.COEDADEDKJH();
			long fraction = count % 1000000000 / 100000000;
			count /= 1000000000;
			number = count.ToString() + string.Empty;
			if (fraction > 0L) {
				return number + "," + fraction.ToString() + unit;
			}

			return number + unit;
		}

		if (count >= 1000000) {
			unit = Strings.CFPLKAHGPGH();
			long fraction = count % 1000000 / 100000;
			count /= 1000000;
			number = count.ToString() + string.Empty;
			if (fraction > 0L) {
				return number + "," + fraction.ToString() + unit;
			}

			return number + unit;
		}

		return count.ToString() + string.Empty;
	}

	/// <summary>
	/// The packet body is read as an Int32 length followed by that many bytes. Any exception is
	/// reported through LifecycleHooks.OnLoad with the opcode and yields null, so callers must
	/// check for null.
	/// </summary>
	public static sbyte[] ReadResponseBytes(Packet packet) {
		try {
			int length = packet.GetReader().ReadInt32();
			LogDebugMessage("lent = " + length.ToString());
			sbyte[] data = new sbyte[length];
			packet.GetReader().ReadSBytes(ref data);
			return data;
		} catch (System.Exception) {
			LifecycleHooks.OnLoad("readByteArray cres " + packet.Opcode.ToString());
		}

		return null;
	}

	public static string LoadArmyIpLink() {
		return RmsStorage.ReadRmsStringByKey("ARMYIPlink");
	}

	public static void AppendLogEntry(string key, int value) {
		RmsStorage.SaveRmsInt(key, value);
	}

	public static string LoadResourcePath(string key) {
		return RmsStorage.ReadRmsStringByKey(key);
	}

	public static void ReservedHookA() {
	}

	public static void SaveStringPair(string key, string value) {
		RmsStorage.SaveRmsString(key, value);
	}

	public static void ReservedHookB() {
	}

	/// <summary>
	/// Exceptions from CreateImage are swallowed. LogDebugMessage has an empty body, so a failure
	/// shows only as the null return.
	/// </summary>
	public static Texture2 TryLoadImage(string path) {
		Texture2 image = null;
		try {
			image = Texture2.CreateImage(path);
		} catch (System.Exception) {
		}

		if (image == null) {
			LogDebugMessage("Load image '" + path + "': ERROR!!!");
		}

		return image;
	}

	public static void ReservedHookC() {
	}

	/// <summary>
	/// The test is half-open: a rect at x 10 with width 5 contains x 10 to 14 but not 15.
	/// </summary>
	public static bool IsInsideRect(int pointX, int pointY, int rectX, int rectY, int rectWidth, int rectHeight) {
		if (pointX < rectX || pointX >= rectX + rectWidth || pointY < rectY || pointY >= rectY + rectHeight) {
			return false;
		}

		return true;
	}

	public static void RecordEventEntry(string key, int value) {
		RmsStorage.SaveRmsInt(key, value);
	}

	/// <summary>
	/// Returns TangentTable entries with a sign per quadrant. For 45 it returns 1024; for 135 it
	/// returns -1024. An exact 90 falls in the second branch and gives -int.MaxValue.
	/// </summary>
	public static int SinLookup(int angle) {
		angle = WrapDegrees360(angle);
		if (angle >= 0 && angle < 90) {
			return TangentTable[angle];
		}

		if (angle >= 90 && angle < 180) {
			return -TangentTable[180 - angle];
		}

		if (angle >= 180 && angle < 270) {
			return TangentTable[angle - 180];
		}

		return -TangentTable[360 - angle];
	}

	public static void PersistRecord(string key, int value) {
		RmsStorage.SaveRmsInt(key, value);
	}

	public static string GetStarResource() {
		return RmsStorage.ReadRmsStringByKey("*");
	}

	/// <summary>
	/// For (0,0) to (3,4) the squared sum is 25, and IntegerSqrtB returns 5.
	/// </summary>
	public static int ComputeDistance(int x1, int y1, int x2, int y2) {
		return IntegerSqrtB((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
	}

	public static void ReservedHookD(string text) {
	}

	public static void ReservedHookE(string text) {
	}

	/// <summary>
	/// Only one turn is added or removed, so the result lies in 0 to 359 only for inputs from -360
	/// to 719. The table lookups index with the result, so callers must stay in that range.
	/// </summary>
	public static int WrapDegrees360(int angle) {
		if (angle >= 360) {
			angle -= 360;
		}

		if (angle < 0) {
			angle += 360;
		}

		return angle;
	}

	public static void SaveStringPairC(string key, string value) {
		RmsStorage.SaveRmsString(key, value);
	}

	public static void ReservedHookF(string text) {
	}

	public static bool IsNotSpecialCode(int code) {
		return !(code == 169);
	}

	public static void SaveStringPairD(string key, string value) {
		RmsStorage.SaveRmsString(key, value);
	}

	public static int AbsoluteValueB(int value) {
		if (value > 0) {
			return value;
		}

		return -value;
	}

	public static int ToUnsignedByte(sbyte value) {
		return value & 255;
	}

	/// <summary>
	/// The loop retries until the remainder is nonzero, so a range of 1 or -1 never ends. The sign
	/// of the result follows the sign of RandomAny28's value.
	/// </summary>
	public static int NextNonZeroRandom(int range) {
		int result = 0;
		while (result == 0) {
			result = RandomSource.RandomAny28() % range;
		}

		return result;
	}

	public static bool IsNotWhiteColor(int color) {
		return !(color == 16777215);
	}

	/// <summary>
	/// Each level recurses past the first separator, and the deepest call sizes the array to the
	/// number of pieces. On the way back each level stores its own piece. For "a/b/c" with "/" and
	/// index 0, the result is ["a","b","c"].
	/// </summary>
	public static string[] SplitStringFromEnd(string text, string separator, int index) {
		int position = text.IndexOf(separator);
		string[] parts;
		if (position >= 0) {
			parts = SplitStringFromEnd(text.Substring(position + separator.Length), separator, index + 1);
		} else {
			parts = new string[index + 1];
			position = text.Length;
		}

		parts[index] = text.Substring(0, position);
		return parts;
	}

	public static int AddRandomOffset(int min, int max) {
		return min + RandomSource.RandomBelow27(max - min);
	}

	public static int AbsoluteValueC(int value) {
		if (value > 0) {
			return value;
		}

		return -value;
	}

	/// <summary>
	/// This is integer Newton iteration starting at (value+1)/2, and it stops once two successive
	/// estimates differ by at most 1. For 25 the estimates run 13, 6, 5, and 5 is returned. Zero
	/// and negatives return 0.
	/// </summary>
	public static int IntegerSqrtB(int value) {
		if (value <= 0) {
			return 0;
		}

		int estimate = (value + 1) / 2;
		int previous;
		do {
			previous = estimate;
			estimate = estimate / 2 + value / (2 * estimate);
		} while (AbsoluteValueB(previous - estimate) > 1);

		return estimate;
	}

	public static int NextRandomModulo(int range) {
		return RandomSource.RandomAny23() % range;
	}

	/// <summary>
	/// Edges count as overlap because of &gt;= and &lt;=. A rect at x 0 with width 10 overlaps one
	/// starting at x 10.
	/// </summary>
	public static bool RectanglesOverlap(int x1, int y1, int width1, int height1, int x2, int y2, int width2, int height2) {
		return x1 + width1 >= x2 && x1 <= x2 + width2 && y1 + height1 >= y2 && !(y1 > y2 + height2);
	}

	public static void ReservedHookG(string message) {
	}

	/// <summary>
	/// X moves by the step stored in Y (±1). A falling step reverses once |X| passes limit, and a
	/// rising step reverses once X passes 5. The updated Bounds is returned.
	/// </summary>
	public static Bounds AdvanceBouncerThree(Bounds bouncer, int limit) {
		bouncer.X += bouncer.Y;
		if (bouncer.Y == -1 && AbsoluteValueB(bouncer.X) > limit) {
			bouncer.Y *= -1;
		}

		if (bouncer.Y == 1 && bouncer.X > 5) {
			bouncer.Y *= -1;
		}

		return bouncer;
	}

	public static bool IsCodeThirtyNine(int code) {
		return (code == 39 ? 1 : 0) == 1;
	}

	public static bool IsCodeEleven(int code) {
		return (code == 11 ? 1 : 0) == 1;
	}

	public static void ReservedHookH(string text) {
	}

	public static void SaveStringPairE(string key, string value) {
		RmsStorage.SaveRmsString(key, value);
	}

	public static void ReservedHookI(UiDrawer graphics) {
	}

	public static void WriteRecordD(string key, int value) {
		RmsStorage.SaveRmsInt(key, value);
	}

	public static void ReservedHookJ(UiDrawer graphics) {
	}

	public static void SaveIconMenuPath(string value) {
		RmsStorage.SaveRmsString("/iconmenu.png", value);
	}

	public static int NextNonZeroRandomC(int range) {
		int result = 0;
		while (result == 0) {
			result = RandomSource.RandomAny23() % range;
		}

		return result;
	}

	public static void LogErrorMessage(string message) {
	}

	/// <summary>
	/// Same as AdvanceBouncerThree, but a rising step reverses as soon as X passes 0.
	/// </summary>
	public static Bounds AdvanceBouncerFour(Bounds bouncer, int limit) {
		bouncer.X += bouncer.Y;
		if (bouncer.Y == -1 && AbsoluteValueB(bouncer.X) > limit) {
			bouncer.Y *= -1;
		}

		if (bouncer.Y == 1 && bouncer.X > 0) {
			bouncer.Y *= -1;
		}

		return bouncer;
	}

	/// <summary>
	/// The path gets the resource prefix and "/x" plus the scale factor, then GameMain strips the
	/// extension. If CreateImage throws, the bytes are read from RmsStorage under "x" plus the
	/// scale plus the final path segment. For scale 2 and ".../b", that key is "x2b". Either
	/// failure is logged, and the method returns null.
	/// </summary>
	public static Texture2 LoadXImage(string path) {
		path = PlatformInfo.ResourcePrefix + "/x" + UiDrawer.ScaleFactor.ToString() + path;
		path = GameMain.StripPngExtension(path);
		Texture2 image = null;
		try {
			image = Texture2.CreateImage(path);
		} catch (System.Exception) {
			try {
				string[] parts = SplitStringFromEnd(path, "/", 0);
				sbyte[] data = RmsStorage.LoadRmsBytes("x" + UiDrawer.ScaleFactor.ToString() + parts[parts.Length - 1]);
				if (data != null) {
					image = Texture2.CreateImage(data, 0, data.Length);
					data = null;
				} else {
					LifecycleHooks.OnLoad("loadImageRMS1: " + path);
				}
			} catch (System.Exception) {
				LifecycleHooks.OnLoad("loadImageRMS2: " + path);
			}
		}

		return image;
	}

	/// <summary>
	/// The ratio |dy*1024/dx| is matched against TangentTable, then mirrored into the right
	/// quadrant. For dx -10 and dy 10 the ratio is 1024, giving 45 and then 135. When dx is 0 the
	/// result is 90 for positive dy and 270 otherwise, including dy 0.
	/// </summary>
	public static int ComputeAngleDegrees(int deltaX, int deltaY) {
		int angle;
		if (deltaX != 0) {
			angle = FindTableIndexB(AbsoluteValueB((deltaY << 10) / deltaX));
			if (deltaY >= 0 && deltaX < 0) {
				angle = 180 - angle;
			}

			if (deltaY < 0 && deltaX < 0) {
				angle = 180 + angle;
			}

			if (deltaY < 0 && deltaX >= 0) {
				angle = 360 - angle;
			}
		} else {
			angle = deltaY <= 0 ? 270 : 90;
		}

		return angle;
	}

	public static Texture2 LoadImageOrLogA(string path) {
		Texture2 image = null;
		try {
			image = Texture2.CreateImage(path);
		} catch (System.Exception) {
		}

		if (image == null) {
			LogErrorMessage(" ************** " + path + "/gui2/cmd.png");
		}

		return image;
	}

	/// <summary>
	/// Negative hours, minutes and seconds are clamped to 0, so -5 gives "0:00:00" in compact form.
	/// Hours are zero-padded only when days are shown: 90061 gives "1n 01:01:01", but 3661 gives
	/// "1:01:01".
	/// </summary>
	public static string FormatDurationLabel(int seconds, bool compact) {
		int days = seconds / 86400;
		int remainder = seconds % 86400;
		int hours = remainder / 3600;
		int rest = remainder % 3600;
		int minutes = rest / 60;
		int secs = rest % 60;
		if (secs < 0) {
			secs = 0;
		}

		if (minutes < 0) {
			minutes = 0;
		}

		if (hours < 0) {
			hours = 0;
		}

		if (compact) {
			return (days <= 0 ? string.Empty : days.ToString() + "n " + (hours >= 10 ? string.Empty : "0")) + hours.ToString() + ":" + (minutes >= 10 ? string.Empty : "0") + minutes.ToString() + ":" + (secs >= 10 ? string.Empty : "0") + secs.ToString();
		}

		return (days <= 0 ? string.Empty : days.ToString() + " ngÃ\u00A0y ") + string.Empty + hours.ToString() + " ngÃ\u00A0y.";
	}

	public static string GetBlackSmokePath() {
		return RmsStorage.ReadRmsStringByKey("/eff/blacksmoke.png");
	}

	public static string EncodeResourcePath(string key) {
		return RmsStorage.ReadRmsStringByKey(key);
	}

	public static void ReservedHookK(UiDrawer graphics) {
	}

	public static void LogDebugMessage(string message) {
	}

	public static int AbsoluteValueD(int value) {
		if (value > 0) {
			return value;
		}

		return -value;
	}

	public static void StoreLogEntry(string key, int value) {
		RmsStorage.SaveRmsInt(key, value);
	}

	/// <summary>
	/// TangentTable uses the same 1024 scale as SineTable: at 45 degrees it is (724&lt;&lt;10)/724
	/// = 1024. Entry 90 has a zero cosine and is set to int.MaxValue instead of dividing.
	/// </summary>
	public static void InitializeAssetsD() {
		MainMenuScreen3.StoneImage = GameMain.LoadImageAsset("/gui2/stone.png");
		SeparatorImage = GameMain.LoadImageAsset("/iconmenu.png");
		ServerImage = GameMain.LoadImageAsset("/iconcam.png");
		CosineTable = new short[91];
		TangentTable = new int[91];
		for (int angle = 0; angle <= 90; angle++) {
			CosineTable[angle] = SineTable[90 - angle];
			if (CosineTable[angle] == 0) {
				TangentTable[angle] = int.MaxValue;
			} else {
				TangentTable[angle] = (SineTable[angle] << 10) / CosineTable[angle];
			}
		}
	}

	public static Texture2 LoadImageOrLogB(string path) {
		Texture2 image = null;
		try {
			image = Texture2.CreateImage(path);
		} catch (System.Exception) {
		}

		if (image == null) {
			LogErrorMessage("Trạng" + path + "img w= ");
		}

		return image;
	}

	/// <summary>
	/// Angles from 315 up are folded back, so 350 becomes 10 while 300 stays 300.
	/// </summary>
	public static int ComputeAngleNormalized(int deltaX, int deltaY) {
		int angle = ComputeAngleDegrees(deltaX, deltaY);
		if (angle >= 315) {
			angle = 360 - angle;
		}

		return angle;
	}

	/// <summary>
	/// Groups of three digits are prefixed from the right with "." and zero-padded. 1234567 becomes
	/// "1.234.567", and 1005 becomes "1.005". The loop ends at the first value below 1000, and
	/// negatives come back as plain digits.
	/// </summary>
	public static string FormatDecimalLabel(int value) {
		string result = string.Empty;
		for (int groups = value / 1000 + 1, i = 0; i < groups; i++) {
			if (value >= 1000) {
				int group = value % 1000;
				result = group != 0 ? group >= 10 ? group >= 100 ? "." + group.ToString() + result : ".0" + group.ToString() + result : ".00" + group.ToString() + result : ".000" + result;
				value /= 1000;
			} else {
				result = value.ToString() + result;
				break;
			}
		}

		return result;
	}

	/// <summary>
	/// Reads two bytes big-endian as unsigned: bytes 1 and -1 give 1&lt;&lt;8 | 255 = 511. The
	/// array needs at least offset + 2 entries.
	/// </summary>
	public static int ReadPackedValueC(int offset, sbyte[] data) {
		return ToUnsignedByte(data[offset]) << 8 | ToUnsignedByte(data[offset + 1]);
	}

	public static int NextRandomModuloB(int range) {
		return RandomSource.RandomAny14() % range;
	}

	public static void SaveStringPairF(string key, string value) {
		RmsStorage.SaveRmsString(key, value);
	}

	public static bool IsCodeFifteen(int code) {
		return (code == 15 ? 1 : 0) == 1;
	}

	public static int NextRandomOffset(int min, int max) {
		return min + RandomSource.RandomBelow7(max - min);
	}

	public static string GetLastGrabLabel() {
		return RmsStorage.ReadRmsStringByKey("last  grap= ");
	}

	/// <summary>
	/// Sign follows the quadrant. For 210 it returns -SineTable[30], which is -512, and for 90 it
	/// returns 1024.
	/// </summary>
	public static int LookupSineValueC(int angle) {
		angle = WrapDegrees360(angle);
		if (angle >= 0 && angle < 90) {
			return SineTable[angle];
		}

		if (angle >= 90 && angle < 180) {
			return SineTable[180 - angle];
		}

		if (angle >= 180 && angle < 270) {
			return -SineTable[angle - 180];
		}

		return -SineTable[360 - angle];
	}

	public static void ReservedHookL(string message) {
	}

	/// <summary>
	/// Returns the shorter signed turn from from to to. From 350 to 10 the raw -340 becomes 20. The
	/// result stays within ±180 when both inputs are in 0 to 359.
	/// </summary>
	public static int AngleDeltaC(int from, int to) {
		int delta = to - from;
		if (delta < -180) {
			return delta + 360;
		}

		if (delta > 180) {
			return delta - 360;
		}

		return delta;
	}

	/// <summary>
	/// The first angle whose tangent reaches value is returned. Entry 90 holds int.MaxValue, so
	/// once the tables are built the search stops by index 90 for any input.
	/// </summary>
	public static int FindTableIndexB(int value) {
		for (int angle = 0; angle <= 90; angle++) {
			if (TangentTable[angle] >= value) {
				return angle;
			}
		}

		return 0;
	}

	public static Bounds AdvanceBouncerFive(Bounds bouncer, int limit) {
		bouncer.X += bouncer.Y;
		if (bouncer.Y == -1 && AbsoluteValueB(bouncer.X) > limit) {
			bouncer.Y *= -1;
		}

		if (bouncer.Y == 1 && bouncer.X > 0) {
			bouncer.Y *= -1;
		}

		return bouncer;
	}

	/// <summary>
	/// For 120 it returns -CosineTable[60], which equals -SineTable[30], or -512.
	/// </summary>
	public static int LookupCosineValueC(int angle) {
		angle = WrapDegrees360(angle);
		if (angle >= 0 && angle < 90) {
			return CosineTable[angle];
		}

		if (angle >= 90 && angle < 180) {
			return -CosineTable[180 - angle];
		}

		if (angle >= 180 && angle < 270) {
			return -CosineTable[angle - 180];
		}

		return CosineTable[360 - angle];
	}
}
