/// <summary>
/// Forwards calls to three public delegate fields. Each raise method reads one field and invokes it
/// synchronously with its arguments unchanged. The three fields are the only state the methods
/// share. A field must be assigned before its raise methods are called, because invoking a null
/// delegate field throws NullReferenceException. Handlers run on the calling thread, and any
/// exception a handler throws propagates out of the raise method. Methods that raise the same field
/// behave identically, so which variant a caller picks changes nothing here.
/// </summary>
public class EventRelay
{
	/// <summary>
	/// Takes no arguments and is invoked by every RaiseCompleted method. As a public field, it can
	/// be added to with += or replaced with =. A plain assignment discards every handler combined
	/// before it.
	/// </summary>
	public VoidCallback Completed;
	/// <summary>
	/// Invoked by every RaiseDataReceived method with a drawer and two integer coordinates. Neither
	/// the drawer nor the coordinates are checked before the handlers receive them.
	/// </summary>
	public CoordinateHandler DataReceived;
	/// <summary>
	/// Invoked by every RaiseValueChanged method with a single int. Subscribers see exactly the
	/// integer the caller passed.
	/// </summary>
	public ProgressHandler ValueChanged;

	/// <summary>
	/// The value goes to the handlers unchanged, with no range check. For example, 0, -5 or
	/// int.MinValue each arrive as given.
	/// </summary>
	public void RaiseValueChanged44(int value)
	{
		// The field is read once, at the moment of the call. A handler assigned later affects only
		// later raises.
		this.ValueChanged(value);
	}

	public void RaiseCompleted1()
	{
		// With handlers A then B combined into the field, A runs first and then B. If A throws, B
		// is skipped and the exception reaches this caller.
		this.Completed();
	}

	public void RaiseDataReceived1(UiDrawer drawer, int x, int y)
	{
		// The drawer reference is passed through even when it is null. Any null handling happens
		// inside the subscribed handlers.
		this.DataReceived(drawer, x, y);
	}

	public void RaiseCompleted2()
	{
		// Raising Completed does not clear or detach the field. Calling a Completed raise twice
		// runs the same handlers twice.
		this.Completed();
	}

