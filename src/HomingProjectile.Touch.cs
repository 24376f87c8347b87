/*
 * When kind is 0, shifts the position away from the origin in proportion to Flags, then queues a
 * command from it five units along the heading.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public partial class HomingProjectile : Sprite2
{
	public void OnTouch(UiDrawer drawer)
	{
		if (this.kind == 0)
		{
			// Integer division truncates: offset 10, Flags 100, ScreenWidth 320 adds 3.
			this.screenX = (this.PosX - HomingProjectile.OriginX) * this.Flags / Sprite2.ScreenWidth + this.PosX;
			this.screenY = (this.PosY - HomingProjectile.OriginY) * this.Flags / Sprite2.ScreenWidth + this.PosY;
			// The right shift by 10 rescales the fixed-point lookup product.
			int endX = this.screenX + (5 * GameHelper.LookupCosineValueC(this.heading) >> 10);
			int endY = this.screenY + (5 * GameHelper.LookupSineValueC(this.heading) >> 10);
			ObjectList list = new ObjectList();
			drawer.QueueRectCommandAlt(this.screenX, this.screenY, endX, endY, 16777215, ref list);
		}
	}
}
