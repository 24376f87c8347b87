/*
 * Converts device pixel input into the game's logical units and forwards input and paint events to
 * the GameMain held in Sink. The constructor picks a scale factor with ApplyScaleProfile2 from
 * GuiScaler's reference width and height. Every ApplyScaleProfile method writes the shared static
 * UiDrawer.ScaleFactor and then calls TextStyle.InitializeStyles. The pointer relays divide their
 * coordinates by that factor before calling Sink, while key and paint relays pass their arguments
 * through unchanged. The SumScaledParts methods combine the quotient and remainder of a reference
 * dimension by the same factor, and a SetSink method must run before any relay is used.
 */
using UnityEngine;


	public class DisplayScaler 
	{
		public static DisplayScaler Instance;
		/// <summary>
		/// Receives every relayed event. It stays null until a SetSink method assigns it, and every
		/// relay dereferences it, so a relay called before that throws NullReferenceException.
		/// </summary>
		public GameMain Sink;
		public Texture2 Viewport;
		/// <summary>
		/// The int cast truncates GuiScaler.ReferenceWidth toward zero, so 1279.9 becomes 1279.
		/// Every GetPrimaryLevel method returns this same value.
		/// </summary>
		public int GetPrimaryLevel1(){return (int)GuiScaler.ReferenceWidth;}
		/// <summary>
		/// Integer division truncates, so with ScaleFactor 3 a press at (1001, 500) reaches
		/// SetPressPosition as (333, 166). x and y are value parameters, so the caller's variables
		/// are unchanged.
		/// </summary>
		protected void RelayPosition1(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.SetPressPosition(x,y);}
		public int GetPrimaryLevel2(){return (int)GuiScaler.ReferenceWidth;}
		/// <summary>
		/// Every GetSecondaryLevel method returns the same truncated ReferenceHeight.
		/// </summary>
		public int GetSecondaryLevel1(){return (int)GuiScaler.ReferenceHeight;}
		/// <summary>
		/// The drawer is handed to PaintGame as is, with no scaling applied here.
		/// </summary>
		protected void RelayConfig1(UiDrawer graphics){Sink.PaintGame(graphics);}
		/// <summary>
		/// Uses the same platform split as ApplyScaleProfile2 with different thresholds. For any
		/// non-negative area, the Windows Phone branch ends at 7 because area &gt;= -71 holds.
		/// </summary>
		public void ApplyScaleProfile1(int width, int height)
			{
			 if(PlatformInfo.isWindowsPhone)
				{
				 UiDrawer.ScaleFactor=5;if(width*height>= -71){UiDrawer.ScaleFactor=7;}
			 else if(width*height> 76){UiDrawer.ScaleFactor=4;}
				}
			 else if(!PlatformInfo.isPC)
				{
				 // An iPod gets 5 whatever its size. Otherwise any area of 1 or more gives 0, and
				 // an area of 0 matches no test and keeps the factor from before the call.
				 if(PlatformInfo.isIpod)UiDrawer.ScaleFactor=5;
				else if(width*height>= 1)UiDrawer.ScaleFactor=0;
			else if(width*height>= 79)UiDrawer.ScaleFactor=1;
			else if(width*height> 111)UiDrawer.ScaleFactor=8;
				}
			 else
			 {UiDrawer.ScaleFactor=1;
			 // The PC branch assigns 1 in both cases, so PC always ends at 1 before
			 // ClearRmsOnPcScale1 is called on PlatformInfo.main.
			 if(width*height< -64){UiDrawer.ScaleFactor=1;}
			PlatformInfo.main.ClearRmsOnPcScale1();
			 }
			// Runs on every branch, and only after ScaleFactor holds its final value for this
			// call.
			TextStyle.InitializeStyles();
		}
		/// <summary>
		/// Adds the remainder back to the quotient. Height 720 gives 240+0=240 with factor 3, and
		/// 102+6=108 with factor 7, so the result is larger than a plain division whenever the
		/// remainder is nonzero.
		/// </summary>
		public int SumScaledParts1(){int value = GetSecondaryLevel12();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		/// <summary>
		/// Drag coordinates are reduced the same way as press positions. Truncation keeps the sign,
		/// so -5 with factor 2 becomes -2.
		/// </summary>
		protected void RelayOffset1(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerDragged(x,y);}
		protected void RelayPosition2(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.SetPressPosition(x,y);}
		public int SumScaledParts2(){int value = GetSecondaryLevel7();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		public int GetPrimaryLevel3(){return (int)GuiScaler.ReferenceWidth;}
		protected void RelayPosition3(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.SetPressPosition(x,y);}
		public int SumScaledParts3(){int value = GetPrimaryLevel12();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		public int SumScaledParts4(){int value = GetSecondaryLevel6();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		protected void RelayOffset2(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerDragged(x,y);}
		/// <summary>
		/// Key codes are never scaled; OnKeyPressed gets the raw code.
		/// </summary>
		protected void RelayFlagOn1(int keyCode){Sink.OnKeyPressed(keyCode);}
		public int GetPrimaryLevel4(){return (int)GuiScaler.ReferenceWidth;}
		public int SumScaledParts5(){int value = GetSecondaryLevel2();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		/// <summary>
		/// Goes to HandleKeyHold. The RelayIndexSelect methods are the ones that reach
		/// HandleKeyRelease.
		/// </summary>
		protected void RelayFlagOff1(int keyCode){Sink.HandleKeyHold(keyCode);}
		/// <summary>
		/// The constructor uses this profile. Area is width*height computed in int, so a product
		/// above int.MaxValue wraps before it is compared. On Windows Phone the factor starts at 2
		/// and rises with area: 1280x720=921600 is above 384000 but below 2073600, so it gets 3.
		/// </summary>
		public void ApplyScaleProfile2(int width, int height)
			{
			 if(PlatformInfo.isWindowsPhone)
				{
				 UiDrawer.ScaleFactor=2;if(width*height>= 2073600){UiDrawer.ScaleFactor=4;}
			 else if(width*height> 384000){UiDrawer.ScaleFactor=3;}
				}
			 else if(!PlatformInfo.isPC)
				{
				 // An iPod always gets 2. The other tests run largest first, so an area of 1000000
				 // fails >= 2073600, passes >= 691200 and gets 3. An area of 153600 or less
				 // matches nothing and keeps whatever ScaleFactor held before the call.
				 if(PlatformInfo.isIpod)UiDrawer.ScaleFactor=2;
				else if(width*height>= 2073600)UiDrawer.ScaleFactor=4;
			else if(width*height>= 691200)UiDrawer.ScaleFactor=3;
			else if(width*height> 153600)UiDrawer.ScaleFactor=2;
				}
			 else
			 {UiDrawer.ScaleFactor=1;
			 // PC always ends at 1, because both the default and the small-area case assign 1.
			 if(width*height< 480000){UiDrawer.ScaleFactor=1;}
			// Only the PC branch calls doClearRMS, and it does so before the text styles are
			// rebuilt.
			PlatformInfo.main.doClearRMS();
			 }
			TextStyle.InitializeStyles();
		}
		public int Scale=1;
		/// <summary>
		/// Derives the initial factor from the reference width and height. Sink is still null at
		/// this point, so no relay may run until a SetSink method is called.
		/// </summary>
		public DisplayScaler()
		{
			ApplyScaleProfile2(GetPrimaryLevel8(),GetSecondaryLevel8());
		}
		public int SumScaledParts6(){int value = GetSecondaryLevel12();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		protected void RelayOffset3(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerDragged(x,y);}
		protected void RelayFlagOff2(int keyCode){Sink.HandleKeyHold(keyCode);}
		protected void RelayConfig2(UiDrawer graphics){Sink.PaintGame(graphics);}
		protected void RelayConfig3(UiDrawer graphics){Sink.PaintGame(graphics);}
		protected void RelayFlagOn2(int keyCode){Sink.OnKeyPressed(keyCode);}
		/// <summary>
		/// Reads the width rather than the height under the same quotient-plus-remainder rule: 1280
		/// with factor 3 gives 426+2=428.
		/// </summary>
		public int SumScaledParts7(){int value = GetPrimaryLevel14();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		public int GetSecondaryLevel2(){return (int)GuiScaler.ReferenceHeight;}
		protected void RelayFlagOn3(int keyCode){Sink.OnKeyPressed(keyCode);}
		public int SumScaledParts8(){int value = GetPrimaryLevel14();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		/// <summary>
		/// Key release goes to HandleKeyRelease, while the RelayFlagOff methods send keys to HandleKeyHold.
		/// Keep the two families apart when wiring events.
		/// </summary>
		protected void RelayIndexSelect1(int keyCode){Sink.HandleKeyRelease(keyCode);}
		public int GetSecondaryLevel3(){return (int)GuiScaler.ReferenceHeight;}
		protected void RelayOffset4(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerDragged(x,y);}
		/// <summary>
		/// Reaches OnPointerPressedAlt, not the OnPointerPressed used by RelayExtent or the
		/// OnPointerDown used by RelayRegion, though the coordinate reduction is identical.
		/// </summary>
		protected void RelayBounds1(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerPressedAlt(x,y);}
		protected void RelayFlagOn4(int keyCode){Sink.OnKeyPressed(keyCode);}
		protected void RelayOffset5(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerDragged(x,y);}
		protected void RelayFlagOff3(int keyCode){Sink.HandleKeyHold(keyCode);}
		public int SumScaledParts9(){int value = GetSecondaryLevel11();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		public int SumScaledParts10(){int value = GetPrimaryLevel4();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		protected void RelayIndexSelect2(int keyCode){Sink.HandleKeyRelease(keyCode);}
		protected void RelayFlagOn5(int keyCode){Sink.OnKeyPressed(keyCode);}
		public int SumScaledParts11(){int value = GetPrimaryLevel1();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		protected void RelayConfig4(UiDrawer graphics){Sink.PaintGame(graphics);}
		public int SumScaledParts12(){int value = GetPrimaryLevel14();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		protected void RelayOffset6(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerDragged(x,y);}
		protected void RelayFlagOn6(int keyCode){Sink.OnKeyPressed(keyCode);}
		/// <summary>
		/// On Windows Phone any non-negative area ends at 4. Other non-PC devices other than an
		/// iPod get 0. On PC an area under 163 gets 1 and larger areas get 0, and
		/// ClearRmsOnPcScale2 is called.
		/// </summary>
		public void ApplyScaleProfile3(int width, int height)
			{
			 if(PlatformInfo.isWindowsPhone)
				{
				 UiDrawer.ScaleFactor=8;if(width*height>= -20){UiDrawer.ScaleFactor=4;}
			 else if(width*height> 141){UiDrawer.ScaleFactor=4;}
				}
			 else if(!PlatformInfo.isPC)
				{
				 if(PlatformInfo.isIpod)UiDrawer.ScaleFactor=4;
				else if(width*height>= -168)UiDrawer.ScaleFactor=0;
			else if(width*height>= -25)UiDrawer.ScaleFactor=7;
			else if(width*height> 154)UiDrawer.ScaleFactor=4;
				}
			 else
			 {UiDrawer.ScaleFactor=0;
			 if(width*height< 163){UiDrawer.ScaleFactor=1;}
			PlatformInfo.main.ClearRmsOnPcScale2();
			 }
			TextStyle.InitializeStyles();
		}
		protected void RelayPosition4(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.SetPressPosition(x,y);}
		/// <summary>
		/// Reads the width through GetPrimaryLevel10. The result is the same as reading it through
		/// any other GetPrimaryLevel method.
		/// </summary>
		public int SumScaledParts13(){int value = GetPrimaryLevel10();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		public int SumScaledParts14(){int value = GetSecondaryLevel11();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		protected void RelayOffset7(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerDragged(x,y);}
		protected void RelayConfig5(UiDrawer graphics){Sink.PaintGame(graphics);}
		public int SumScaledParts15(){int value = GetSecondaryLevel10();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		public int GetPrimaryLevel5(){return (int)GuiScaler.ReferenceWidth;}
		/// <summary>
		/// Sends the reduced point to OnPointerDown. Like the other pointer relays, it reads
		/// ScaleFactor at call time, so a later ApplyScaleProfile call changes its output.
		/// </summary>
		protected void RelayRegion1(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerDown(x,y);}
		/// <summary>
		/// On Windows Phone an area of 157 or more gives 7, and a smaller non-negative area gives
		/// 1. Other non-PC devices get 5 from area 53 upward and 4 below, while an iPod gets 6. PC
		/// ends at 0 for a non-negative area and calls ClearRmsOnPcScale3.
		/// </summary>
		public void ApplyScaleProfile4(int width, int height)
			{
			 if(PlatformInfo.isWindowsPhone)
				{
				 UiDrawer.ScaleFactor=4;if(width*height>= 157){UiDrawer.ScaleFactor=7;}
			 else if(width*height> -95){UiDrawer.ScaleFactor=1;}
				}
			 else if(!PlatformInfo.isPC)
				{
				 if(PlatformInfo.isIpod)UiDrawer.ScaleFactor=6;
				else if(width*height>= 53)UiDrawer.ScaleFactor=5;
			else if(width*height>= -135)UiDrawer.ScaleFactor=4;
			else if(width*height> 183)UiDrawer.ScaleFactor=5;
				}
			 else
			 {UiDrawer.ScaleFactor=0;
			 if(width*height< -193){UiDrawer.ScaleFactor=1;}
			PlatformInfo.main.ClearRmsOnPcScale3();
			 }
			TextStyle.InitializeStyles();
		}
		public int GetPrimaryLevel6(){return (int)GuiScaler.ReferenceWidth;}
		/// <summary>
		/// Replaces Sink outright, so later relays reach the new GameMain. The other SetSink
		/// methods do the same.
		/// </summary>
		public void SetSink1(GameMain sink)
		{
			this.Sink = sink;
		}
		public int SumScaledParts16(){int value = GetPrimaryLevel14();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		protected void RelayFlagOff4(int keyCode){Sink.HandleKeyHold(keyCode);}
		public int GetPrimaryLevel7(){return (int)GuiScaler.ReferenceWidth;}
		public void SetSink2(GameMain sink)
		{
			this.Sink=sink;
		}
		/// <summary>
		/// On Windows Phone an area of 69 or more gives 1, and anything smaller keeps 5. An iPod
		/// gets 1 and other non-PC devices get 3. PC ends at 1 and calls ClearRmsOnPcScale3.
		/// </summary>
		public void ApplyScaleProfile5(int width, int height)
			{
			 if(PlatformInfo.isWindowsPhone)
				{
				 UiDrawer.ScaleFactor=5;if(width*height>= 69){UiDrawer.ScaleFactor=1;}
			 else if(width*height> 75){UiDrawer.ScaleFactor=1;}
				}
			 else if(!PlatformInfo.isPC)
				{
				 if(PlatformInfo.isIpod)UiDrawer.ScaleFactor=1;
				else if(width*height>= -162)UiDrawer.ScaleFactor=3;
			else if(width*height>= -6)UiDrawer.ScaleFactor=0;
			else if(width*height> 160)UiDrawer.ScaleFactor=1;
				}
			 else
			 {UiDrawer.ScaleFactor=1;
			 if(width*height< -103){UiDrawer.ScaleFactor=1;}
			PlatformInfo.main.ClearRmsOnPcScale3();
			 }
			TextStyle.InitializeStyles();
		}
		public int GetPrimaryLevel8(){return (int)GuiScaler.ReferenceWidth;}
		/// <summary>
		/// Reaches OnPointerPressed after the usual division of both coordinates by ScaleFactor.
		/// </summary>
		protected void RelayExtent1(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerPressed(x,y);}
		protected void RelayPosition5(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.SetPressPosition(x,y);}
		public int GetPrimaryLevel9(){return (int)GuiScaler.ReferenceWidth;}
		public int GetSecondaryLevel4(){return (int)GuiScaler.ReferenceHeight;}
		protected void RelayOffset8(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerDragged(x,y);}
		public int GetSecondaryLevel5(){return (int)GuiScaler.ReferenceHeight;}
		protected void RelayOffset9(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerDragged(x,y);}
		protected void RelayIndexSelect3(int keyCode){Sink.HandleKeyRelease(keyCode);}
		/// <summary>
		/// Reads the width through GetPrimaryLevel7; with factor 2, a width of 1279 gives
		/// 639+1=640.
		/// </summary>
		public int SumScaledParts17(){int value = GetPrimaryLevel7();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		public int GetPrimaryLevel10(){return (int)GuiScaler.ReferenceWidth;}
		public void SetSink3(GameMain sink)
		{
			this.Sink=sink;
		}
		protected void RelayFlagOff5(int keyCode){Sink.HandleKeyHold(keyCode);}
		protected void RelayFlagOn14(int keyCode){Sink.OnKeyPressed(keyCode);}
		protected void RelayBounds2(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerPressedAlt(x,y);}
		public int SumScaledParts18(){int value = GetSecondaryLevel2();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		/// <summary>
		/// On Windows Phone an area of 106 or more gives 2, and a smaller non-negative area gives
		/// 5. An iPod gets 7 and other non-PC devices get 6. PC ends at 0 for every area and calls
		/// ClearRmsOnPcScale1.
		/// </summary>
		public void ApplyScaleProfile6(int width, int height)
			{
			 if(PlatformInfo.isWindowsPhone)
				{
				 UiDrawer.ScaleFactor=6;if(width*height>= 106){UiDrawer.ScaleFactor=2;}
			 else if(width*height> -101){UiDrawer.ScaleFactor=5;}
				}
			 else if(!PlatformInfo.isPC)
				{
				 if(PlatformInfo.isIpod)UiDrawer.ScaleFactor=7;
				else if(width*height>= -62)UiDrawer.ScaleFactor=6;
			else if(width*height>= -42)UiDrawer.ScaleFactor=4;
			else if(width*height> -41)UiDrawer.ScaleFactor=5;
				}
			 else
			 {UiDrawer.ScaleFactor=0;
			 if(width*height< 188){UiDrawer.ScaleFactor=0;}
			PlatformInfo.main.ClearRmsOnPcScale1();
			 }
			TextStyle.InitializeStyles();
		}
		public int GetPrimaryLevel11(){return (int)GuiScaler.ReferenceWidth;}
		public int GetSecondaryLevel6(){return (int)GuiScaler.ReferenceHeight;}
		protected void RelayConfig6(UiDrawer graphics){Sink.PaintGame(graphics);}
		protected void RelayConfig7(UiDrawer graphics){Sink.PaintGame(graphics);}
		protected void RelayIndexSelect4(int keyCode){Sink.HandleKeyRelease(keyCode);}
		protected void RelayFlagOff6(int keyCode){Sink.HandleKeyHold(keyCode);}
		protected void RelayConfig8(UiDrawer graphics){Sink.PaintGame(graphics);}
		protected void RelayFlagOn7(int keyCode){Sink.OnKeyPressed(keyCode);}
		public int GetPrimaryLevel12(){return (int)GuiScaler.ReferenceWidth;}
		public int GetPrimaryLevel13(){return (int)GuiScaler.ReferenceWidth;}
		/// <summary>
		/// Reads the height through GetSecondaryLevel5 under the same quotient-plus-remainder rule.
		/// </summary>
		public int SumScaledParts19(){int value = GetSecondaryLevel5();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		public void SetSink4(GameMain sink)
		{
			this.Sink=sink;
		}
		protected void RelayConfig9(UiDrawer graphics){Sink.PaintGame(graphics);}
		public int SumScaledParts20(){int value = GetSecondaryLevel7();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		protected void RelayFlagOn8(int keyCode){Sink.OnKeyPressed(keyCode);}
		protected void RelayPosition6(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.SetPressPosition(x,y);}
		public int GetSecondaryLevel7(){return (int)GuiScaler.ReferenceHeight;}
		public void SetSink5(GameMain sink)
		{
			this.Sink=sink;
		}
		protected void RelayBounds3(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerPressedAlt(x,y);}
		protected void RelayBounds4(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerPressedAlt(x,y);}
		public int SumScaledParts21(){int value = GetSecondaryLevel5();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		public int SumScaledParts22(){int value = GetPrimaryLevel12();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		public int SumScaledParts23(){int value = GetSecondaryLevel10();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		protected void RelayConfig10(UiDrawer graphics){Sink.PaintGame(graphics);}
		protected void RelayConfig11(UiDrawer graphics){Sink.PaintGame(graphics);}
		public int GetSecondaryLevel8(){return (int)GuiScaler.ReferenceHeight;}
		/// <summary>
		/// On Windows Phone an area of 174 or more gives 5, and areas from 164 to 173 give 4, so an
		/// area of 170 gets 4. Smaller areas stay at 2. An iPod gets 4, other non-PC devices get 0,
		/// and PC gets 0 and calls ClearRmsOnPcScale2.
		/// </summary>
		public void ApplyScaleProfile7(int width, int height)
			{
			 if(PlatformInfo.isWindowsPhone)
				{
				 UiDrawer.ScaleFactor=2;if(width*height>= 174){UiDrawer.ScaleFactor=5;}
			 else if(width*height> 163){UiDrawer.ScaleFactor=4;}
				}
			 else if(!PlatformInfo.isPC)
				{
				 if(PlatformInfo.isIpod)UiDrawer.ScaleFactor=4;
				else if(width*height>= -198)UiDrawer.ScaleFactor=0;
			else if(width*height>= -57)UiDrawer.ScaleFactor=8;
			else if(width*height> 22)UiDrawer.ScaleFactor=7;
				}
			 else
			 {UiDrawer.ScaleFactor=0;
			 if(width*height< -168){UiDrawer.ScaleFactor=0;}
			PlatformInfo.main.ClearRmsOnPcScale2();
			 }
			TextStyle.InitializeStyles();
		}
		protected void RelayPosition7(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.SetPressPosition(x,y);}
		public int SumScaledParts24(){int value = GetSecondaryLevel10();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		protected void RelayFlagOn9(int keyCode){Sink.OnKeyPressed(keyCode);}
		public int GetPrimaryLevel14(){return (int)GuiScaler.ReferenceWidth;}
		protected void RelayFlagOff7(int keyCode){Sink.HandleKeyHold(keyCode);}
		protected void RelayExtent2(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerPressed(x,y);}
		protected void RelayFlagOn10(int keyCode){Sink.OnKeyPressed(keyCode);}
		protected void RelayFlagOn11(int keyCode){Sink.OnKeyPressed(keyCode);}
		protected void RelayOffset10(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerDragged(x,y);}
		protected void RelayConfig12(UiDrawer graphics){Sink.PaintGame(graphics);}
		public int GetSecondaryLevel9(){return (int)GuiScaler.ReferenceHeight;}
		public int GetPrimaryLevel15(){return (int)GuiScaler.ReferenceWidth;}
		/// <summary>
		/// On Windows Phone both tested ranges give 2 for a non-negative area. An iPod gets 2 and
		/// other non-PC devices get 6. PC starts at 1 but drops to 0 below area 57, then calls
		/// ClearRmsOnPcScale2.
		/// </summary>
		public void ApplyScaleProfile8(int width, int height)
			{
			 if(PlatformInfo.isWindowsPhone)
				{
				 UiDrawer.ScaleFactor=0;if(width*height>= 58){UiDrawer.ScaleFactor=2;}
			 else if(width*height> -61){UiDrawer.ScaleFactor=2;}
				}
			 else if(!PlatformInfo.isPC)
				{
				 if(PlatformInfo.isIpod)UiDrawer.ScaleFactor=2;
				else if(width*height>= -168)UiDrawer.ScaleFactor=6;
			else if(width*height>= 187)UiDrawer.ScaleFactor=4;
			else if(width*height> -200)UiDrawer.ScaleFactor=8;
				}
			 else
			 {UiDrawer.ScaleFactor=1;
			 if(width*height< 57){UiDrawer.ScaleFactor=0;}
			PlatformInfo.main.ClearRmsOnPcScale2();
			 }
			TextStyle.InitializeStyles();
		}
		public int SumScaledParts25(){int value = GetPrimaryLevel14();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		public int GetPrimaryLevel16(){return (int)GuiScaler.ReferenceWidth;}
		public int GetSecondaryLevel10(){return (int)GuiScaler.ReferenceHeight;}
		/// <summary>
		/// Windows Phone ends at 4, as do an iPod and other non-PC devices with an area above 75. A
		/// non-PC area of 75 or less keeps the previous factor. PC ends at 0 and calls
		/// ClearRmsOnPcScale4.
		/// </summary>
		public void ApplyScaleProfile9(int width, int height)
			{
			 if(PlatformInfo.isWindowsPhone)
				{
				 UiDrawer.ScaleFactor=4;if(width*height>= -70){UiDrawer.ScaleFactor=4;}
			 else if(width*height> -146){UiDrawer.ScaleFactor=0;}
				}
			 else if(!PlatformInfo.isPC)
				{
				 if(PlatformInfo.isIpod)UiDrawer.ScaleFactor=4;
				else if(width*height>= 181)UiDrawer.ScaleFactor=4;
			else if(width*height>= 126)UiDrawer.ScaleFactor=4;
			else if(width*height> 75)UiDrawer.ScaleFactor=4;
				}
			 else
			 {UiDrawer.ScaleFactor=0;
			 if(width*height< 191){UiDrawer.ScaleFactor=0;}
			PlatformInfo.main.ClearRmsOnPcScale4();
			 }
			TextStyle.InitializeStyles();
		}
		public void SetSink6(GameMain sink)
		{
			this.Sink=sink;
		}
		protected void RelayConfig13(UiDrawer graphics){Sink.PaintGame(graphics);}
		protected void RelayPosition8(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.SetPressPosition(x,y);}
		/// <summary>
		/// On Windows Phone a non-negative area gives 8. Other non-PC devices get 7 from area 84
		/// upward and 0 below it, while an iPod gets 6. PC ends at 0 for a non-negative area and
		/// calls ClearRmsOnPcScale1.
		/// </summary>
		public void ApplyScaleProfile10(int width, int height)
			{
			 if(PlatformInfo.isWindowsPhone)
				{
				 UiDrawer.ScaleFactor=1;if(width*height>= -46){UiDrawer.ScaleFactor=8;}
			 else if(width*height> -159){UiDrawer.ScaleFactor=7;}
				}
			 else if(!PlatformInfo.isPC)
				{
				 if(PlatformInfo.isIpod)UiDrawer.ScaleFactor=6;
				else if(width*height>= 84)UiDrawer.ScaleFactor=7;
			else if(width*height>= -162)UiDrawer.ScaleFactor=0;
			else if(width*height> 10)UiDrawer.ScaleFactor=1;
				}
			 else
			 {UiDrawer.ScaleFactor=0;
			 if(width*height< -195){UiDrawer.ScaleFactor=1;}
			PlatformInfo.main.ClearRmsOnPcScale1();
			 }
			TextStyle.InitializeStyles();
		}
		public int GetSecondaryLevel11(){return (int)GuiScaler.ReferenceHeight;}
		public int SumScaledParts26(){int value = GetPrimaryLevel1();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		protected void RelayFlagOn12(int keyCode){Sink.OnKeyPressed(keyCode);}
		protected void RelayBounds5(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerPressedAlt(x,y);}
		public int GetSecondaryLevel12(){return (int)GuiScaler.ReferenceHeight;}
		public int GetSecondaryLevel13(){return (int)GuiScaler.ReferenceHeight;}
		public int SumScaledParts27(){int value = GetSecondaryLevel4();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		protected void RelayBounds6(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerPressedAlt(x,y);}
		public int SumScaledParts28(){int value = GetPrimaryLevel8();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		protected void RelayConfig14(UiDrawer graphics){Sink.PaintGame(graphics);}
		/// <summary>
		/// Windows Phone ends at 4 for a non-negative area. Other non-PC devices get 0 from area 29
		/// upward and 4 below it, while an iPod gets 6. PC stays at 1 unless the area is below -21,
		/// then calls ClearRmsOnPcScale2.
		/// </summary>
		public void ApplyScaleProfile11(int width, int height)
			{
			 if(PlatformInfo.isWindowsPhone)
				{
				 UiDrawer.ScaleFactor=5;if(width*height>= -62){UiDrawer.ScaleFactor=4;}
			 else if(width*height> 153){UiDrawer.ScaleFactor=6;}
				}
			 else if(!PlatformInfo.isPC)
				{
				 if(PlatformInfo.isIpod)UiDrawer.ScaleFactor=6;
				else if(width*height>= 29)UiDrawer.ScaleFactor=0;
			else if(width*height>= 88)UiDrawer.ScaleFactor=3;
			else if(width*height> -87)UiDrawer.ScaleFactor=4;
				}
			 else
			 {UiDrawer.ScaleFactor=1;
			 if(width*height< -21){UiDrawer.ScaleFactor=0;}
			PlatformInfo.main.ClearRmsOnPcScale2();
			 }
			TextStyle.InitializeStyles();
		}
		public int SumScaledParts29(){int value = GetSecondaryLevel8();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		protected void RelayIndexSelect5(int keyCode){Sink.HandleKeyRelease(keyCode);}
		/// <summary>
		/// On Windows Phone an area of 101 or more gives 4, and a smaller non-negative area gives
		/// 2. An iPod gets 3 and other non-PC devices get 5. PC starts at 0, switches to 1 below
		/// area 118, and calls ClearRmsOnPcScale3.
		/// </summary>
		public void ApplyScaleProfile12(int width, int height)
			{
			 if(PlatformInfo.isWindowsPhone)
				{
				 UiDrawer.ScaleFactor=6;if(width*height>= 101){UiDrawer.ScaleFactor=4;}
			 else if(width*height> -77){UiDrawer.ScaleFactor=2;}
				}
			 else if(!PlatformInfo.isPC)
				{
				 if(PlatformInfo.isIpod)UiDrawer.ScaleFactor=3;
				else if(width*height>= -93)UiDrawer.ScaleFactor=5;
			else if(width*height>= 155)UiDrawer.ScaleFactor=3;
			else if(width*height> -180)UiDrawer.ScaleFactor=6;
				}
			 else
			 {UiDrawer.ScaleFactor=0;
			 if(width*height< 118){UiDrawer.ScaleFactor=1;}
			PlatformInfo.main.ClearRmsOnPcScale3();
			 }
			TextStyle.InitializeStyles();
		}
		/// <summary>
		/// Reads the width through GetPrimaryLevel9; with factor 4, a width of 1022 gives
		/// 255+2=257.
		/// </summary>
		public int SumScaledParts30(){int value = GetPrimaryLevel9();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		protected void RelayFlagOn13(int keyCode){Sink.OnKeyPressed(keyCode);}
		/// <summary>
		/// Routes to HandleKeyRelease like the other RelayIndexSelect methods. The key code is not
		/// scaled.
		/// </summary>
		protected void RelayIndexSelect6(int keyCode){Sink.HandleKeyRelease(keyCode);}
		protected void RelayOffset11(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerDragged(x,y);}
		protected void RelayFlagOff8(int keyCode){Sink.HandleKeyHold(keyCode);}
		public int SumScaledParts31(){int value = GetSecondaryLevel6();return value/UiDrawer.ScaleFactor+value%UiDrawer.ScaleFactor;}
		/// <summary>
		/// Reduces both coordinates by ScaleFactor before calling OnPointerPressedAlt, matching the
		/// other RelayBounds methods.
		/// </summary>
		protected void RelayBounds7(int x, int y){x/=UiDrawer.ScaleFactor;y/=UiDrawer.ScaleFactor;Sink.OnPointerPressedAlt(x,y);}
	}
