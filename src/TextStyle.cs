/*
 * Creates a fixed set of text styles and uses them to draw, measure and wrap strings through
 * Unity's IMGUI. InitializeStyles must run first: it builds the static palette instances for style
 * ids 0 to 31, and each constructor picks a font resource, a vertical offset and colors from
 * ColorTable by id and UiDrawer.ScaleFactor. Each colored draw method picks a color index (an
 * override or the instance's StyleId) and writes it into PrimaryColor and SecondaryColor, which
 * are mutable per-instance state. It then calls one of three anchor-based label routines, and each
 * of these hands a GUIStyle to UiDrawer.DrawLabelClipped. Measurement uses GUIStyle.CalcSize
 * divided by ScaleFactor, and the wrapping methods break text by measured or estimated width.
 */
using UnityEngine;
using System;

public class TextStyle{
	/// <summary>
	/// Added to y in each of the three label routines; InitializeStyles sets it to -5 when
	/// ScaleFactor is 1 and to -2 otherwise.
	/// </summary>
	public static int GlobalYOffset;
	/// <summary>
	/// Each PaletteStyleN is built by InitializeStyles with style id N and stays null until that
	/// call.
	/// </summary>
	public static TextStyle PaletteStyle0;
	public static TextStyle PaletteStyle1;
	public static TextStyle PaletteStyle2;
	public static TextStyle PaletteStyle3;
	public static TextStyle PaletteStyle4;
	public static TextStyle PaletteStyle5;
	public static TextStyle PaletteStyle6;
	public static TextStyle PaletteStyle7;
	public static TextStyle PaletteStyle8;
	public static TextStyle PaletteStyle9;
	public static TextStyle PaletteStyle10;
	public static TextStyle PaletteStyle11;
	public static TextStyle PaletteStyle12;
	public static TextStyle PaletteStyle13;
	public static TextStyle PaletteStyle14;
	public static TextStyle PaletteStyle15;
	public static TextStyle PaletteStyle16;
	public static TextStyle PaletteStyle17;
	public static TextStyle PaletteStyle18;
	public static TextStyle PaletteStyle19;
	public static TextStyle PaletteStyle20;
	public static TextStyle PaletteStyle21;
	public static TextStyle PaletteStyle22;
	public static TextStyle PaletteStyle23;
	public static TextStyle PaletteStyle24;
	public static TextStyle PaletteStyle25;
	public static TextStyle PaletteStyle26;
	public static TextStyle PaletteStyle27;
	public static TextStyle PaletteStyle28;
	public static TextStyle PaletteStyle29;
	public static TextStyle PaletteStyle30;
	/// <summary>
	/// The aliases are assigned existing palette instances in InitializeStyles, so a color change
	/// made through an alias also changes the palette style it points to.
	/// </summary>
	public static TextStyle DefaultStyleAlias;
	public static TextStyle MidStyleAlias;
	public static TextStyle LowStyleAlias;
	public static TextStyle ThreeStyleAlias;
	public static TextStyle PaletteStyle31;
	public static TextStyle OneStyleAlias;
	public static TextStyle TwoStyleAlias;
	public Font TextFont;
	/// <summary>
	/// Shares cachedHeight with GetLineHeight and GetMaxLineHeight, so whichever of the three runs
	/// first fixes the value for all of them; this one accepts only values above 1 as cached. The
	/// raw height is integer-divided by ScaleFactor: for example, a measured 31 plus 1 gives 32,
	/// which is 16 at scale 2.
	/// </summary>
	public int GetMeasuredHeight (){
		if(cachedHeight > 1){
			return cachedHeight / UiDrawer.ScaleFactor;
		}
		GUIStyle tt = new GUIStyle();
		tt.font = TextFont;
		try{
			cachedHeight = (int)tt.CalcSize(new GUIContent("|0|1|")).y + 1;
		}catch(Exception e){
			LifecycleHooks.OnMessageSent("slogan = >" + e.StackTrace);
			cachedHeight = -3;
		}
		return cachedHeight / UiDrawer.ScaleFactor;
	}
	public Color PrimaryColor = Color.white;
	public Color SecondaryColor = Color.gray;
	/// <summary>
	/// Holds the unscaled pixel height; 0 means it has not been measured yet.
	/// </summary>
	private int cachedHeight;
	/// <summary>
	/// Holds the width of "o" from the constructor; EstimateWidth and EstimateCharCount multiply it
	/// by the text length.
	/// </summary>
	private int charWidth;
	/// <summary>
	/// Layers several PaletteStyle5 passes at one-pixel offsets and draws PaletteStyle3 last at the
	/// exact position so that it lands on top; a later draw covers an earlier one. This needs
	/// InitializeStyles to have run.
	/// </summary>
	static public void DrawOutlinedText(UiDrawer drawer, string text, int x, int y, int anchor){
		TextStyle tais = PaletteStyle5;
		TextStyle ga = PaletteStyle3;
		tais.DrawThickText(drawer, text, x-1, y-1, anchor);
		tais.DrawThickText(drawer, text, x-0, y+1, anchor);
		tais.DrawThickText(drawer, text, x+1, y-0, anchor);
		tais.DrawThickText(drawer, text, x+1, y+1, anchor);

		tais.DrawText(drawer, text, x, y-0, anchor);
		tais.DrawThickText(drawer, text, x, y+0, anchor);

		tais.DrawText(drawer, text, x+0, y, anchor);
		tais.DrawText(drawer, text, x-0, y, anchor);
		
		ga.DrawText(drawer, text, x, y, anchor);
	}
	/// <summary>
	/// Passes override 1, so DrawShadowText uses color index 1 whatever this style's StyleId is.
	/// </summary>
	public void DrawShadowLayer(UiDrawer drawer, string text, int x, int y, int anchor){
		DrawShadowText(drawer, text, x, y, anchor, 1);
	}
	public void ClearHook(){
	}
	/// <summary>
	/// Adds 2 pixels of padding to the measured height, and uses 20 if measuring throws.
	/// InitializeStyles relies on PaletteStyle5's result.
	/// </summary>
	public int GetLineHeight(){
		if(cachedHeight > 0){
			return cachedHeight / UiDrawer.ScaleFactor;
		}
		GUIStyle tt = new GUIStyle();
		tt.font = TextFont;
		try{
			cachedHeight = (int)tt.CalcSize(new GUIContent("Adg")).y + 2;
		}catch(Exception e){
			LifecycleHooks.OnMigrate("FAIL GET HEIGHT " + e.StackTrace);
			cachedHeight = 20;
		}
		return cachedHeight / UiDrawer.ScaleFactor;
	}
	/// <summary>
	/// Unpacks a 0xRRGGBB int and divides each channel by 256: for example, 0x102030 gives r 16, g
	/// 32 and b 48, which become 0.0625, 0.125 and 0.1875. ToColor and ToColorVariantB use the same
	/// arithmetic.
	/// </summary>
	public Color ToColorVariantA(int rgb){
		int b = rgb & 255;
		int c = rgb >> 8 & 255;
		int r = rgb >> 16 & 255;
		float bl = (float)b/256f;
		float gr = (float)c/256f;
		return new Color((float)r/256f, gr, bl);
	}
	/// <summary>
	/// Without shadowStyle it draws once with index 1 through DrawTextLayer. With one, it first
	/// draws a copy one pixel lower in shadowStyle's color, then the main text through
	/// DrawWithStyle. There, override 1 is not above 1, so the main text keeps this style's own
	/// StyleId color.
	/// </summary>
	public void DrawStyledText(UiDrawer drawer, string text, int x, int y, int anchor, TextStyle shadowStyle){
		if(shadowStyle == null){
			DrawTextLayer(drawer, text, x, y, anchor, 1);
			return;
		}
		DrawTextAtStyle(drawer, text, x, y + 1, anchor, shadowStyle.StyleId);
		DrawWithStyle(drawer, text, x, y, anchor, 1);
	}
	/// <summary>
	/// Anchor 0 places the text at x; anchor 1 shifts x left by ScreenWidth; anchors 2 and 3 shift
	/// it by half of ScreenWidth. Any other anchor leaves xGoc and yGoc at their initial values,
	/// ignores x and y, and keeps the skin's alignment.
	/// </summary>
	public void DrawAlignedText(UiDrawer drawer, string text, int x, int y, int anchor){
		y += GlobalYOffset;
		GUIStyle tt = new GUIStyle(GUI.skin.label);
		tt.font = TextFont;
		float xGoc = 863f;
		float yGoc = 1428f;
		switch(anchor){
			case 0:{
				xGoc = x;
				yGoc = y;
				tt.alignment = TextAnchor.UpperCenter;
				break;
			}
			case 1:{
				xGoc = x - GameMain.ScreenWidth;
				yGoc = y;
				tt.alignment = TextAnchor.UpperCenter;
				break;
			}
			case 2:
			case 3:{
				xGoc = x - GameMain.ScreenWidth / 2;
				yGoc = y;
				tt.alignment = TextAnchor.UpperLeft;
				break;
			}
		}
		tt.normal.textColor = PrimaryColor;
		drawer.DrawLabelClipped(text, (int)xGoc, (int)yGoc, tt);
	}
	/// <summary>
	/// Each character is turned into a one-character string before the compare, so a chr longer
	/// than one character never matches and the result is true; an empty source also returns true.
	/// </summary>
	public bool HasNoMatchingChar(string source, string chr){
		for(int i = 0; i < source.Length; i++){
			if((string.Concat(string.Empty, source[i])).Equals(chr)){
				return false;
			}
		}
		return true;
	}
	public Color ToColor(int rgb){
		int b = rgb & 255;
		int c = rgb >> 8 & 255;
		int r = rgb >> 16 & 255;
		float bl = (float)b/256f;
		float gr = (float)c/256f;
		return new Color((float)r/256f, gr, bl);
	}
	/// <summary>
	/// The override replaces StyleId only when it is above 1, while the other draw methods accept
	/// anything above 0. Colors come from ToColorVariantB, and the text is drawn through
	/// DrawAlignedText with yOffset added and no x shift.
	/// </summary>
	public void DrawWithStyle(UiDrawer drawer, string text, int x, int y, int anchor, sbyte styleOverride){
		sbyte my = StyleId;
		if(styleOverride > 1){
			my = styleOverride;
		}
		x -= 0;
		ApplyStyleColors(my);
		DrawAlignedText(drawer, text, x, y + yOffset, anchor);
	}
	public bool ContainsChar(string source, string chr){
		for(int i = 0; i < source.Length; i++){
			if((string.Concat(string.Empty, source[i])).Equals(chr)){
				return true;
			}
		}
		return false;
	}
	public void DrawText(UiDrawer drawer, string text, int x, int y, int anchor){
		DrawTextLayer(drawer, text, x, y, anchor, 0);
	}
	/// <summary>
	/// Wraps text by measured font width. '\n' and char 8 each end a line, and empty lines are
	/// kept.
	/// </summary>
	public ObjectList WrapTextToLines(string text, int maxWidth){
		ObjectList ret = new ObjectList();
		string line = string.Empty;
		for(int i = 0; i < text.Length; i++){
			// Lines are pushed here even when empty, so consecutive breaks produce blank entries.
			if(text[i] == '\n' || text[i] == 8){
				ret.Attach(line);
				line = string.Empty;
			}else{
				line += text[i];
				// On overflow it cuts at the last space, dropping the space, and rewinds i so that
				// the characters after the space are read again. For example, "ab cd" overflowing
				// at 'd' (index 4) gives breakPos 2 and pushes "ab"; i drops by 2 to the space,
				// and the loop's i++ resumes at 'c'.
				if(MeasureLineWidth(line) > maxWidth){
					int breakPos = 0;
					breakPos = line.Length - 1;
					for(; breakPos >= 0; breakPos--){
						if(line[breakPos] == ' '){
							break;
						}	
					}
					// With no space in the line, the whole line, overflowing character included,
					// is pushed and i is not rewound.
					if(breakPos < 0){
						breakPos = line.Length;		
					}
					ret.Attach(line.Substring(0,breakPos));
					i -= Math.Max((line.Length - breakPos) - 1, 0);
					line = string.Empty;
				}
				// Flushes the final fragment only when the last character was just consumed and
				// the fragment is not blank.
				if(i == text.Length - 1 && !line.Trim().Equals(string.Empty)){
					ret.Attach(line);	
				}
			}
		}
		return ret;
	}
	/// <summary>
	/// The (int) cast applies to the width before the division: 45.6 becomes 45, which is 22 at
	/// scale 2. If CalcSize throws, the error is logged and EstimateWidth is returned instead.
	/// </summary>
	public int MeasureTextWidth(string text){
		try{
			GUIStyle tt = new GUIStyle();
			tt.font = TextFont;
			return (int)tt.CalcSize(new GUIContent(text)).x / UiDrawer.ScaleFactor;
		}catch(Exception e){
			LifecycleHooks.OnMigrate("GET WIDTH OF " + text + " FAIL.\n" + e.Message + "\n" + e.StackTrace);
			return EstimateWidth(text);
		}
	}
	/// <summary>
	/// Adds 4 pixels of padding and falls back to 2 if measuring throws; it shares cachedHeight
	/// with the other height getters.
	/// </summary>
	public int GetMaxLineHeight(){
		if(cachedHeight > 0){
			return cachedHeight / UiDrawer.ScaleFactor;
		}
		GUIStyle tt = new GUIStyle();
		tt.font = TextFont;
		try{
			cachedHeight = (int)tt.CalcSize(new GUIContent("LAY LAI CUC DATTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTT")).y + 4;
		}catch(Exception e){
			LifecycleHooks.OnEncode("type = " + e.StackTrace);
			cachedHeight = 2;
		}
		return cachedHeight / UiDrawer.ScaleFactor;
	}
	/// <summary>
	/// The PaletteStyle5 passes mix DrawShadowLayer (color index 1) and DrawText (StyleId 5). The
	/// PaletteStyle3 top pass uses override 0, so it draws in ColorTable[3].
	/// </summary>
	static public void DrawBoldText(UiDrawer drawer, string text, int x, int y, int anchor){
		TextStyle tais = PaletteStyle5;
		TextStyle ga = PaletteStyle3;
		tais.DrawShadowLayer(drawer, text, x-1, y-1, anchor);
		tais.DrawThickText(drawer, text, x-1, y+1, anchor);
		tais.DrawShadowLayer(drawer, text, x+0, y-0, anchor);
		tais.DrawText(drawer, text, x+0, y+1, anchor);
		tais.DrawShadowLayer(drawer, text, x, y-1, anchor);
		tais.DrawShadowLayer(drawer, text, x, y+0, anchor);
		tais.DrawText(drawer, text, x+0, y, anchor);
		tais.DrawThickText(drawer, text, x-1, y, anchor);
		
		ga.DrawThickText(drawer, text, x, y, anchor);
	}
	/// <summary>
	/// Follows the same path as DrawText: override 0 means the instance's own StyleId color through
	/// DrawSmallText.
	/// </summary>
	public void DrawThickText(UiDrawer drawer, string text, int x, int y, int anchor){
		DrawTextLayer(drawer, text, x, y, anchor, 0);
	}
	/// <summary>
	/// Uses styleId directly as an index into ColorTable, which has 32 entries, so only 0 to 31 are
	/// valid; any other value throws IndexOutOfRangeException.
	/// </summary>
	public Color GetStyleColor(sbyte styleId){
		return ToColor(ColorTable[styleId]);
	}
	public string[] WrapLinesToArray(string text, int maxWidth){
		System.Collections.ArrayList dainList = SplitLinesWrapped(text, maxWidth);
		string[] ret = new string[dainList.Count];
		for(int i = 0; i < dainList.Count; i++){
			ret[i] = (string)dainList[i];
		}
		return ret;
	}
	public void OnDrawEnd(){
	}
	/// <summary>
	/// Takes the override only when it is above 0, shifts x one pixel left, sets both colors from
	/// ToColor, and draws through DrawSmallText with yOffset added. The colors stay on the instance
	/// after the call.
	/// </summary>
	public void DrawTextLayer(UiDrawer drawer, string text, int x, int y, int anchor, sbyte styleOverride){
		sbyte my = StyleId;
		if(styleOverride > 0){
			my = styleOverride;
		}
		x -= 1;
		ApplyColorIndex(my);
		DrawSmallText(drawer, text, x, y + yOffset, anchor);
	}
	public void OnFrameStart(){
	}
	/// <summary>
	/// Gives a rough width from a fixed per-character width: 10 characters with charWidth 6 at
	/// scale 2 give 30. SplitLinesWrapped uses this instead of real glyph widths.
	/// </summary>
	public int EstimateWidth(string text){
		return (text.Length * charWidth) / UiDrawer.ScaleFactor;
	}
	public int MeasureWidth(string text){
		return MeasureTextWidth(text);
	}
	public void ApplyColorIndex(int colorIndex){
		PrimaryColor = ToColor(ColorTable[colorIndex]);
		SecondaryColor = ToColor(ColorTable[colorIndex]);
	}
	/// <summary>
	/// Without shadowStyle it draws once through DrawWithStyle, where index 1 falls back to
	/// StyleId. With one, it draws a copy one pixel lower through DrawShadowText in shadowStyle's
	/// color, then the main pass through DrawTextAtStyle with color index 1.
	/// </summary>
	public void DrawBorderedText(UiDrawer drawer, string text, int x, int y, int anchor, TextStyle shadowStyle){
		if(shadowStyle == null){
			DrawWithStyle(drawer, text, x, y, anchor, 1);
			return;
		}
		DrawShadowText(drawer, text, x, y + 1, anchor, shadowStyle.StyleId);
		DrawTextAtStyle(drawer, text, x, y, anchor, 1);
	}
	public int GetTextWidth(string text){
		return MeasureTextWidth(text);
	}
	public string VietnameseChars = "áàảãạăắằẳẵặâấầẩẫậéèẻẽẹêếềểễệíìỉĩịóòỏõọôốồổỗộơớờởỡợúùủũụưứừửữựýỳỷỹỵđÁÀẢÃẠĂẮẰẲẴẶÂẤẦẨẪẬÉÈẺẼẸÊẾỀỂỄỆÍÌỈĨỊÓÒỎÕỌÔỐỒỔỖỘƠỚỜỞỠỢÚÙỦŨỤƯỨỪỬỮỰÝỲỶỸỴĐ";
	public string LatinExtendedChars = "¸µ¶·¹¨¾»¼½Æ©ÊÇÈÉËÐÌÎÏÑªÕÒÓÔÖÝ×ØÜÞãßáâä«èåæçé¬íêëìîóïñòô\u00ADøõö÷ùýúûüþ®¸µ¶·¹¡¾»¼½Æ¢ÊÇÈÉËÐÌÎÏÑ£ÕÒÓÔÖÝ×ØÜÞãßáâä¤èåæçé¥íêëìîóïñòô¦øõö÷ùýúûüþ§";
	/// <summary>
	/// The font and yOffset depend on the id. Id 31 is checked first, so it is not treated as above
	/// 24: it keeps normalFont1 with -7 at scale 2 and -5 otherwise. Ids 1 to 9 and 19 use barmeneb
	/// with -14 or -12; ids 10 to 18 and 20 to 24 use chelthm with -7; ids 25 to 30 use staccato
	/// with offset 0. Id 0 keeps normalFont1 with offset 0.
	/// </summary>
	public TextStyle(sbyte styleId){
		this.StyleId = styleId;
		string tt = "normalFont1";
		if(styleId == 31){
			if(UiDrawer.ScaleFactor == 2){
				yOffset = -7;
			}else{
				yOffset = -5;
			}
		}else if(styleId > 0 && styleId < 10 || styleId == 19){
			if(UiDrawer.ScaleFactor == 2){
				yOffset = -14;
			}else{
				yOffset = -12;
			}
			tt = "barmeneb";
		}else if((styleId >= 10 && styleId <= 18) || (styleId >= 20 && styleId <= 24)){
			yOffset = -7;
			tt = "chelthm";
		}else if(styleId > 24){
			tt = "staccato";
		}
		// For example, id 12 at scale 2 gives "FontSys/x2/chelthm".
		tt =  "FontSys/x" + UiDrawer.ScaleFactor + "/" + tt;
		TextFont = (Font)Resources.Load(tt);
		PrimaryColor = GetStyleColor(styleId);
		SecondaryColor = GetStyleColor(styleId);
		// Must come after TextFont is assigned, because the measurement uses that font.
		charWidth = MeasureTextWidth("o");
	}
	public void DrawTextBuffered(UiDrawer drawer, string text, int x, int y, int anchor, TextStyle otherStyle){
		DrawTextWithStyle(drawer, text, x, y, anchor, otherStyle);
	}
	public string[] WrapTextList(string text, int maxWidth){
		ObjectList dainList = WrapTextToLines(text, maxWidth);
		string[] ret = new string[dainList.LengthOrZero()];
		for(int i = 0; i < dainList.LengthOrZero(); i++){
			ret[i] = (string)dainList.ReadAt(i);
		}
		return ret;
	}
	/// <summary>
	/// Primary goes through ToColorVariantA and Secondary through ToColor; both use the same
	/// arithmetic, so the two colors come out equal.
	/// </summary>
	public void ApplyGradientColor(int colorIndex){
		PrimaryColor = ToColorVariantA(ColorTable[colorIndex]);
		SecondaryColor = ToColor(ColorTable[colorIndex]);
	}
	public void OnLoadComplete(){
	}
	public void OnUnloadComplete(){
	}
	public int MeasureLineWidth(string text){
		return MeasureTextWidth(text);
	}
	/// <summary>
	/// Anchor 0 uses upper-center alignment at x, anchor 1 uses lower-left with x shifted left by
	/// ScreenWidth, and anchors 2 and 3 shift x by a sixth of ScreenWidth. Any other anchor keeps
	/// the initial xGoc and yGoc.
	/// </summary>
	public void DrawRightAlignedText(UiDrawer drawer, string text, int x, int y, int anchor){
		y +=GlobalYOffset;
		GUIStyle tt = new GUIStyle(GUI.skin.label);
		tt.font = TextFont;
		float xGoc = 1779f;
		float yGoc = 1150f;
		switch(anchor){
			case 0:{
				xGoc = x;
				yGoc = y;
				tt.alignment = TextAnchor.UpperCenter;
				break;
			}
			case 1:{
				xGoc = x - GameMain.ScreenWidth;
				yGoc = y;
				tt.alignment = TextAnchor.LowerLeft;
				break;
			}
			case 2:
			case 3:{
				xGoc = x - GameMain.ScreenWidth / 6;
				yGoc = y;
				tt.alignment = TextAnchor.UpperLeft;
				break;
			}
		}
		tt.normal.textColor = PrimaryColor;
		drawer.DrawLabelClipped(text, (int)xGoc, (int)yGoc, tt);
	}
	/// <summary>
	/// Texts shorter than 5 characters come back as one element. Otherwise each line runs from
	/// sNguon to kThuc inclusive. The line grows by characters while EstimateWidth of the
	/// accumulated share stays below maxWidth, and it stops early at a '\n'.
	/// </summary>
	public System.Collections.ArrayList SplitLinesWrapped(string text, int maxWidth){
		System.Collections.ArrayList linkList = new System.Collections.ArrayList();
		int sNguon = 0;
		int kThuc = 0;
		int tL = text.Length;
		if(tL < 5){
			linkList.Add(text);
			return linkList;
		}
		string share = string.Empty;
		try{
			while(true){
				// Traced on "hello world" with charWidth 6 and maxWidth 30: share reaches "hello"
				// (width 30) with kThuc at 5, the space. The backtrack below then moves kThuc to
				// 4, so the first line is "hello".
				if(EstimateWidth(share) < maxWidth){
					share += text[kThuc];
					kThuc++;
					if(text[kThuc] != '\n'){
						if(kThuc < tL - 1){
							continue;
						}
						kThuc = tL - 1;
					}
				}
				// When the next character is not a space, this steps back to a word boundary. If
				// it reaches the line start, it restores the saved end, so a word longer than the
				// width is cut mid-word.
				if(kThuc != tL - 1){
					if(text[kThuc + 1] != ' '){
						int chie = kThuc;
						for(; text[kThuc + 1] != '\n'
						&& ((text[kThuc + 1] != ' ')
						||(text[kThuc] == ' '))
						&& kThuc != sNguon; kThuc--){				
						}
						if(kThuc == sNguon){
							kThuc = chie;
						}
					}
				}
				string tmp = text.Substring(sNguon, kThuc + 1 - sNguon);
				// Drops one leading and one trailing '\n', because the newline that stopped the
				// line can fall inside the slice.
				if(tmp[0] == '\n'){
					tmp = tmp.Substring(1, tmp.Length - 1);
				}
				if(tmp[tmp.Length - 1] == '\n'){
					tmp = tmp.Substring(0, tmp.Length - 1);
				}
				linkList.Add(tmp);
				if(kThuc == tL - 1){
					return linkList;
				}
				// The next line starts after the cut and skips spaces; in the example it starts at
				// index 6, 'w'.
				sNguon = kThuc + 1;
				while(sNguon != tL - 1 && text[sNguon] == ' '){
					sNguon++;
				}
				if(sNguon == tL - 1){
					return linkList;
				}
				kThuc = sNguon;
				share = string.Empty;
			}
		}catch(Exception e){
			LifecycleHooks.OnHeartbeat("EXCEPTION WHEN REAL SPLIT " + text + "\nend=" + kThuc + "\n" + e.Message + "\n" + e.StackTrace);
			linkList.Add(text);
		}
		return linkList;
	}
	public void ApplyStyleColors(int colorIndex){
		PrimaryColor = ToColorVariantB(ColorTable[colorIndex]);
		SecondaryColor = ToColorVariantB(ColorTable[colorIndex]);
	}
	public void DrawCenteredText(UiDrawer drawer, string text, int x, int y, int anchor){
		DrawTextLayer(drawer, text, x, y, anchor, 0);
	}
	/// <summary>
	/// Cuts at each occurrence of delimiter from the left and attaches the pieces in order, then
	/// the remainder. The chan counter stops the loop after 1000 cuts; with an empty delimiter
	/// IndexOf returns 0 every time, so that limit is what ends the loop.
	/// </summary>
	static public string[] SplitStringList(string source, string delimiter){
		ObjectList semCeiling = new ObjectList(string.Empty);
		int i = source.IndexOf(delimiter);
		int chan = 1000;
		while(i >= 0 && chan-- >0){
			semCeiling.Attach(source.Substring(0, i));
			source = source.Substring(i + delimiter.Length);
			i = source.IndexOf(delimiter);
		}
		semCeiling.Attach(source);
		string[] rets = new string[semCeiling.LengthOrZero()];
		if(semCeiling.LengthOrZero() > 0){
		for(int p = 0; p < semCeiling.LengthOrZero(); p++){
			rets[p] = (string)semCeiling.ReadAt(p);
		}
		}
		return rets;
	}
	public int EstimateCharCount(string text){
		return (text.Length * charWidth) / UiDrawer.ScaleFactor;
	}
	/// <summary>
	/// Anchor 0 gives upper-left at x, anchor 1 upper-right with x shifted left by ScreenWidth, and
	/// anchors 2 and 3 upper-center shifted by half of ScreenWidth. Any other anchor draws at
	/// (0,0).
	/// </summary>
	public void DrawSmallText(UiDrawer drawer, string text, int x, int y, int anchor){
		y +=GlobalYOffset;
		GUIStyle tt = new GUIStyle(GUI.skin.label);
		tt.font = TextFont;
		float xGoc = 0f;
		float yGoc = 0f;
		switch(anchor){
			case 0:{
				xGoc = x;
				yGoc = y;
				tt.alignment = TextAnchor.UpperLeft;
				break;
			}
			case 1:{
				xGoc = x - GameMain.ScreenWidth;
				yGoc = y;
				tt.alignment = TextAnchor.UpperRight;
				break;
			}
			case 2:
			case 3:{
				xGoc = x - GameMain.ScreenWidth / 2;
				yGoc = y;
				tt.alignment = TextAnchor.UpperCenter;
				break;
			}
		}
		tt.normal.textColor = PrimaryColor;
		drawer.DrawLabelClipped(text, (int)xGoc, (int)yGoc, tt);
	}
	/// <summary>
	/// The shadow pass draws one pixel lower in shadowStyle's color. The main pass then uses
	/// override 0, so it draws in this style's own color and leaves its own colors on the instance.
	/// </summary>
	public void DrawTextWithStyle(UiDrawer drawer, string text, int x, int y, int anchor, TextStyle shadowStyle = null){
		if(shadowStyle == null){
			DrawTextLayer(drawer, text, x, y, anchor, 0);
			return;
		}
		DrawTextLayer(drawer, text, x, y + 1, anchor, shadowStyle.StyleId);
		DrawTextLayer(drawer, text, x, y, anchor, 0);
	}
	/// <summary>
	/// Works like DrawTextLayer, with a one-pixel left shift and ToColor colors, but draws through
	/// DrawAlignedText.
	/// </summary>
	public void DrawTextAtStyle(UiDrawer drawer, string text, int x, int y, int anchor, sbyte styleOverride){
		sbyte my = StyleId;
		if(styleOverride > 0){
			my = styleOverride;
		}
		x -= 1;
		ApplyColorIndex(my);
		DrawAlignedText(drawer, text, x, y + yOffset, anchor);
	}
	/// <summary>
	/// Chooses the font in the constructor and serves as the default index into ColorTable.
	/// </summary>
	public sbyte StyleId;
	public int ExtraSpacing;
	/// <summary>
	/// A vertical nudge per style, set in the constructor and added to y by each colored draw
	/// method before the label routine adds GlobalYOffset.
	/// </summary>
	private int yOffset;
	static public int StyleSlotZero = 0; 
	static public int StyleSlotOne = 1;
	static public int StyleSlotTwo = 2;
	static public int ColorIndexZero = 0;
	static public int ColorIndexOne = 1;
	static public int ColorIndexTwo = 2;
	static public int ColorIndexThree = 3;
	static public int ColorIndexFour = 4;
	static public int ColorIndexFive = 5;
	static public int ColorIndexSix = 6;
	static public int ColorIndexSeven = 7;
	static public int ColorIndexEight = 8;
	static public int ColorIndexNine = 9;
	static public int ColorIndexTen = 10;
	/// <summary>
	/// Holds 32 packed 0xRRGGBB values, indexed by style id or color override.
	/// </summary>
	static public int[] ColorTable = {0, 16711680, 1601980, 16777215, 16755200, 5449989, 21285, 52224, 7386228, 16771788, 0, 65535, 21285, 16776960, 5592405, 16742263, 33023, 8701737, 15723503, 7999781, 16768815, 14961237, 4124899, 4671303, 16096312, 16711680, 16777215, 16776960, 52224, 16096312, 6520319, 16768815};
	public void OnGuiCleanup(){
	}
	/// <summary>
	/// Unlike DrawTextLayer and DrawTextAtStyle, it does not shift x; colors come from
	/// ApplyGradientColor and the text is drawn through DrawAlignedText.
	/// </summary>
	public void DrawShadowText(UiDrawer drawer, string text, int x, int y, int anchor, sbyte styleOverride){
		sbyte my = StyleId;
		if(styleOverride > 0){
			my = styleOverride;
		}
		x -= 0;
		ApplyGradientColor(my);
		DrawAlignedText(drawer, text, x, y + yOffset, anchor);
	}
	public Color ToColorVariantB(int rgb){
		int b = rgb & 255;
		int c = rgb >> 8 & 255;
		int r = rgb >> 16 & 255;
		float bl = (float)b/256f;
		float gr = (float)c/256f;
		return new Color((float)r/256f, gr, bl);
	}
	/// <summary>
	/// Makes two passes: the first counts non-overlapping matches to size the array at count + 1,
	/// and the second fills it. For example, "a::b::" with "::" counts 2 and returns "a", "b" and
	/// "", because a trailing delimiter leaves an empty last piece.
	/// </summary>
	static public string[] SplitByToken(string source, string delimiter){
		int r = 0;
		int i;
		int lastPos = 0;
		int len = delimiter.Length;
		for(i = source.IndexOf(delimiter, lastPos); i != -1; i = source.IndexOf(delimiter, lastPos)){
			lastPos = i + len;
			r++;		
		}
		string[] rets = new string[r + 1];
		i = source.IndexOf(delimiter);
		int pos = 0;
		int p = 0;
		while (i != -1){
			rets[p] = source.Substring(pos, i - pos);
			pos = i + len;
			i = source.IndexOf(delimiter, pos);
			p++;
		}
		rets[p] = source.Substring(pos, source.Length - pos);
		return rets;
	}
	/// <summary>
	/// Must run before any palette field, alias or static draw helper is used. Each alias is
	/// assigned an existing instance, while PaletteStyle31 is a separate new instance.
	/// </summary>
	static public void InitializeStyles(){
		PaletteStyle0 = new TextStyle(0);
		PaletteStyle1 = new TextStyle(1);
		PaletteStyle2 = new TextStyle(2);
		PaletteStyle3 = new TextStyle(3);
		PaletteStyle4 = new TextStyle(4);
		PaletteStyle5 = new TextStyle(5);
		PaletteStyle6 = new TextStyle(6);
		PaletteStyle7 = new TextStyle(7);
		PaletteStyle8 = new TextStyle(8);
		PaletteStyle9 = new TextStyle(9);
		PaletteStyle10 = new TextStyle(10);
		PaletteStyle11 = new TextStyle(11);
		PaletteStyle12 = new TextStyle(12);
		PaletteStyle13 = new TextStyle(13);
		PaletteStyle14 = new TextStyle(14);
		PaletteStyle15 = new TextStyle(15);
		PaletteStyle16 = new TextStyle(16);
		PaletteStyle17 = new TextStyle(17);
		PaletteStyle18 = new TextStyle(18);
		PaletteStyle19 = new TextStyle(19);
		PaletteStyle20 = new TextStyle(20);
		PaletteStyle21 = new TextStyle(21);
		PaletteStyle22 = new TextStyle(22);
		PaletteStyle23 = new TextStyle(23);
		PaletteStyle24 = new TextStyle(24);
		PaletteStyle25 = new TextStyle(25);
		PaletteStyle26 = new TextStyle(26);
		PaletteStyle27 = new TextStyle(27);
		PaletteStyle28 = new TextStyle(28);
		PaletteStyle29 = new TextStyle(29);
		PaletteStyle30 = new TextStyle(30);
		DefaultStyleAlias = PaletteStyle1;
		MidStyleAlias = PaletteStyle13;
		LowStyleAlias = PaletteStyle17;
		PaletteStyle31 = new TextStyle(31);
		OneStyleAlias = PaletteStyle1;
		TwoStyleAlias = PaletteStyle6;
		ThreeStyleAlias = PaletteStyle2;
		// GetLineHeight also fills PaletteStyle5's cachedHeight, which its later height calls
		// reuse.
		GameScreen2.FrameCount = PaletteStyle5.GetLineHeight() + 6;
		// The scale-3 branch assigns the same -2 as the default, so only scale 1 differs.
		GlobalYOffset = -2;
		if(UiDrawer.ScaleFactor == 1){
			GlobalYOffset = -5;
		}else if(UiDrawer.ScaleFactor == 3){
			GlobalYOffset = -2;
		}
	}
	/// <summary>
	/// Every layer except two goes through DrawShadowLayer, which forces color index 1. The top
	/// PaletteStyle3 pass therefore takes ColorTable[1], with PaletteStyle3's font and yOffset.
	/// </summary>
	static public void DrawOutlineBold(UiDrawer drawer, string text, int x, int y, int anchor){
		TextStyle tais = PaletteStyle5;
		TextStyle ga = PaletteStyle3;
		tais.DrawShadowLayer(drawer, text, x-0, y-0, anchor);
		tais.DrawShadowLayer(drawer, text, x-0, y+1, anchor);
		tais.DrawShadowLayer(drawer, text, x+1, y-1, anchor);
		tais.DrawThickText(drawer, text, x+0, y+0, anchor);
		
		
		tais.DrawShadowLayer(drawer, text, x, y-1, anchor);
		tais.DrawText(drawer, text, x, y+1, anchor);
		
		tais.DrawText(drawer, text, x+0, y, anchor);
		tais.DrawShadowLayer(drawer, text, x-0, y, anchor);
		
		ga.DrawShadowLayer(drawer, text, x, y, anchor);
	}
	public void DrawBorderedStyled(UiDrawer drawer, string text, int x, int y, int anchor, TextStyle otherStyle){
		DrawBorderedText(drawer, text, x, y, anchor, otherStyle);
	}
	public void DrawStyledDirect(UiDrawer drawer, string text, int x, int y, int anchor, TextStyle otherStyle){
		DrawTextWithStyle(drawer, text, x, y, anchor, otherStyle);
	}
	public void OnUpdateTick(){
	}
	/// <summary>
	/// Override 0 keeps the instance's own StyleId color, drawn through the DrawShadowText path
	/// without an x shift.
	/// </summary>
	public void DrawPlainTextDefault(UiDrawer drawer, string text, int x, int y, int anchor){
		DrawShadowText(drawer, text, x, y, anchor, 0);
	}
	/// <summary>
	/// Keeps the first character of each space-separated word followed by '-', and appends the last
	/// word whole. For example, "ab cd ef" gives "a-", then "a-c-", then "a-c-ef".
	/// </summary>
	public string ReplaceSpacesWithDash(string text){
		string ret = string.Empty;
		bool jump = false;
		for(int i = 0; i < text.Length; i++){
			if(!jump){
				string pL = text.Substring(i);
				ret = !ContainsChar(pL, " ") ? ret + pL : string.Concat(ret, text[i],"-");
				jump = true;
			}else if(text[i] == ' '){
				jump = false;
			}
		}
		return ret;
	}
	/// <summary>
	/// Draws PaletteStyle5 at all eight one-pixel neighbours, then PaletteStyle3 at the center on
	/// top, each in its own StyleId color.
	/// </summary>
	static public void DrawCrossText(UiDrawer drawer, string text, int x, int y, int anchor){
		TextStyle tais = PaletteStyle5;
		TextStyle ga = PaletteStyle3;
		tais.DrawText(drawer, text, x-1, y-1, anchor);
		tais.DrawText(drawer, text, x-1, y+1, anchor);
		tais.DrawText(drawer, text, x+1, y-1, anchor);
		tais.DrawText(drawer, text, x+1, y+1, anchor);
		
		tais.DrawText(drawer, text, x, y-1, anchor);
		tais.DrawText(drawer, text, x, y+1, anchor);
		
		tais.DrawText(drawer, text, x+1, y, anchor);
		tais.DrawText(drawer, text, x-1, y, anchor);
		ga.DrawText(drawer, text, x, y, anchor);
	}
	public void OnDisposeEnd(){
	}
	public void OnPauseTick()
	{
	}
	/// <summary>
	/// Produces the same value as GetStyleColor, with the same 0 to 31 index range.
	/// </summary>
	public Color GetStyleColorAlt(sbyte styleId){
		return ToColor(ColorTable[styleId]);
	}
}
