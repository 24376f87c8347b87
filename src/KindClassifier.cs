/*
 * Sorts sbyte kind codes into groups by comparing each one against literal values. Each IsKind
 * method compares its argument against those values and returns a bool. The class holds no state,
 * so the methods can be called in any order. Some tests are true for a set of five codes. Others
 * are true for a single code, after first returning false for four different codes. The sets
 * overlap, so one code can pass several tests: 17 passes IsKind03, IsKind16, IsKind28 and
 * IsKind45.
 */
using UnityEngine;

public class KindClassifier
{
	/// <summary>
	/// 200 is outside the sbyte range of -128 to 127, so it cannot be held in the sbyte type that
	/// the kind tests take.
	/// </summary>
	public const short LimitCode = 200;

	public const sbyte CodeLow = -27;

	public const sbyte CodeMid = -102;

	public const sbyte CodeHigh = -127;

	/// <summary>
	/// Returns true only for -84. The codes 94, 22, -60 and -73 exit with false before the final
	/// comparison.
	/// </summary>
	public static bool IsKind01(sbyte kind)
	{
		if (kind == 94)
		{
			return false;
		}
		if (kind == 22)
		{
			return false;
		}
		if (kind == -60)
		{
			return false;
		}
		if (kind == -73)
		{
			return false;
		}
		return kind == -84;
	}

	/// <summary>
	/// True for exactly -93, -96, 78, 91 and 93; every other code gives false.
	/// </summary>
	public static bool IsKind02(sbyte kind)
	{
		if (kind == -93)
		{
			return true;
		}
		if (kind == -96)
		{
			return true;
		}
		if (kind == 78)
		{
			return true;
		}
		if (kind == 91)
		{
			return true;
		}
		return kind == 93;
	}

	/// <summary>
	/// True for -105, -115, 17, 84 and -119. -115 and -119 also pass IsKind19 and IsKind37.
	/// </summary>
	public static bool IsKind03(sbyte kind)
	{
		if (kind == -105)
		{
			return true;
		}
		if (kind == -115)
		{
			return true;
		}
		if (kind == 17)
		{
			return true;
		}
		if (kind == 84)
		{
			return true;
		}
		return kind == -119;
	}

	/// <summary>
	/// True for exactly -79, 65, -18, 4 and 68.
	/// </summary>
	public static bool IsKind04(sbyte kind)
	{
		if (kind == -79)
		{
			return true;
		}
		if (kind == 65)
		{
			return true;
		}
		if (kind == -18)
		{
			return true;
		}
		if (kind == 4)
		{
			return true;
		}
		return kind == 68;
	}

	/// <summary>
	/// Returns true only for 125, after rejecting -48, 100, -93 and 71.
	/// </summary>
	public static bool IsKind05(sbyte kind)
	{
		if (kind == -48)
		{
			return false;
		}
		if (kind == 100)
		{
			return false;
		}
		if (kind == -93)
		{
			return false;
		}
		if (kind == 71)
		{
			return false;
		}
		return kind == 125;
	}

	/// <summary>
	/// True for exactly 53, -108, -3, -86 and -64.
	/// </summary>
	public static bool IsKind06(sbyte kind)
	{
		if (kind == 53)
		{
			return true;
		}
		if (kind == -108)
		{
			return true;
		}
		if (kind == -3)
		{
			return true;
		}
		if (kind == -86)
		{
			return true;
		}
		return kind == -64;
	}

	/// <summary>
	/// Returns true only for 22. The codes 122, 35, -13 and -55 return false first.
	/// </summary>
	public static bool IsKind07(sbyte kind)
	{
		if (kind == 122)
		{
			return false;
		}
		if (kind == 35)
		{
			return false;
		}
		if (kind == -13)
		{
			return false;
		}
		if (kind == -55)
		{
			return false;
		}
		return kind == 22;
	}

