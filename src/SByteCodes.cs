/// <summary>
/// Holds a flat table of public sbyte constants, each giving a name of the form CodeNNN to a small
/// signed number between -126 and 127. The class has no methods or state, so other code only reads
/// these values. Because they are const, the compiler copies each value into every place that uses
/// it, so a change here reaches a caller only after that caller is recompiled. Values are not
/// unique: several runs restart from low numbers, so the same number can sit under more than one
/// name, and a name's position says nothing about its value.
/// </summary>
public class SByteCodes
{
	/// <summary>
	/// Code001 shares its value 3 with Code053 and Code219, and Code002 shares 4 with Code054 and
	/// Code220. Putting two such names as case labels in one switch is rejected by the compiler as
	/// a duplicate label, and an equality test cannot tell them apart.
	/// </summary>
	public const sbyte Code001 = 3;
	public const sbyte Code002 = 4;
	public const sbyte Code003 = 5;
	public const sbyte Code004 = 6;
	public const sbyte Code005 = 7;
	public const sbyte Code006 = 8;
	public const sbyte Code007 = 12;
	public const sbyte Code008 = 14;
	public const sbyte Code009 = 16;
	public const sbyte Code010 = 19;
	public const sbyte Code011 = 11;
	public const sbyte Code012 = 25;
	public const sbyte Code013 = 26;
	public const sbyte Code014 = 31;
	public const sbyte Code015 = 34;
	public const sbyte Code016 = 36;
	public const sbyte Code017 = 32;
	public const sbyte Code018 = 33;
	public const sbyte Code019 = 37;
	public const sbyte Code020 = 40;
	/// <summary>
	/// First negative value in the table. As a signed byte, -102 has the bit pattern 0x9A, so
	/// converting it to byte without overflow checking gives 154, that is 256 minus 102.
	/// </summary>
	public const sbyte Code021 = -102;
	public const sbyte Code022 = 43;
	public const sbyte Code023 = 45;
	public const sbyte Code024 = 10;
	public const sbyte Code025 = 48;
	public const sbyte Code026 = 47;
	public const sbyte Code027 = 50;
	public const sbyte Code028 = 52;
	public const sbyte Code029 = 20;
	public const sbyte Code030 = 51;
	public const sbyte Code031 = 53;
	public const sbyte Code032 = 59;
	public const sbyte Code033 = 69;
	public const sbyte Code034 = 70;
	public const sbyte Code035 = 71;
	public const sbyte Code036 = 72;
	public const sbyte Code037 = 73;
	public const sbyte Code038 = 74;
	public const sbyte Code039 = 63;
	public const sbyte Code040 = 64;
	public const sbyte Code041 = 75;
	public const sbyte Code042 = 76;
	public const sbyte Code043 = 78;
	public const sbyte Code044 = 81;
	public const sbyte Code045 = 82;
	public const sbyte Code046 = 84;
	public const sbyte Code047 = 86;
	public const sbyte Code048 = 88;
	public const sbyte Code049 = 89;
	/// <summary>
	/// Code050 to Code055 restart at 0 and count up to 5, so Code053 to Code055 (3, 4, 5) hold the
	/// same numbers as Code001 to Code003.
	/// </summary>
	public const sbyte Code050 = 0;
	public const sbyte Code051 = 1;
	public const sbyte Code052 = 2;
	public const sbyte Code053 = 3;
	public const sbyte Code054 = 4;
	public const sbyte Code055 = 5;
	public const sbyte Code056 = 92;
	public const sbyte Code057 = 93;
	public const sbyte Code058 = 95;
	public const sbyte Code059 = 96;
	public const sbyte Code060 = 97;
	public const sbyte Code061 = 99;
	public const sbyte Code062 = 100;
	public const sbyte Code063 = 101;
	public const sbyte Code064 = 102;
	public const sbyte Code065 = 103;
	public const sbyte Code066 = 104;
	public const sbyte Code067 = 105;
	public const sbyte Code068 = 106;
	public const sbyte Code069 = 107;
	public const sbyte Code070 = 108;
	public const sbyte Code071 = 109;
	public const sbyte Code072 = 110;
	public const sbyte Code073 = 111;
	public const sbyte Code074 = 112;
	public const sbyte Code075 = 113;
	public const sbyte Code076 = 114;
	public const sbyte Code077 = 115;
	public const sbyte Code078 = 119;
	public const sbyte Code079 = -71;
	public const sbyte Code080 = 123;
	public const sbyte Code081 = 124;
	public const sbyte Code082 = 125;
	public const sbyte Code083 = 126;
	public const sbyte Code084 = 17;
	public const sbyte Code085 = 27;
	public const sbyte Code086 = 80;
	/// <summary>
	/// Code087 repeats the value 59 already held by Code032, so code comparing a value against both
	/// names gets the same answer for each.
	/// </summary>
	public const sbyte Code087 = 59;
	public const sbyte Code088 = -3;
	public const sbyte Code089 = -5;
	public const sbyte Code090 = -6;
	public const sbyte Code091 = -7;
	public const sbyte Code092 = -10;
	public const sbyte Code093 = -4;
	public const sbyte Code094 = -12;
	public const sbyte Code095 = -14;
	public const sbyte Code096 = -17;
	public const sbyte Code097 = -18;
	public const sbyte Code098 = -19;
	public const sbyte Code099 = -21;
	public const sbyte Code100 = -22;
	public const sbyte Code101 = -23;
	public const sbyte Code102 = -24;
	public const sbyte Code103 = -25;
	public const sbyte Code104 = -100;
	public const sbyte Code105 = -26;
	/// <summary>
	/// Another run starts here at 1. Code106 and Code107 equal Code051 and Code052, and Code108 to
	/// Code110 (6, 7, 8) equal Code004 to Code006.
	/// </summary>
	public const sbyte Code106 = 1;
	public const sbyte Code107 = 2;
	public const sbyte Code108 = 6;
	public const sbyte Code109 = 7;
	public const sbyte Code110 = 8;
	public const sbyte Code111 = 15;
	public const sbyte Code112 = 16;
	public const sbyte Code113 = 18;
	public const sbyte Code114 = 9;
	public const sbyte Code115 = 28;
	public const sbyte Code116 = 30;
	public const sbyte Code117 = 31;
	public const sbyte Code118 = 35;
	public const sbyte Code119 = 29;
	public const sbyte Code120 = 32;
	public const sbyte Code121 = 33;
	public const sbyte Code122 = 34;
	public const sbyte Code123 = 38;
	public const sbyte Code124 = 39;
	public const sbyte Code125 = 41;
	public const sbyte Code126 = 43;
	public const sbyte Code127 = 47;
	public const sbyte Code128 = 21;
	public const sbyte Code129 = 22;
	public const sbyte Code130 = 23;
	public const sbyte Code131 = 54;
	public const sbyte Code132 = 58;
	public const sbyte Code133 = 24;
	public const sbyte Code134 = 49;
	public const sbyte Code135 = 25;
	public const sbyte Code136 = 26;
	public const sbyte Code137 = 56;
	public const sbyte Code138 = 60;
	public const sbyte Code139 = -28;
	public const sbyte Code140 = 77;
	public const sbyte Code141 = 79;
	public const sbyte Code142 = 80;
	public const sbyte Code143 = 83;
	public const sbyte Code144 = 84;
	public const sbyte Code145 = 85;
	public const sbyte Code146 = 87;
	/// <summary>
	/// 127 is sbyte.MaxValue, the largest value this field type can hold, so no constant here can
	/// be set higher without changing the declared type.
	/// </summary>
	public const sbyte Code147 = 127;
	public const sbyte Code148 = -2;
	/// <summary>
	/// Code149 holds -4, the same value as Code093.
	/// </summary>
	public const sbyte Code149 = -4;
	public const sbyte Code150 = -29;
	public const sbyte Code151 = -30;
	public const sbyte Code152 = -31;
	public const sbyte Code153 = -38;
	public const sbyte Code154 = -112;
	public const sbyte Code155 = -32;
	public const sbyte Code156 = -33;
	public const sbyte Code157 = -34;
	public const sbyte Code158 = -35;
	public const sbyte Code159 = -36;
	public const sbyte Code160 = -42;
	public const sbyte Code161 = -37;
	public const sbyte Code162 = -40;
	public const sbyte Code163 = -41;
	public const sbyte Code164 = -43;
	public const sbyte Code165 = -44;
	public const sbyte Code166 = -47;
	public const sbyte Code167 = -46;
	/// <summary>
	/// Code168 holds -47, the same value as Code166 two lines above.
	/// </summary>
	public const sbyte Code168 = -47;
	public const sbyte Code169 = -48;
	public const sbyte Code170 = -99;
	public const sbyte Code171 = -45;
	public const sbyte Code172 = -50;
	public const sbyte Code173 = -51;
	public const sbyte Code174 = -52;
	public const sbyte Code175 = -53;
	public const sbyte Code176 = -54;
	public const sbyte Code177 = -55;
	public const sbyte Code178 = -60;
	public const sbyte Code179 = -61;
	public const sbyte Code180 = -57;
	public const sbyte Code181 = -70;
	public const sbyte Code182 = -58;
	public const sbyte Code183 = -59;
	public const sbyte Code184 = -63;
	public const sbyte Code185 = -64;
	public const sbyte Code186 = -65;
	public const sbyte Code187 = -62;
	public const sbyte Code188 = -92;
	public const sbyte Code189 = -66;
	public const sbyte Code190 = -67;
	public const sbyte Code191 = -90;
	public const sbyte Code192 = -91;
	public const sbyte Code193 = -111;
	public const sbyte Code194 = -110;
	public const sbyte Code195 = -109;
	public const sbyte Code196 = -108;
	public const sbyte Code197 = -107;
	public const sbyte Code198 = -106;
	public const sbyte Code199 = -105;
	public const sbyte Code200 = -103;
	public const sbyte Code201 = -113;
	public const sbyte Code202 = -114;
	public const sbyte Code203 = -115;
	public const sbyte Code204 = -116;
	public const sbyte Code205 = -104;
	public const sbyte Code206 = -117;
	public const sbyte Code207 = -118;
	public const sbyte Code208 = -119;
	/// <summary>
	/// Code209 is 0, as are Code050 and Code216, so a default-initialised sbyte field, which is
	/// also 0, already compares equal to all three names.
	/// </summary>
	public const sbyte Code209 = 0;
	public const sbyte Code210 = 121;
	public const sbyte Code211 = 122;
	public const sbyte Code212 = -121;
	/// <summary>
	/// At -126 this is the lowest value in the table, two above sbyte.MinValue of -128; converted
	/// to byte without overflow checking it gives 130.
	/// </summary>
	public const sbyte Code213 = -126;
	public const sbyte Code214 = -68;
	public const sbyte Code215 = -98;
	/// <summary>
	/// Code216 to Code231 run from 0 to 5 and then 7 to 16, stepping over 6. From Code222 on, each
	/// value is one more than the name's distance from Code216; for example, Code231 is 15 names on
	/// and holds 16.
	/// </summary>
	public const sbyte Code216 = 0;
	public const sbyte Code217 = 1;
	public const sbyte Code218 = 2;
	public const sbyte Code219 = 3;
	public const sbyte Code220 = 4;
	public const sbyte Code221 = 5;
	public const sbyte Code222 = 7;
	public const sbyte Code223 = 8;
	public const sbyte Code224 = 9;
	public const sbyte Code225 = 10;
	public const sbyte Code226 = 11;
	public const sbyte Code227 = 12;
	public const sbyte Code228 = 13;
	public const sbyte Code229 = 14;
	public const sbyte Code230 = 15;
	public const sbyte Code231 = 16;
	/// <summary>
	/// Code232 holds 43, the same value as Code022 and Code126.
	/// </summary>
	public const sbyte Code232 = 43;
	public const sbyte Code233 = -89;
}
