/*
 * Runs a splash sequence from an update counter: the first update creates the game objects and
 * shows the logo, which animates in and then back out from tick 50, and the next update starts
 * loading the server list once. DrawScreen fills the screen, then draws the logo frame or, once it
 * is hidden, a rotating frame.
 */
using UnityEngine;

public class MainMenuScreen2 : GameScreen2
{
	/// <summary>
	/// Counts updates up to 56, which marks the server list load as started and stops counting.
	/// </summary>
	private int tick;

	private bool pendingLoad;

	private int logoFrame;

	private bool showLogo;

	private static Texture2 logoImage;

	public override void OnUpdate()
	{
		if (showLogo)
		{
			// Frames step up to 4 until tick 50, then down, and reaching 0 hides the logo.
			if (tick < 50)
			{
				logoFrame++;
				if (logoFrame > 4)
				{
					logoFrame = 4;
				}
			}
			else
			{
				logoFrame--;
				if (logoFrame < 0)
				{
					logoFrame = 0;
					showLogo = false;
				}
			}
		}
		if (pendingLoad)
		{
			if (tick == 0)
			{
				Debug.Log((object)">> load screen");
				GameMain.CreateGameObjects();
				pendingLoad = false;
				showLogo = true;
			}
		}
		else if (tick > 50 && tick < 55)
		{
			// Jumping to 56 makes this branch run only once, at tick 51.
			tick = 56;
			logoImage = null;
			Debug.Log((object)">> load ip");
			MainMenuScreen.LoadServerList();
			return;
		}
		if (tick < 56)
		{
			tick++;
		}
	}

	public MainMenuScreen2()
	{
		GameScreen2.ScreenWidth = GameMain.ScreenWidth;
		GameScreen2.ScreenHeight = GameMain.ScreenHeight;
		pendingLoad = true;
		logoImage = GameMain.LoadImageAsset("/gui/lg.png");
	}

	public void Refresh()
	{
		if (GameMain.CurrentScreen != this)
		{
			return;
		}
		GameMain.SplashView.Activate();
		if (!MainMenuScreen.IsOnlineMode)
		{
			GameMain.SplashView.EnterLoginMode();
		}
	}

	public override void Activate()
	{
		TipPanel.PickTipRandomIndex0to7();
		base.Activate();
	}

	public override void DrawScreen(UiDrawer g)
	{
		g.SetTintOpaque(0);
		g.DrawFilledRect(0, 0, GameScreen2.ScreenWidth, GameScreen2.ScreenHeight, false);
		if (showLogo)
		{
			// Frames are 71 by 51 pixels stacked vertically, so frame 4 starts at y 204, drawn
			// centred at scale 3.
			g.DrawSpriteScaledRotated(logoImage, 0, logoFrame * 51, 71, 51, 0, GameMain.ScreenWidth / 2, GameMain.ScreenHeight / 2, 3, false);
		}
		else if (tick >= 50)
		{
			GameMain.PaintRotatingFrame(GameMain.HalfWidth, GameMain.HalfHeight, g);
		}
	}
}