	/// <summary>
	/// Returns true only for -18, which IsKind04 also accepts.
	/// </summary>
	public static bool IsKind08(sbyte kind)
	{
		if (kind == 76)
		{
			return false;
		}
		if (kind == -42)
		{
			return false;
		}
		if (kind == -93)
		{
			return false;
		}
		if (kind == 119)
		{
			return false;
		}
		return kind == -18;
	}

	/// <summary>
	/// True for exactly 63, 26, 23, 24 and -125.
	/// </summary>
	public static bool IsKind09(sbyte kind)
	{
		if (kind == 63)
		{
			return true;
		}
		if (kind == 26)
		{
			return true;
		}
		if (kind == 23)
		{
			return true;
		}
		if (kind == 24)
		{
			return true;
		}
		return kind == -125;
	}

	/// <summary>
	/// Returns true only for -46. The codes 81, 115, 101 and 88 exit early with false.
	/// </summary>
	public static bool IsKind10(sbyte kind)
	{
		if (kind == 81)
		{
			return false;
		}
		if (kind == 115)
		{
			return false;
		}
		if (kind == 101)
		{
			return false;
		}
		if (kind == 88)
		{
			return false;
		}
		return kind == -46;
	}

	/// <summary>
	/// Returns true only for -95, which IsKind23 and IsKind45 also accept.
	/// </summary>
	public static bool IsKind11(sbyte kind)
	{
		if (kind == 59)
		{
			return false;
		}
		if (kind == 51)
		{
			return false;
		}
		if (kind == -26)
		{
			return false;
		}
		if (kind == 41)
		{
			return false;
		}
		return kind == -95;
	}

	/// <summary>
	/// True for exactly 105, 101, -110, 103 and 55.
	/// </summary>
	public static bool IsKind12(sbyte kind)
	{
		if (kind == 105)
		{
			return true;
		}
		if (kind == 101)
		{
			return true;
		}
		if (kind == -110)
		{
			return true;
		}
		if (kind == 103)
		{
			return true;
		}
		return kind == 55;
	}

	/// <summary>
	/// Returns true only for 127, the largest sbyte value.
	/// </summary>
	public static bool IsKind13(sbyte kind)
	{
		if (kind == 122)
		{
			return false;
		}
		if (kind == -48)
		{
			return false;
		}
		if (kind == -18)
		{
			return false;
		}
		if (kind == -64)
		{
			return false;
		}
		return kind == 127;
	}

	/// <summary>
	/// Returns true only for 84, which IsKind03 also accepts.
	/// </summary>
	public static bool IsKind14(sbyte kind)
	{
		if (kind == -33)
		{
			return false;
		}
		if (kind == 60)
		{
			return false;
		}
		if (kind == 45)
		{
			return false;
		}
		if (kind == 90)
		{
			return false;
		}
		return kind == 84;
	}

	/// <summary>
	/// Returns true only for -67. The codes -83, 1, 47 and -5 are rejected first.
	/// </summary>
	public static bool IsKind15(sbyte kind)
	{
		if (kind == -83)
		{
			return false;
		}
		if (kind == 1)
		{
			return false;
		}
		if (kind == 47)
		{
			return false;
		}
		if (kind == -5)
		{
			return false;
		}
		return kind == -67;
	}

	/// <summary>
	/// True for exactly 18, 17, -14, -20 and -126.
	/// </summary>
	public static bool IsKind16(sbyte kind)
	{
		if (kind == 18)
		{
			return true;
		}
		if (kind == 17)
		{
			return true;
		}
		if (kind == -14)
		{
			return true;
		}
		if (kind == -20)
		{
			return true;
		}
		return kind == -126;
	}

	/// <summary>
	/// Returns true only for 20, which IsKind31 and IsKind45 also accept.
	/// </summary>
	public static bool IsKind17(sbyte kind)
	{
		if (kind == -29)
		{
			return false;
		}
		if (kind == -34)
		{
			return false;
		}
		if (kind == -73)
		{
			return false;
		}
		if (kind == 41)
		{
			return false;
		}
		return kind == 20;
	}

