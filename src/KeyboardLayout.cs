// In TouchScreenKeyboardType's order, so Open takes a KeyboardLayout cast to it (AccountName = 8, Unity's NintendoNetworkAccount).
public enum KeyboardLayout
{
    Default,
    ASCIICapable,
    NumbersAndPunctuation,
    Url,
    NumberPad,
    PhonePad,
    NamePhonePad,
    EmailAddress,
    AccountName,
    /// <summary>
    /// Alias for ASCIICapable with the same value 1, so either spelling casts to the same keyboard
    /// type.
    /// </summary>
    AsciiCapable = ASCIICapable
}
