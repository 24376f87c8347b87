/// <summary>
/// Loads a fixed 50 by 20 grid of tile ids from a resource, derives a flag per cell, and uses both
/// arrays to draw the map and answer collision queries. Both arrays are indexed as
/// row*MapWidth+column. The grid size, visible bounds and sprites are static, so every instance
/// shares them. Sprites come from EnsureSetMapTileSprites, and ClearMapBuffers drops them along
/// with the arrays.
/// </summary>
public class TileMap {
    public const int TileSize=24;
	private sbyte[] tileIds;
	public int[] TileFlags;
	public static int StartColumn;
	public static int StartRow;
	public static int EndColumn;
	public static int EndRow;
	public static int MapWidth;
	public static int MapHeight;
	public static int PixelWidth;
	public static int PixelHeight;
        public static Texture2 MapSprite;
        public static Texture2[] TileSprites;
        public const int TileKindEmpty=0;
	public const int TileKindFloor=1;
	public const int TileKindSolid=2;
	public const int TileKindWater=3;
	public const int TileKindDoor=4;
	public const int TileKindStairs=5;
	
	public bool IsCellBlockedAtPixel(int pixelX,int pixelY){
		// Pixel (50, 30) falls in cell (2, 1), which is index 1*50+2=52.
		int x=pixelX/TileSize,y=pixelY/TileSize;
		if(x>MapWidth-1||y>MapHeight-1){
			return true;
		}
		int flag=TileFlags[y*MapWidth+x];
		if(flag==TileKindDoor||flag==TileKindSolid||flag==TileKindWater){
			return true;
		}
		return false;
	}
	
	public void LoadGridFromRpgImage(string mapName){
		
		StartColumn=0;
		StartRow=0;
		MapWidth=50;
		MapHeight=20;
		EndColumn=MapWidth;
		EndRow=MapHeight;
		PixelWidth=MapWidth*TileSize;
		PixelHeight=MapHeight*TileSize;
		ResourceReader reader=null;
		try {
			reader=ResourceLoader.TryLoadResource16("/rpg/"+mapName);
			tileIds=new sbyte[MapWidth*MapHeight];
			TileFlags=new int[MapWidth*MapHeight];
			for(int i=0;i<MapWidth*MapHeight;i++){
				tileIds[i]=(sbyte)reader.ReadBufferSize();
                // Ids 1 to 3 become doors and id 9 becomes stairs. Every other id keeps the
                // default 0, TileKindEmpty.
                if (tileIds[i] > 0 && tileIds[i] < 4) {
                    TileFlags[i] = TileKindDoor;
                } else if (tileIds[i] == 9) {
                    TileFlags[i] = TileKindStairs;
                }
			}
		} catch(System.Exception ex){
			
                ex.StackTrace.ToString();
		}
	}
	
	public void DrawBaseSpritesScaled(UiDrawer graphics){
		// Stays null until a load allocates it, and ClearMapBuffers sets it back to null.
		if(tileIds==null){
			return;
		}
		try {
			for(int i=StartColumn;i<EndColumn;i++){
				for(int j=StartRow;j<EndRow;j++){
					// Id 0 means no tile. Id n draws the 24-pixel strip starting at y=(n-1)*24 in
					// MapSprite, so id 3 starts at y=48.
					int t0=tileIds[j*MapWidth+i]-1;
					if(t0!=-1){
						graphics.DrawSpriteScaledRotated(MapSprite,0,t0*TileSize,TileSize,TileSize,0,i*TileSize,j*TileSize,0,false);
					}
				}
			}
		} catch(System.Exception){
		}
	}
	
	public void DrawCellLabels(UiDrawer graphics){
		int t0,t1;
		for(int i=StartColumn;i<EndColumn;i++){
			for(int j=StartRow;j<EndRow;j++){
				t0=tileIds[j*MapWidth+i]-1;
				// Only ids 2 and up get a label. Ids 10 to 13 map to other sprite numbers, so id
				// 12 draws TileSprites[6]. Each label is drawn at the bottom edge of its cell.
				if(t0!=-1&&t0-1>=0){
					t1=t0+1;
					switch(t1){
						case 10:
							t1=27;
							break;
						case 11:
							t1=9;
							break;
						case 12:
							t1=7;
							break;
						case 13:
							t1=10;
							break;
					}
					graphics.DrawSpriteWithFlags(TileSprites[t1-1],i*TileSize,j*TileSize+TileSize,UiDrawer.FlagFullHeight|UiDrawer.FlagDocked,false);
				}
			}
		}
	}
	
	public int ReadFlagForPixel(int x,int y){
		try {
			// An index outside the array returns 1000, which matches none of the kind constants.
			return TileFlags[y/TileSize*MapWidth+x/TileSize];
		} catch(System.Exception){
			return 1000;
		}
	}
	
	public void ClearMapBuffers(){
		MapSprite=null;
		if(TileSprites!=null){
			for(int i=0;i<TileSprites.Length;i++){
				TileSprites[i]=null;
			}
		}
		TileSprites=null;
		tileIds=null;
		TileFlags=null;
	}
	
	public bool IsPixelBlocked(int pixelX,int pixelY){
		// Checks the row above the pixel, clamped to row 0. Unlike IsCellBlockedAtPixel, stairs
		// block here and doors do not.
		int x=pixelX/TileSize,y=pixelY/TileSize-1;
		if(x>MapWidth-1||y>MapHeight-1){
			return true;
		}
		if(y<0){
			y=0;
		}
		int flag=TileFlags[y*MapWidth+x];
		return flag==TileKindSolid||flag==TileKindWater||flag==TileKindStairs;
	}
	
	public static void EnsureSetMapTileSprites(){
        if (MapSprite == null) {
            MapSprite = GameMain.LoadImageAsset("/map/t0.png");
        }
        // Loads images 1 to 27, but not while paused, so TileSprites can stay null.
        if (!BackgroundScene.IsPaused && TileSprites == null) {
            TileSprites = new Texture2[27];
            for (int i = 0; i < TileSprites.Length; i++) {
                TileSprites[i] = GameMain.LoadImageAsset("/itemrpg/" + (i + 1) + ".png");
            }
		}
	}
	
}