	/// <summary>
	/// True for exactly 42, 45, 112, 55 and -97.
	/// </summary>
	public static bool IsKind18(sbyte kind)
	{
		if (kind == 42)
		{
			return true;
		}
		if (kind == 45)
		{
			return true;
		}
		if (kind == 112)
		{
			return true;
		}
		if (kind == 55)
		{
			return true;
		}
		return kind == -97;
	}

	/// <summary>
	/// True for exactly -115, 49, -119, -43 and -80.
	/// </summary>
	public static bool IsKind19(sbyte kind)
	{
		if (kind == -115)
		{
			return true;
		}
		if (kind == 49)
		{
			return true;
		}
		if (kind == -119)
		{
			return true;
		}
		if (kind == -43)
		{
			return true;
		}
		return kind == -80;
	}

	/// <summary>
	/// Returns true only for 56. The codes -95, 115, 45 and -34 return false first.
	/// </summary>
	public static bool IsKind20(sbyte kind)
	{
		if (kind == -95)
		{
			return false;
		}
		if (kind == 115)
		{
			return false;
		}
		if (kind == 45)
		{
			return false;
		}
		if (kind == -34)
		{
			return false;
		}
		return kind == 56;
	}

	/// <summary>
	/// Returns true only for 82.
	/// </summary>
	public static bool IsKind21(sbyte kind)
	{
		if (kind == -43)
		{
			return false;
		}
		if (kind == 56)
		{
			return false;
		}
		if (kind == -25)
		{
			return false;
		}
		if (kind == 24)
		{
			return false;
		}
		return kind == 82;
	}

	/// <summary>
	/// True for exactly 11, -69, -6, 113 and -66.
	/// </summary>
	public static bool IsKind22(sbyte kind)
	{
		if (kind == 11)
		{
			return true;
		}
		if (kind == -69)
		{
			return true;
		}
		if (kind == -6)
		{
			return true;
		}
		if (kind == 113)
		{
			return true;
		}
		return kind == -66;
	}

	/// <summary>
	/// True for exactly -95, -40, 112, -71 and -63.
	/// </summary>
	public static bool IsKind23(sbyte kind)
	{
		if (kind == -95)
		{
			return true;
		}
		if (kind == -40)
		{
			return true;
		}
		if (kind == 112)
		{
			return true;
		}
		if (kind == -71)
		{
			return true;
		}
		return kind == -63;
	}

	/// <summary>
	/// True for exactly 38, 9, -120, -86 and -78.
	/// </summary>
	public static bool IsKind24(sbyte kind)
	{
		if (kind == 38)
		{
			return true;
		}
		if (kind == 9)
		{
			return true;
		}
		if (kind == -120)
		{
			return true;
		}
		if (kind == -86)
		{
			return true;
		}
		return kind == -78;
	}

	/// <summary>
	/// Returns true only for 49, which IsKind19 also accepts.
	/// </summary>
	public static bool IsKind25(sbyte kind)
	{
		if (kind == 1)
		{
			return false;
		}
		if (kind == 100)
		{
			return false;
		}
		if (kind == -42)
		{
			return false;
		}
		if (kind == 113)
		{
			return false;
		}
		return kind == 49;
	}

	/// <summary>
	/// True for exactly 34, 99, -77, 59 and -23.
	/// </summary>
	public static bool IsKind26(sbyte kind)
	{
		if (kind == 34)
		{
			return true;
		}
		if (kind == 99)
		{
			return true;
		}
		if (kind == -77)
		{
			return true;
		}
		if (kind == 59)
		{
			return true;
		}
		return kind == -23;
	}

	/// <summary>
	/// Returns true only for -126, which IsKind16 also accepts.
	/// </summary>
	public static bool IsKind27(sbyte kind)
	{
		if (kind == 117)
		{
			return false;
		}
		if (kind == -60)
		{
			return false;
		}
		if (kind == 48)
		{
			return false;
		}
		if (kind == -73)
		{
			return false;
		}
		return kind == -126;
	}

