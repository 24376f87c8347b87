/*
 * Connects Unity's on-screen TouchScreenKeyboard to MenuButton events through two static fields
 * that every method here shares. A BeginLoad method stores the target button, sets the static
 * hideInput flag, and opens a keyboard whose layout and secure flag depend on its mode argument;
 * the keyboard is kept in activeState. A CompleteRequest method is polled afterwards. Once that
 * keyboard reports done, it passes the keyboard's text to one Raise handler on the button, empties
 * the text, and clears activeState. Because the state is shared, only one request is tracked at a
 * time, and the CompleteRequest method being polled decides which event the text arrives as.
 */
using System;
using UnityEngine;

public class AssetLoader
{
    /// <summary>
    /// Holds the keyboard opened by the latest BeginLoad call, or null when no request is open.
    /// Every BeginLoad overwrites it, and every CompleteRequest sets it back to null after
    /// delivering the finished text, so at most one keyboard is tracked at any moment.
    /// </summary>
    private static TouchScreenKeyboard activeState;

    public static int LoadCount;

    /// <summary>
    /// Holds the button that receives the finished text. Each BeginLoad sets it, and no
    /// CompleteRequest clears it, so it keeps pointing at the last button until the next BeginLoad.
    /// A null button means the text is dropped, but the request still closes.
    /// </summary>
    private static MenuButton pendingButton;

