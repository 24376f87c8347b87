public enum KeyboardLayout
{
    Default,
    ASCIICapable,
    NumberPad
}