	public void RaiseValueChanged1(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseDataReceived2(UiDrawer drawer, int x, int y)
	{
		// Coordinates are forwarded without bounds or sign checks. Arguments (-1, int.MaxValue)
		// reach handlers as exactly -1 and int.MaxValue.
		this.DataReceived(drawer, x, y);
	}

	public void RaiseValueChanged2(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseValueChanged3(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseCompleted3()
	{
		this.Completed();
	}

	public void RaiseCompleted4()
	{
		this.Completed();
	}

	public void RaiseValueChanged4(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseValueChanged5(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseDataReceived3(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseCompleted5()
	{
		this.Completed();
	}

	public void RaiseDataReceived4(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseCompleted6()
	{
		this.Completed();
	}

	public void RaiseDataReceived5(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseCompleted7()
	{
		this.Completed();
	}

	public void RaiseDataReceived6(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseValueChanged6(int value)
	{
		// If a ValueChanged handler calls back into a ValueChanged raise method, the call
		// recurses. Nothing here stops that recursion, so its depth is bounded only by the
		// handler's own logic.
		this.ValueChanged(value);
	}

	public void RaiseDataReceived7(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseDataReceived8(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseDataReceived9(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseValueChanged7(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseDataReceived10(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseDataReceived11(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseDataReceived12(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseValueChanged8(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseValueChanged9(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseDataReceived13(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseDataReceived14(UiDrawer drawer, int x, int y)
	{
		// Because the relay keeps no queue, events are not buffered. A raise with no handler
		// assigned fails at once with NullReferenceException rather than being stored for later
		// delivery.
		this.DataReceived(drawer, x, y);
	}

	public void RaiseValueChanged10(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseValueChanged11(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseDataReceived15(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseCompleted8()
	{
		this.Completed();
	}

	public void RaiseDataReceived16(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseDataReceived17(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseValueChanged12(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseDataReceived18(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseValueChanged13(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseValueChanged14(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseDataReceived19(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseDataReceived20(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseCompleted9()
	{
		this.Completed();
	}

	public void RaiseCompleted10()
	{
		// A Completed handler may reassign any of the three fields. The change takes effect on the
		// next raise, not on the invocation already running.
		this.Completed();
	}

	public void RaiseCompleted11()
	{
		this.Completed();
	}

	public void RaiseCompleted12()
	{
		this.Completed();
	}

	public void RaiseValueChanged15(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseValueChanged16(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseCompleted13()
	{
		this.Completed();
	}

	public void RaiseCompleted14()
	{
		this.Completed();
	}

	public void RaiseCompleted15()
	{
		this.Completed();
	}

	public void RaiseCompleted16()
	{
		this.Completed();
	}

	public void RaiseDataReceived21(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseValueChanged17(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseDataReceived22(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseValueChanged18(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseCompleted17()
	{
		this.Completed();
	}

	public void RaiseValueChanged19(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseValueChanged20(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseValueChanged21(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseValueChanged22(int value)
	{
		// The int passes by value, so a handler cannot alter what the caller holds. Each handler
		// in a combined delegate receives the same number.
		this.ValueChanged(value);
	}

	public void RaiseCompleted18()
	{
		this.Completed();
	}

	public void RaiseCompleted19()
	{
		this.Completed();
	}

	public void RaiseValueChanged23(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseDataReceived23(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseDataReceived24(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseDataReceived25(UiDrawer drawer, int x, int y)
	{
		// The drawer is passed as a reference, so changes a handler makes to it are visible to
		// later handlers in the chain and to the caller.
		this.DataReceived(drawer, x, y);
	}

	public void RaiseValueChanged24(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseDataReceived26(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseCompleted20()
	{
		this.Completed();
	}

	public void RaiseCompleted21()
	{
		this.Completed();
	}

	public void RaiseDataReceived27(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseValueChanged25(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseValueChanged26(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseDataReceived28(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseCompleted22()
	{
		this.Completed();
	}

	public void RaiseValueChanged27(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseCompleted23()
	{
		this.Completed();
	}

	public void RaiseValueChanged28(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseDataReceived29(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseCompleted24()
	{
		this.Completed();
	}

	public void RaiseCompleted25()
	{
		this.Completed();
	}

	public void RaiseDataReceived30(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseDataReceived31(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseValueChanged29(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseCompleted26()
	{
		this.Completed();
	}

	public void RaiseValueChanged30(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseCompleted27()
	{
		this.Completed();
	}

	public void RaiseCompleted28()
	{
		// Raise methods can be called in any order. They keep no state between calls, so a
		// Completed raise does not stop later ValueChanged or DataReceived raises from reaching
		// their handlers.
		this.Completed();
	}

	public void RaiseCompleted29()
	{
		this.Completed();
	}

	public void RaiseValueChanged31(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseCompleted30()
	{
		this.Completed();
	}

	public void RaiseValueChanged32(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseCompleted31()
	{
		this.Completed();
	}

	public void RaiseCompleted32()
	{
		this.Completed();
	}

	public void RaiseDataReceived32(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseCompleted33()
	{
		this.Completed();
	}

	public void RaiseDataReceived33(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseValueChanged33(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseValueChanged34(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseValueChanged35(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseCompleted34()
	{
		this.Completed();
	}

	public void RaiseValueChanged36(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseCompleted35()
	{
		// Callers on different threads can run the same handlers concurrently. Nothing here locks
		// around the invocation.
		this.Completed();
	}

	public void RaiseCompleted36()
	{
		this.Completed();
	}

	public void RaiseDataReceived34(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseDataReceived35(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseValueChanged37(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseCompleted37()
	{
		this.Completed();
	}

	public void RaiseValueChanged38(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseCompleted38()
	{
		this.Completed();
	}

	public void RaiseCompleted39()
	{
		this.Completed();
	}

	public void RaiseDataReceived36(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseDataReceived37(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseValueChanged39(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseValueChanged40(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseDataReceived38(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseValueChanged41(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseCompleted40()
	{
		this.Completed();
	}

	public void RaiseDataReceived39(UiDrawer drawer, int x, int y)
	{
		// As with the other DataReceived raises, x and y keep the order the caller passed.
		// Swapping them at a call site swaps them for every handler.
		this.DataReceived(drawer, x, y);
	}

	public void RaiseCompleted41()
	{
		this.Completed();
	}

	public void RaiseCompleted42()
	{
		this.Completed();
	}

	public void RaiseDataReceived40(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseValueChanged42(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseDataReceived41(UiDrawer drawer, int x, int y)
	{
		this.DataReceived(drawer, x, y);
	}

	public void RaiseValueChanged43(int value)
	{
		this.ValueChanged(value);
	}

	public void RaiseDataReceived42(UiDrawer drawer, int x, int y)
	{
		// All DataReceived raise methods behave identically, so moving a caller from one of them
		// to another does not change behaviour.
		this.DataReceived(drawer, x, y);
	}
}