    /// <summary>
    /// Delivers finished input as a Submitted event. Safe to call every frame: until the keyboard
    /// reports done it does nothing, and once delivered activeState is null, so the text is
    /// raised at most once per BeginLoad.
    /// </summary>
    public static void CompleteRequest01()
    {
        try
        {
            // Both checks are needed. A null state means no request is open, and a state that is
            // not done means the player is still typing. Raising before done would hand over
            // partial text.
            if (activeState != null && activeState.done)
            {
                // A null button skips only the delivery. The text is still emptied and the request
                // still closes below, so input opened with a null button is discarded without any
                // event.
                if (pendingButton != null)
                {
                    // The text is read here before it is emptied just below, so the handler gets
                    // what the player typed. Swapping those two steps would deliver an empty
                    // string.
                    pendingButton.RaiseSubmitted(activeState.text);
                }
                activeState.text = string.Empty;
                // If the Submitted handler above throws, this line and the emptying before it are
                // skipped. activeState then stays set, and the next poll raises Submitted again
                // with the same text.
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            // Any exception inside the block is caught here, including one thrown by the Submitted
            // handler. The stack trace is appended to a fixed prefix and passed to
            // LifecycleHooks.OnCommit, and nothing is rethrown, so a polling loop keeps running.
            LifecycleHooks.OnCommit("\n|3|" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Completes the open request in the same steps as CompleteRequest01, but delivers the text
    /// through RaiseRefreshed. A caught exception's stack trace, with its prefix, goes to
    /// LifecycleHooks.OnRestore instead of OnCommit.
    /// </summary>
    public static void CompleteRequest02()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseRefreshed(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnRestore("xHit= " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Delivers the finished text as a Focused event and reports failures to
    /// LifecycleHooks.OnCommit. CompleteRequest09 and CompleteRequest31 raise the same event but
    /// report to OnRestore.
    /// </summary>
    public static void CompleteRequest03()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseFocused(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnCommit("Bật" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens a keyboard. Modes 0 and 1 get the Default layout and every other mode
    /// gets Url. For example, mode 1 gives Default, and mode 4 gives Url with the fifth argument
    /// true. The third and fourth flags are fixed as true.
    /// </summary>
    public static void BeginLoad01(string caption, int mode, string text, MenuButton button)
    {
        // This assignment and the activeState assignment below both replace the previous request.
        // A keyboard opened earlier and not yet completed is no longer polled here, so its text is
        // never delivered.
        pendingButton = button;
        // hideInput is a static on TouchScreenKeyboard and is set before the Open call, so the value is in
        // place when this keyboard is created. Every BeginLoad method writes it, and the last call
        // wins.
        TouchScreenKeyboard.hideInput = false;
        // Arguments follow Unity's Open order: text, keyboard type, autocorrection, multiline,
        // secure, alert, then placeholder. So caption shows as placeholder text, and mode 4 opens
        // in secure (password) entry. The KeyboardLayout value is cast by its number, so its
        // members must line up with TouchScreenKeyboardType's for the intended layout to appear.
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)((mode == 0 || mode == 1) ? KeyboardLayout.Default : KeyboardLayout.Url), true, true, mode == 4, false, caption);
    }

    /// <summary>
    /// Opens a keyboard. Mode 0 gets Default and any other mode gets AsciiCapable. The fifth
    /// argument is true only when mode is 6.
    /// </summary>
    public static void BeginLoad02(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        TouchScreenKeyboard.hideInput = false;
        // Autocorrection and multiline are both off here, and mode 6 turns on secure entry. For
        // example, mode 6 opens an AsciiCapable keyboard in secure mode, while mode 0 opens an
        // ordinary Default keyboard.
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)((mode == 0 || mode == 0) ? KeyboardLayout.Default : KeyboardLayout.AsciiCapable), false, false, mode == 6, false, caption);
    }

    /// <summary>
    /// Delivers the text as a Closed event and reports failures to LifecycleHooks.OnRollback.
    /// Polling this method turns whatever request is open, from any BeginLoad, into Closed;
    /// CompleteRequest10, 12, 14, 22 and 49 raise the same event with other log hooks.
    /// </summary>
    public static void CompleteRequest04()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseClosed(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnRollback("GET WIDTH OF " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens a keyboard. Modes 0 and 1 get AsciiCapable and other modes get NamePhonePad. The
    /// fifth argument is true only for mode 0, so mode 0 gives AsciiCapable with that flag set, and
    /// mode 2 gives NamePhonePad with it clear.
    /// </summary>
    public static void BeginLoad03(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        TouchScreenKeyboard.hideInput = false;
        // Autocorrection is on and multiline is off. A mode outside the listed ones, such as 9 or
        // -1, falls to the NamePhonePad branch with secure entry off.
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)((mode == 0 || mode == 1) ? KeyboardLayout.AsciiCapable : KeyboardLayout.NamePhonePad), true, false, mode == 0, false, caption);
    }

    /// <summary>
    /// Delivers the finished text through RaiseRenamed after the keyboard is done, and sends a
    /// caught exception's stack trace to LifecycleHooks.OnRollback.
    /// </summary>
    public static void CompleteRequest05()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseRenamed(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnRollback("Trang bị" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Delivers the finished text as a Changed event and reports failures to
    /// LifecycleHooks.OnRestore. CompleteRequest35 and 36 raise the same event with other hooks.
    /// </summary>
    public static void CompleteRequest06()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseChanged(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnRestore("/item/box2.png" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Delivers the finished text through RaiseOpened. A failure, including one thrown by that
    /// handler, goes to LifecycleHooks.OnArchive.
    /// </summary>
    public static void CompleteRequest07()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseOpened(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnArchive(":" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Delivers the finished text as a Validated event and reports failures to
    /// LifecycleHooks.OnLoad. While the keyboard is not done, the call changes nothing.
    /// </summary>
    public static void CompleteRequest08()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseValidated(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnLoad("cmd do fire my equip" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Raises Focused with the finished text, as CompleteRequest03 does, but sends failures to
    /// LifecycleHooks.OnRestore.
    /// </summary>
    public static void CompleteRequest09()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseFocused(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnRestore("/bg/b" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens with the Default layout for every mode. The fifth argument is true only
    /// for mode 0, and the sixth is fixed true.
    /// </summary>
    public static void BeginLoad04(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 3) ? KeyboardLayout.Default : KeyboardLayout.Default;
        TouchScreenKeyboard.hideInput = false;
        // Autocorrection is off, while multiline and alert are on, and caption is the placeholder.
        // Mode 0 opens in secure mode; mode 3, or any other mode, opens an ordinary Default
        // keyboard.
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, true, mode == 0, true, caption);
    }

    /// <summary>
    /// Raises Closed with the finished text and reports failures to LifecycleHooks.OnArchive. This
    /// is the same event CompleteRequest04 raises, through a different hook.
    /// </summary>
    public static void CompleteRequest10()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseClosed(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnArchive("Hành trang" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Delivers the finished text through RaiseActivated and reports failures to
    /// LifecycleHooks.OnCommit.
    /// </summary>
    public static void CompleteRequest11()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseActivated(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnCommit(" " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens with AsciiCapable for every mode. The fifth argument is true only for
    /// mode 5.
    /// </summary>
    public static void BeginLoad05(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 2) ? KeyboardLayout.AsciiCapable : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = false;
        // Autocorrection is off and multiline is on. With mode 5 the AsciiCapable keyboard opens
        // in secure mode; with mode 2 it does not.
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, true, mode == 5, false, caption);
    }

    /// <summary>
    /// Raises Closed with the finished text and reports failures to LifecycleHooks.OnLoad.
    /// </summary>
    public static void CompleteRequest12()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseClosed(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnLoad("\n|0|" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Delivers the finished text as a Dropped event and reports failures to
    /// LifecycleHooks.OnRollback. CompleteRequest21 and 23 raise Dropped too.
    /// </summary>
    public static void CompleteRequest13()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseDropped(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnRollback("x Last= " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Input is hidden here (hideInput true). Modes 0 and 2 get AsciiCapable and the rest get
    /// NumberPad. For example, mode 5 gives NumberPad with the fifth argument true, and mode 2
    /// gives AsciiCapable with it false.
    /// </summary>
    public static void BeginLoad06(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 2) ? KeyboardLayout.NumberPad : KeyboardLayout.AsciiCapable;
        // Setting hideInput true asks the platform to hide the text field shown above the
        // keyboard. Because the flag is static, it stays true for later keyboards until another
        // BeginLoad writes false.
        TouchScreenKeyboard.hideInput = true;
        // Alert and multiline are on here, and autocorrection is off.
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, true, mode == 5, true, caption);
    }

    /// <summary>
    /// Opens NumberPad unless mode is 0 or 4, which get AsciiCapable. The input field is hidden,
    /// autocorrection is on, multiline is off and alert is on. Only mode 2 sets secure, so mode 2
    /// gives a secure NumberPad, and mode 4 gives an ordinary AsciiCapable keyboard.
    /// </summary>
    public static void BeginLoad07(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 4) ? KeyboardLayout.NumberPad : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = true;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, true, false, mode == 2, true, caption);
    }

    /// <summary>
    /// Modes 0 and 1 open Default and every other mode opens NamePhonePad. The input field is
    /// shown, multiline is on and alert is off. Secure entry is set only for mode 2, so mode 2
    /// gives a secure NamePhonePad.
    /// </summary>
    public static void BeginLoad08(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 1) ? KeyboardLayout.NamePhonePad : KeyboardLayout.Default;
        TouchScreenKeyboard.hideInput = false;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, true, mode == 2, false, caption);
    }

    /// <summary>
    /// Raises Closed with the finished text and reports failures to LifecycleHooks.OnLoad, like
    /// CompleteRequest12 apart from the log prefix.
    /// </summary>
    public static void CompleteRequest14()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseClosed(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnLoad("userAo" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens AccountName unless mode is 0 or 7, which get AsciiCapable. The input field is hidden,
    /// autocorrection and multiline are off, and alert is on. Only mode 6 sets secure, so mode 6
    /// yields a secure AccountName keyboard and mode 7 an ordinary AsciiCapable one.
    /// </summary>
    public static void BeginLoad09(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 7) ? KeyboardLayout.AccountName : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = true;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, false, mode == 6, true, caption);
    }

    /// <summary>
    /// Raises Submitted, the same event as CompleteRequest01, but sends a caught stack trace to
    /// LifecycleHooks.OnRollback rather than OnCommit.
    /// </summary>
    public static void CompleteRequest15()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseSubmitted(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnRollback("/gui2/angle0.png" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens with AsciiCapable for every mode. The fifth argument is true only for
    /// mode 8.
    /// </summary>
    public static void BeginLoad10(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 1) ? KeyboardLayout.AsciiCapable : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = false;
        // Autocorrection is on, multiline and alert are off, and the input field stays visible
        // because hideInput is written false just before.
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, true, false, mode == 8, false, caption);
    }

    /// <summary>
    /// Delivers the finished text through RaiseReset and reports failures to LifecycleHooks.OnSave.
    /// Reset is also raised by CompleteRequest25, 32, 33 and 41.
    /// </summary>
    public static void CompleteRequest16()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseReset(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnSave("BG ERR" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens PhonePad for every mode except 0 and 5, which open Default. Autocorrection and alert
    /// are on, multiline is off, and the input field is shown. Only mode 8 sets secure, giving a
    /// secure PhonePad.
    /// </summary>
    public static void BeginLoad11(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 5) ? KeyboardLayout.PhonePad : KeyboardLayout.Default;
        TouchScreenKeyboard.hideInput = false;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, true, false, mode == 8, true, caption);
    }

    /// <summary>
    /// Raises Confirmed with the finished text and reports failures to LifecycleHooks.OnArchive.
    /// </summary>
    public static void CompleteRequest17()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseConfirmed(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnArchive("dis" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Raises the same Confirmed event through the same OnArchive hook as CompleteRequest17; only
    /// the prefix put before the stack trace differs.
    /// </summary>
    public static void CompleteRequest18()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseConfirmed(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnArchive("0" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens NumberPad except for modes 0 and 5, which get AsciiCapable. The input field is hidden,
    /// and multiline and alert are on. Secure is set only for mode 2, so mode 2 gives a secure
    /// NumberPad and mode 5 an ordinary AsciiCapable keyboard.
    /// </summary>
    public static void BeginLoad12(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 5) ? KeyboardLayout.NumberPad : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = true;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, true, mode == 2, true, caption);
    }

    /// <summary>
    /// Delivers the finished text as a Validated event and reports failures to
    /// LifecycleHooks.OnRestore.
    /// </summary>
    public static void CompleteRequest19()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseValidated(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnRestore(" WHEN LOADING " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Delivers the finished text through RaiseDeleted and reports failures to
    /// LifecycleHooks.OnLoad. CompleteRequest26 and 27 raise Deleted through other hooks.
    /// </summary>
    public static void CompleteRequest20()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseDeleted(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnLoad(" " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Raises Dropped with the finished text and reports failures to LifecycleHooks.OnSave.
    /// </summary>
    public static void CompleteRequest21()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseDropped(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnSave("cmd do fire shop" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens AsciiCapable unless mode is 0 or 6, which get Default. Autocorrection, multiline and
    /// alert are all off, and the input field is shown. Mode 4 alone sets secure, so it gives a
    /// secure AsciiCapable keyboard.
    /// </summary>
    public static void BeginLoad13(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 6) ? KeyboardLayout.AsciiCapable : KeyboardLayout.Default;
        TouchScreenKeyboard.hideInput = false;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, false, mode == 4, false, caption);
    }

    /// <summary>
    /// Raises Closed with the finished text and reports failures to LifecycleHooks.OnSave.
    /// </summary>
    public static void CompleteRequest22()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseClosed(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnSave("-" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens AsciiCapable except for modes 0 and 2, which get Default, with multiline and alert on.
    /// Mode 4 gives a secure AsciiCapable keyboard, and mode 2 opens an ordinary Default one.
    /// </summary>
    public static void BeginLoad14(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 2) ? KeyboardLayout.AsciiCapable : KeyboardLayout.Default;
        TouchScreenKeyboard.hideInput = false;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, true, mode == 4, true, caption);
    }

    /// <summary>
    /// Raises Dropped with the finished text and reports failures to LifecycleHooks.OnDecode.
    /// </summary>
    public static void CompleteRequest23()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseDropped(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnDecode("#" + ex.StackTrace);
        }
    }

    public static void BeginLoad15(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        // Both tests compare against 0, so any nonzero mode gives Url and only mode 0 gives
        // Default. For example, mode 1 opens Url and, through the secure flag below, in secure
        // mode.
        var layout = (mode != 0 && mode != 0) ? KeyboardLayout.Url : KeyboardLayout.Default;
        TouchScreenKeyboard.hideInput = true;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, true, mode == 1, false, caption);
    }

    /// <summary>
    /// Delivers the finished text through RaiseOpened and reports failures to
    /// LifecycleHooks.OnCommit.
    /// </summary>
    public static void CompleteRequest24()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseOpened(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnCommit("/map/t0.png" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Raises Reset with the finished text and reports failures to LifecycleHooks.OnCommit.
    /// </summary>
    public static void CompleteRequest25()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseReset(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnCommit("DA TOI NOI DA TOI NOI DA TOI NOI x= " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Raises Deleted with the finished text and reports failures to LifecycleHooks.OnArchive.
    /// </summary>
    public static void CompleteRequest26()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseDeleted(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnArchive("REALESAS" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens Url unless mode is 0 or 4, which get AsciiCapable. The input field is hidden,
    /// autocorrection is on, and multiline and alert are off. Only mode 8 sets secure, so mode 8
    /// gives a secure Url keyboard.
    /// </summary>
    public static void BeginLoad16(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 4) ? KeyboardLayout.Url : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = true;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, true, false, mode == 8, false, caption);
    }

    /// <summary>
    /// Raises Deleted with the finished text and reports failures to LifecycleHooks.OnCommit.
    /// </summary>
    public static void CompleteRequest27()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseDeleted(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnCommit("angry= " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens NumbersAndPunctuation except for modes 0 and 4, which get AsciiCapable. The input
    /// field is hidden, multiline and alert are on, and mode 5 alone sets secure.
    /// </summary>
    public static void BeginLoad17(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 4) ? KeyboardLayout.NumbersAndPunctuation : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = true;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, true, mode == 5, true, caption);
    }

    /// <summary>
    /// Delivers the finished text through RaiseRefreshed and reports failures to
    /// LifecycleHooks.OnCommit.
    /// </summary>
    public static void CompleteRequest28()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseRefreshed(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnCommit("thái" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Same layout choice as BeginLoad16. The fifth argument is true
    /// only for mode 5.
    /// </summary>
    public static void BeginLoad18(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 4) ? KeyboardLayout.Url : KeyboardLayout.AsciiCapable;
        // Differs from BeginLoad16 only in its flags: autocorrection is off and multiline is on,
        // and the input field is likewise hidden.
        TouchScreenKeyboard.hideInput = true;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, true, mode == 5, false, caption);
    }

    /// <summary>
    /// Delivers the finished text as a Saved event and reports failures to LifecycleHooks.OnLoad.
    /// Saved is also raised by CompleteRequest37, 39 and 47.
    /// </summary>
    public static void CompleteRequest29()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseSaved(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnLoad("|0|0|" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Raises Renamed with the finished text and reports failures to LifecycleHooks.OnLoad.
    /// </summary>
    public static void CompleteRequest30()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseRenamed(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnLoad(":" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Raises Focused and reports to LifecycleHooks.OnRestore, like CompleteRequest09 except for
    /// the prefix before the stack trace.
    /// </summary>
    public static void CompleteRequest31()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseFocused(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnRestore(" @@ vcBig=" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens NamePhonePad except for modes 0 and 3, which get AsciiCapable. The input field is
    /// hidden and multiline is on. Because secure is tied to mode 3, mode 3 gives a secure
    /// AsciiCapable keyboard and mode 0 an ordinary one.
    /// </summary>
    public static void BeginLoad19(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 3) ? KeyboardLayout.NamePhonePad : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = true;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, true, mode == 3, false, caption);
    }

    /// <summary>
    /// Opens Default except for modes 0 and 2, which get AsciiCapable. The input field is shown and
    /// multiline is on, and mode 4 gives a secure Default keyboard.
    /// </summary>
    public static void BeginLoad20(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 2) ? KeyboardLayout.Default : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = false;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, true, mode == 4, false, caption);
    }

    /// <summary>
    /// Raises Reset with the finished text and reports failures to LifecycleHooks.OnRollback.
    /// </summary>
    public static void CompleteRequest32()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseReset(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnRollback("1 vs 1" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens PhonePad except for modes 0 and 2, which get AsciiCapable. The input field is hidden
    /// and autocorrection is on. Only mode 7 sets secure, giving a secure PhonePad.
    /// </summary>
    public static void BeginLoad21(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 2) ? KeyboardLayout.PhonePad : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = true;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, true, false, mode == 7, false, caption);
    }

    /// <summary>
    /// Opens EmailAddress except for modes 0 and 5, which get AsciiCapable. The input field is
    /// hidden, and autocorrection and alert are on. Mode 0 sets secure, so it opens a secure
    /// AsciiCapable keyboard, while mode 5 opens an ordinary one.
    /// </summary>
    public static void BeginLoad22(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 5) ? KeyboardLayout.EmailAddress : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = true;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, true, false, mode == 0, true, caption);
    }

    public static void BeginLoad23(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        // As in BeginLoad15, the two tests are the same, so mode 0 gets AsciiCapable and any other
        // mode gets Url. Mode 4 then gives a secure Url keyboard.
        var layout = (mode != 0 && mode != 0) ? KeyboardLayout.Url : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = false;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, true, mode == 4, false, caption);
    }

    /// <summary>
    /// Raises Reset through LifecycleHooks.OnRollback on failure, like CompleteRequest32 except for
    /// the log prefix.
    /// </summary>
    public static void CompleteRequest33()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseReset(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnRollback("confirme menu=" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens AsciiCapable except for modes 0 and 6, which get Default. The input field is hidden,
    /// and every boolean flag is off except secure, which mode 3 sets.
    /// </summary>
    public static void BeginLoad24(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 6) ? KeyboardLayout.AsciiCapable : KeyboardLayout.Default;
        TouchScreenKeyboard.hideInput = true;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, false, mode == 3, false, caption);
    }

    /// <summary>
    /// Delivers the finished text as a Validated event and reports failures to
    /// LifecycleHooks.OnDecode.
    /// </summary>
    public static void CompleteRequest34()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseValidated(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnDecode("Cất vào balô" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Raises Changed with the finished text and reports failures to LifecycleHooks.OnRestore.
    /// </summary>
    public static void CompleteRequest35()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseChanged(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnRestore("GIFT x= " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Raises Changed with the finished text and reports failures to LifecycleHooks.OnLoad.
    /// </summary>
    public static void CompleteRequest36()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseChanged(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnLoad("ipKeyboard: " + ex.StackTrace);
        }
    }

    public static void BeginLoad25(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        // Mode 0 opens Default and every other mode opens AsciiCapable. With the input field
        // hidden and alert on, mode 6 gives a secure AsciiCapable keyboard.
        var layout = (mode != 0 && mode != 0) ? KeyboardLayout.AsciiCapable : KeyboardLayout.Default;
        TouchScreenKeyboard.hideInput = true;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, false, mode == 6, true, caption);
    }

    /// <summary>
    /// Raises Saved with the finished text and reports failures to LifecycleHooks.OnArchive.
    /// </summary>
    public static void CompleteRequest37()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseSaved(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnArchive("/" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Delivers the finished text through RaiseActivated and reports failures to
    /// LifecycleHooks.OnLoad.
    /// </summary>
    public static void CompleteRequest38()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseActivated(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnLoad("/eff/bat.png" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Raises Saved with the finished text and reports failures to LifecycleHooks.OnRestore.
    /// </summary>
    public static void CompleteRequest39()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseSaved(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnRestore("*" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Raises Renamed with the finished text and reports failures to LifecycleHooks.OnRestore.
    /// </summary>
    public static void CompleteRequest40()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseRenamed(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnRestore("drawchat" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Raises Reset with the finished text and reports failures to LifecycleHooks.OnRestore.
    /// </summary>
    public static void CompleteRequest41()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseReset(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnRestore("doc item option" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens NumbersAndPunctuation except for modes 0 and 3, which get AsciiCapable. The input
    /// field is shown, autocorrection and multiline are on, and mode 1 gives a secure
    /// NumbersAndPunctuation keyboard.
    /// </summary>
    public static void BeginLoad26(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 3) ? KeyboardLayout.NumbersAndPunctuation : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = false;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, true, true, mode == 1, false, caption);
    }

    public static int LoadModeFirst = 1;

    public static int LoadModeSecond = 2;

    /// <summary>
    /// Opens Url except for modes 0 and 2, which get AsciiCapable. The input field is hidden,
    /// autocorrection and alert are on, and mode 8 gives a secure Url keyboard.
    /// </summary>
    public static void BeginLoad27(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 2) ? KeyboardLayout.Url : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = true;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, true, false, mode == 8, true, caption);
    }

    /// <summary>
    /// Delivers the finished text through RaiseOpened and reports failures to
    /// LifecycleHooks.OnDecode.
    /// </summary>
    public static void CompleteRequest42()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseOpened(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnDecode(" (" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Raises Validated with the finished text and reports failures to LifecycleHooks.OnCommit.
    /// </summary>
    public static void CompleteRequest43()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseValidated(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnCommit("check Connection FAILED " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens EmailAddress except for modes 0 and 4, which get AsciiCapable. The input field is
    /// shown, multiline and alert are on, and mode 3 gives a secure EmailAddress keyboard.
    /// </summary>
    public static void BeginLoad28(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 4) ? KeyboardLayout.EmailAddress : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = false;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, true, mode == 3, true, caption);
    }

    /// <summary>
    /// Raises Opened and reports failures to LifecycleHooks.OnDecode, like CompleteRequest42 except
    /// for the log prefix.
    /// </summary>
    public static void CompleteRequest44()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseOpened(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnDecode("provider" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens NumbersAndPunctuation except for modes 0 and 2, which get AsciiCapable. Every flag is
    /// off except secure, which mode 2 sets, so mode 2 gives a secure AsciiCapable keyboard.
    /// </summary>
    public static void BeginLoad29(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 2) ? KeyboardLayout.NumbersAndPunctuation : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = false;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, false, mode == 2, false, caption);
    }

    /// <summary>
    /// Delivers the finished text as a Loaded event and reports failures to LifecycleHooks.OnSave.
    /// CompleteRequest53 also raises Loaded.
    /// </summary>
    public static void CompleteRequest45()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseLoaded(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnSave(">>>>>>>>>>>>>>>>>type " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Raises Opened with the finished text and reports failures to LifecycleHooks.OnLoad.
    /// </summary>
    public static void CompleteRequest46()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseOpened(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnLoad("item quaitly= " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens AsciiCapable except for modes 0 and 3, which get Default. The input field is shown and
    /// every flag is off except secure for mode 2, which gives a secure AsciiCapable keyboard.
    /// </summary>
    public static void BeginLoad30(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 3) ? KeyboardLayout.AsciiCapable : KeyboardLayout.Default;
        TouchScreenKeyboard.hideInput = false;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, false, mode == 2, false, caption);
    }

    /// <summary>
    /// Raises Saved with the finished text and reports failures to LifecycleHooks.OnLoad.
    /// </summary>
    public static void CompleteRequest47()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseSaved(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnLoad("Giả dạng" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Both branches give Default, so the layout never varies with mode. The input field is hidden,
    /// multiline is on, and mode 6 sets secure.
    /// </summary>
    public static void BeginLoad31(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 5) ? KeyboardLayout.Default : KeyboardLayout.Default;
        TouchScreenKeyboard.hideInput = true;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, true, mode == 6, false, caption);
    }

    /// <summary>
    /// Opens Default except for modes 0 and 8, which get AsciiCapable. The input field is hidden,
    /// and only mode 0 sets secure, giving a secure AsciiCapable keyboard.
    /// </summary>
    public static void BeginLoad32(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 8) ? KeyboardLayout.Default : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = true;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, false, mode == 0, false, caption);
    }

    /// <summary>
    /// Raises Validated with the finished text and reports failures to LifecycleHooks.OnArchive.
    /// </summary>
    public static void CompleteRequest48()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseValidated(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnArchive("Thoát" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Raises Closed with the finished text and reports failures to LifecycleHooks.OnRollback.
    /// </summary>
    public static void CompleteRequest49()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseClosed(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnRollback("nItem= " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens NumbersAndPunctuation except for modes 0 and 3, which get AsciiCapable. The input
    /// field is shown, multiline is on, and mode 8 sets secure.
    /// </summary>
    public static void BeginLoad33(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 3) ? KeyboardLayout.NumbersAndPunctuation : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = false;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, true, mode == 8, false, caption);
    }

    /// <summary>
    /// Delivers the finished text through RaiseActivated and reports failures to
    /// LifecycleHooks.OnRestore.
    /// </summary>
    public static void CompleteRequest50()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseActivated(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnRestore("REQUEST DATA" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens Url except for modes 0 and 8, which get AsciiCapable. The input field is hidden,
    /// multiline and alert are on, and mode 0 gives a secure AsciiCapable keyboard.
    /// </summary>
    public static void BeginLoad34(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 8) ? KeyboardLayout.Url : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = true;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, true, mode == 0, true, caption);
    }

    /// <summary>
    /// Opens Url except for modes 0 and 3, which get AsciiCapable. The input field is shown, all
    /// other flags are off, and mode 0 gives a secure AsciiCapable keyboard.
    /// </summary>
    public static void BeginLoad35(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 3) ? KeyboardLayout.Url : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = false;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, false, mode == 0, false, caption);
    }

    /// <summary>
    /// Opens AccountName except for modes 0 and 4, which get Default. The input field is hidden,
    /// autocorrection is on, and mode 1 gives a secure AccountName keyboard.
    /// </summary>
    public static void BeginLoad36(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 4) ? KeyboardLayout.AccountName : KeyboardLayout.Default;
        TouchScreenKeyboard.hideInput = true;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, true, false, mode == 1, false, caption);
    }

    /// <summary>
    /// Opens NumberPad except for modes 0 and 8, which get Default. The input field is shown, all
    /// other flags are off, and mode 6 gives a secure NumberPad.
    /// </summary>
    public static void BeginLoad37(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 8) ? KeyboardLayout.NumberPad : KeyboardLayout.Default;
        TouchScreenKeyboard.hideInput = false;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, false, false, mode == 6, false, caption);
    }

    /// <summary>
    /// Raises Confirmed with the finished text and reports failures to LifecycleHooks.OnDecode.
    /// </summary>
    public static void CompleteRequest51()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseConfirmed(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnDecode(":" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Raises Dragged with the finished text and reports failures to LifecycleHooks.OnDecode. It is
    /// the only method here that raises Dragged.
    /// </summary>
    public static void CompleteRequest52()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseDragged(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnDecode("drag" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens PhonePad except for modes 0 and 1, which get Default. The input field is hidden, and
    /// autocorrection, multiline and alert are all on. Mode 7 gives a secure PhonePad.
    /// </summary>
    public static void BeginLoad38(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 1) ? KeyboardLayout.PhonePad : KeyboardLayout.Default;
        TouchScreenKeyboard.hideInput = true;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, true, true, mode == 7, true, caption);
    }

    /// <summary>
    /// Same layout test as BeginLoad38, except that modes 0 and 1 get AsciiCapable. The input field
    /// is shown and multiline is off.
    /// </summary>
    public static void BeginLoad39(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 1) ? KeyboardLayout.PhonePad : KeyboardLayout.AsciiCapable;
        TouchScreenKeyboard.hideInput = false;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, true, false, mode == 7, true, caption);
    }

    /// <summary>
    /// Raises Loaded with the finished text and reports failures to LifecycleHooks.OnArchive.
    /// </summary>
    public static void CompleteRequest53()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseLoaded(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnArchive("/gui2/angle0.png" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Mode 0 gets Default and any other mode gets AsciiCapable. The input field is hidden,
    /// autocorrection and alert are on, and mode 7 sets secure.
    /// </summary>
    public static void BeginLoad40(string caption, int mode, string text, MenuButton button)
    {
        pendingButton = button;
        var layout = (mode != 0 && mode != 0) ? KeyboardLayout.AsciiCapable : KeyboardLayout.Default;
        TouchScreenKeyboard.hideInput = true;
        activeState = TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)layout, true, false, mode == 7, true, caption);
    }

    /// <summary>
    /// Delivers the finished text through RaiseRefreshed and reports failures to
    /// LifecycleHooks.OnArchive.
    /// </summary>
    public static void CompleteRequest54()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseRefreshed(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnArchive("Bạn bè" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Raises Refreshed with the finished text and reports failures to LifecycleHooks.OnSave.
    /// </summary>
    public static void CompleteRequest55()
    {
        try
        {
            if (activeState != null && activeState.done)
            {
                if (pendingButton != null)
                {
                    pendingButton.RaiseRefreshed(activeState.text);
                }
                activeState.text = string.Empty;
                activeState = null;
            }
        }
        catch (Exception ex)
        {
            LifecycleHooks.OnSave(".png" + ex.StackTrace);
        }
    }
}