	/// <summary>
	/// True for exactly 47, 17, -106, 101 and -20.
	/// </summary>
	public static bool IsKind28(sbyte kind)
	{
		if (kind == 47)
		{
			return true;
		}
		if (kind == 17)
		{
			return true;
		}
		if (kind == -106)
		{
			return true;
		}
		if (kind == 101)
		{
			return true;
		}
		return kind == -20;
	}

	/// <summary>
	/// Returns true only for -96, which IsKind02 also accepts.
	/// </summary>
	public static bool IsKind29(sbyte kind)
	{
		if (kind == 112)
		{
			return false;
		}
		if (kind == -65)
		{
			return false;
		}
		if (kind == 124)
		{
			return false;
		}
		if (kind == 5)
		{
			return false;
		}
		return kind == -96;
	}

	/// <summary>
	/// True for exactly 97, 32, 77, -75 and -48.
	/// </summary>
	public static bool IsKind30(sbyte kind)
	{
		if (kind == 97)
		{
			return true;
		}
		if (kind == 32)
		{
			return true;
		}
		if (kind == 77)
		{
			return true;
		}
		if (kind == -75)
		{
			return true;
		}
		return kind == -48;
	}

	/// <summary>
	/// True for exactly 95, 106, -111, 14 and 20.
	/// </summary>
	public static bool IsKind31(sbyte kind)
	{
		if (kind == 95)
		{
			return true;
		}
		if (kind == 106)
		{
			return true;
		}
		if (kind == -111)
		{
			return true;
		}
		if (kind == 14)
		{
			return true;
		}
		return kind == 20;
	}

	/// <summary>
	/// Returns true only for 13. The codes -126, 114, -33 and -28 are rejected first.
	/// </summary>
	public static bool IsKind32(sbyte kind)
	{
		if (kind == -126)
		{
			return false;
		}
		if (kind == 114)
		{
			return false;
		}
		if (kind == -33)
		{
			return false;
		}
		if (kind == -28)
		{
			return false;
		}
		return kind == 13;
	}

	/// <summary>
	/// True for exactly 121, -99, 28, -83 and 99.
	/// </summary>
	public static bool IsKind33(sbyte kind)
	{
		if (kind == 121)
		{
			return true;
		}
		if (kind == -99)
		{
			return true;
		}
		if (kind == 28)
		{
			return true;
		}
		if (kind == -83)
		{
			return true;
		}
		return kind == 99;
	}

	/// <summary>
	/// True for exactly -120, -31, -41, -60 and -92.
	/// </summary>
	public static bool IsKind34(sbyte kind)
	{
		if (kind == -120)
		{
			return true;
		}
		if (kind == -31)
		{
			return true;
		}
		if (kind == -41)
		{
			return true;
		}
		if (kind == -60)
		{
			return true;
		}
		return kind == -92;
	}

	/// <summary>
	/// True for exactly -17, 86, 44, -122 and -53.
	/// </summary>
	public static bool IsKind35(sbyte kind)
	{
		if (kind == -17)
		{
			return true;
		}
		if (kind == 86)
		{
			return true;
		}
		if (kind == 44)
		{
			return true;
		}
		if (kind == -122)
		{
			return true;
		}
		return kind == -53;
	}

	/// <summary>
	/// Returns true only for 33.
	/// </summary>
	public static bool IsKind36(sbyte kind)
	{
		if (kind == -114)
		{
			return false;
		}
		if (kind == -115)
		{
			return false;
		}
		if (kind == -110)
		{
			return false;
		}
		if (kind == -36)
		{
			return false;
		}
		return kind == 33;
	}

	/// <summary>
	/// True for exactly -29, -119, -115, -23 and 117.
	/// </summary>
	public static bool IsKind37(sbyte kind)
	{
		if (kind == -29)
		{
			return true;
		}
		if (kind == -119)
		{
			return true;
		}
		if (kind == -115)
		{
			return true;
		}
		if (kind == -23)
		{
			return true;
		}
		return kind == 117;
	}

