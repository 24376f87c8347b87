/// <summary>
/// Defines 66 signed-byte constants, each named after its own decimal value, with Minus marking the
/// three negative ones. The trailing comments give each value's byte in hex. The class has no state
/// and no methods, so callers only read these values by name. Because they are declared const, the
/// compiler copies each value into every place that uses it, so a changed value reaches other
/// assemblies only after they are rebuilt.
/// </summary>
public class StatusCodes
{
    /// <summary>
    /// The type is sbyte, so every value must lie between -128 and 127. A positive value above 127
    /// fails to compile here rather than wrapping.
    /// </summary>
    public const sbyte    Code1                         =  1;         // 0x01
    public const sbyte    Code2                         =  2;         // 0x02
    public const sbyte    Code5                         =  5;         // 0x05
    public const sbyte    Code6                         =  6;         // 0x06
    public const sbyte    Code7                         =  7;         // 0x07
    public const sbyte    Code8                         =  8;         // 0x08
    public const sbyte    Code15                        =  15;        // 0x0F
    public const sbyte    Code16                        =  16;        // 0x10
    public const sbyte    Code19                        =  19;        // 0x13
    /// <summary>
    /// The declaration order is not numeric: 19 comes before 18, and later 127 comes before 94.
    /// Nothing depends on this order, since each constant is used by name. No two constants here
    /// share a value.
    /// </summary>
    public const sbyte    Code18                        =  18;        // 0x12
    public const sbyte    Code9                         =  9;         // 0x09
    public const sbyte    Code11                        =  11;        // 0x0B
    public const sbyte    Code28                        =  28;        // 0x1C
    public const sbyte    Code30                        =  30;        // 0x1E
    public const sbyte    Code31                        =  31;        // 0x1F
    public const sbyte    Code35                        =  35;        // 0x23
    public const sbyte    Code29                        =  29;        // 0x1D
    public const sbyte    Code36                        =  36;        // 0x24
    public const sbyte    Code32                        =  32;        // 0x20
    public const sbyte    Code33                        =  33;        // 0x21
    public const sbyte    Code34                        =  34;        // 0x22
    public const sbyte    Code40                        =  40;        // 0x28
    public const sbyte    Code38                        =  38;        // 0x26
    public const sbyte    Code39                        =  39;        // 0x27
    public const sbyte    Code42                        =  42;        // 0x2A
    public const sbyte    Code41                        =  41;        // 0x29
    public const sbyte    Code43                        =  43;        // 0x2B
    public const sbyte    Code47                        =  47;        // 0x2F
    public const sbyte    Code48                        =  48;        // 0x30
    /// <summary>
    /// The values 20 to 23 appear after 48. The set is sparse, and numbers such as 3, 4 and 10 have
    /// no constant.
    /// </summary>
    public const sbyte    Code20                        =  20;        // 0x14
    public const sbyte    Code21                        =  21;        // 0x15
    public const sbyte    Code22                        =  22;        // 0x16
    public const sbyte    Code23                        =  23;        // 0x17
    public const sbyte    Code53                        =  53;        // 0x35
    public const sbyte    Code54                        =  54;        // 0x36
    public const sbyte    Code58                        =  58;        // 0x3A
    public const sbyte    Code63                        =  63;        // 0x3F
    public const sbyte    Code49                        =  49;        // 0x31
    public const sbyte    Code25                        =  25;        // 0x19
    public const sbyte    Code26                        =  26;        // 0x1A
    public const sbyte    Code56                        =  56;        // 0x38
    public const sbyte    Code60                        =  60;        // 0x3C
    public const sbyte    Code68                        =  68;        // 0x44
    public const sbyte    Code69                        =  69;        // 0x45
    public const sbyte    Code70                        =  70;        // 0x46
    public const sbyte    Code71                        =  71;        // 0x47
    public const sbyte    Code72                        =  72;        // 0x48
    public const sbyte    Code73                        =  73;        // 0x49
    public const sbyte    Code74                        =  74;        // 0x4A
    public const sbyte    Code75                        =  75;        // 0x4B
    public const sbyte    Code77                        =  77;        // 0x4D
    public const sbyte    Code78                        =  78;        // 0x4E
    public const sbyte    Code79                        =  79;        // 0x4F
    public const sbyte    Code80                        =  80;        // 0x50
    public const sbyte    Code81                        =  81;        // 0x51
    public const sbyte    Code83                        =  83;        // 0x53
    public const sbyte    Code84                        =  84;        // 0x54
    public const sbyte    Code85                        =  85;        // 0x55
    public const sbyte    Code87                        =  87;        // 0x57
    /// <summary>
    /// 127 (0x7F) is the largest value an sbyte can hold, so it is the top of the range this class
    /// can express.
    /// </summary>
    public const sbyte    Code127                       =  127;       // 0x7F
    public const sbyte    Code94                        =  94;        // 0x5E
    public const sbyte    Code98                        =  98;        // 0x62
    public const sbyte    Code110                       =  110;       // 0x6E
    /// <summary>
    /// Each negative value's hex comment shows its two's-complement byte: -2 becomes 256 - 2 = 254,
    /// shown as 0xFE. A raw byte read from a stream holds 254, not -2, so it compares equal to this
    /// constant only after being reinterpreted as sbyte.
    /// </summary>
    public const sbyte    CodeMinus2                    =  -2;        // 0xFE
    public const sbyte    CodeMinus4                    =  -4;        // 0xFC
    /// <summary>
    /// The same mapping gives 256 - 28 = 228, or 0xE4, for -28, and 252, or 0xFC, for the -4 above.
    /// </summary>
    public const sbyte    CodeMinus28                   =  -28;       // 0xE4
}
