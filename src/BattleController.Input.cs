public partial class BattleController : GameScreen2, IStateNotifier
{
	public override void OnKeyUp(int keyCode)
	{
		// Slot -1 means none is selected, so the key goes to the input field.
		if (this.selectedSlot == -1)
		{
			this.inputField.ProcessCharKey(keyCode);
			// Compact layout clears the right button only if it shows the field's overlay.
			if (!GameMain.IsCompactLayout)
			{
				this.RightButton = this.inputField.MainOverlay;
			}
			else if (this.RightButton == this.inputField.MainOverlay)
			{
				this.RightButton = null;
			}
		}
		base.OnKeyUp(keyCode);
	}
}