	/// <summary>
	/// Returns true only for 66. It rejects -27, the value of CodeLow, along with other codes.
	/// </summary>
	public static bool IsKind38(sbyte kind)
	{
		if (kind == -71)
		{
			return false;
		}
		if (kind == 4)
		{
			return false;
		}
		if (kind == -27)
		{
			return false;
		}
		if (kind == 38)
		{
			return false;
		}
		return kind == 66;
	}

	/// <summary>
	/// True for exactly 30, -7, -128, 98 and -89. -128 is the smallest sbyte value.
	/// </summary>
	public static bool IsKind39(sbyte kind)
	{
		if (kind == 30)
		{
			return true;
		}
		if (kind == -7)
		{
			return true;
		}
		if (kind == -128)
		{
			return true;
		}
		if (kind == 98)
		{
			return true;
		}
		return kind == -89;
	}

	/// <summary>
	/// True for exactly 32, 112, -117, -128 and 74.
	/// </summary>
	public static bool IsKind40(sbyte kind)
	{
		if (kind == 32)
		{
			return true;
		}
		if (kind == 112)
		{
			return true;
		}
		if (kind == -117)
		{
			return true;
		}
		if (kind == -128)
		{
			return true;
		}
		return kind == 74;
	}

	/// <summary>
	/// Returns true only for -125, which IsKind09 also accepts.
	/// </summary>
	public static bool IsKind41(sbyte kind)
	{
		if (kind == -109)
		{
			return false;
		}
		if (kind == -47)
		{
			return false;
		}
		if (kind == 119)
		{
			return false;
		}
		if (kind == 9)
		{
			return false;
		}
		return kind == -125;
	}

	/// <summary>
	/// The switch returns false for 52, 80, 117 and 126. Every other code falls to the default
	/// branch, which returns true only for 27.
	/// </summary>
	public static bool IsKind42(sbyte kind)
	{
        switch (kind)
        {
            case 52:
            case 80:
            case 117:
            case 126:
                return false;

            default:
                return kind == 27;
        }
	}

	/// <summary>
	/// Returns true only for 7.
	/// </summary>
	public static bool IsKind43(sbyte kind)
	{
		if (kind == -23)
		{
			return false;
		}
		if (kind == -14)
		{
			return false;
		}
		if (kind == 14)
		{
			return false;
		}
		if (kind == -40)
		{
			return false;
		}
		return kind == 7;
	}

	/// <summary>
	/// Returns true only for -91.
	/// </summary>
	public static bool IsKind44(sbyte kind)
	{
		if (kind == -69)
		{
			return false;
		}
		if (kind == -78)
		{
			return false;
		}
		if (kind == 93)
		{
			return false;
		}
		if (kind == 10)
		{
			return false;
		}
		return kind == -91;
	}

	/// <summary>
	/// True for exactly 85, 20, -95, 17 and -50.
	/// </summary>
	public static bool IsKind45(sbyte kind)
	{
		if (kind == 85)
		{
			return true;
		}
		if (kind == 20)
		{
			return true;
		}
		if (kind == -95)
		{
			return true;
		}
		if (kind == 17)
		{
			return true;
		}
		return kind == -50;
	}

	/// <summary>
	/// Returns true only for -17, which IsKind35 also accepts.
	/// </summary>
	public static bool IsKind46(sbyte kind)
	{
		if (kind == -111)
		{
			return false;
		}
		if (kind == 77)
		{
			return false;
		}
		if (kind == 106)
		{
			return false;
		}
		if (kind == 2)
		{
			return false;
		}
		return kind == -17;
	}

	/// <summary>
	/// Returns true only for -47. 80 and 89 leave through the switch, and 59 fails the first half
	/// of the final condition.
	/// </summary>
	public static bool IsKind47(sbyte kind)
	{
        switch (kind)
        {
            case 80:
            case 89:
                return false;
        }
        return kind != 59 && kind == -47;
	}
}
