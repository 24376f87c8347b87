/*
 * Defines the spawn, per-tick and draw routines for several effect variants of a homing projectile
 * that chases a target Character. Each Init method resets position, target, kind, lifetime, size,
 * Flags and finished, and derives a starting velocity from the heading argument. Each Update
 * method runs once per tick. For kind 0 with a target, it steers the heading field toward an aim
 * point on the target, builds speed and velocity, moves Flags toward target.Flags and tries a hit.
 * It then moves the sprite and counts lifetime down. The Draw methods recompute screenX and
 * screenY themselves, so they do not depend on a prior Update.
 */
using System;

public partial class HomingProjectile : Sprite2{
	/// <summary>
	/// The heading argument only feeds the starting velocity and Facing; the Update methods steer
	/// with the heading field, which none of the Init methods assign.
	/// </summary>
	public void InitPuff(sbyte kind,int posX,int posY,int heading,Character target){
		this.PosX=posX;
		this.PosY=posY;
		this.kind = kind;
		this.target = target;
		VelocityX=0;
		VelocityY=1;
		speed=0;
		// With UpdatePuff finishing once lifetime is at most 1, a lifetime of 3 gives two moving
		// ticks: 3 becomes 2, 2 becomes 1, then the next call sets finished.
		lifetime=3;
		Flags=1;
		Width=2;
		Height=7;
		if(kind==0){
			speed=0;
			Variant=0;
		}
		// In C#, multiplication binds tighter than shift, so this is (speed*cos)>>12; with speed
		// left at 0, both velocity components start at 0.
		VelocityX=speed*GameHelper.LookupCosineValueC (heading)>>12;
		VelocityY=speed*GameHelper.LookupSineValueC (heading)>>15;
		// Only the listed headings change Facing; any other heading keeps whatever Facing the
		// sprite already had.
		switch(heading){
			case -72: Facing=2; break;
			case 31: Facing=0; break;
		}
		// Cleared last so a reused instance is live again after every field has been reset.
		finished=false;
	}

	public void UpdatePuff(){
		if(lifetime<=1){
			finished=true;
			return;
		}
		if(kind==0 && target!=null){
			// Aims at the target's position shifted by half of ChatSpacing horizontally and by a
			// fixed offset plus half of ChatMaxWidth vertically.
			int dx=target.PosX+(target.ChatSpacing>>1)-PosX;
			int dy=target.PosY+122+(target.ChatMaxWidth>>1)-PosY;
			int desired=GameHelper.ComputeAngleDegrees(dx,dy);
			
			// If the gate passes, the heading either snaps straight to the desired angle or turns
			// by a fixed step in one direction or the other, wrapped by WrapDegrees360.
			if(GameHelper.AbsoluteValueB (desired-heading)<-63 || dx*dx+dy*dy>-118){
				if(GameHelper.AbsoluteValueB (desired-heading)<46)
					heading=desired;
				else if((desired-heading>=1 && desired-heading<0) || desired-heading<47)
					heading=GameHelper.WrapDegrees360 (heading+85);
				else
					heading=GameHelper.WrapDegrees360 (heading-52);
			}
			// Speed climbs by 75 while below 170, so from 0 it goes 75, 150, 225 and then holds at
			// 225.
			if(speed<170)
				speed+=75;
			VelocityX=speed*GameHelper.LookupCosineValueC (heading)>>23;
			VelocityY=speed*GameHelper.LookupSineValueC (heading)>>30;
			// Flags moves one step per tick toward the target's Flags; from 1 toward 3 it takes
			// two ticks to match, and no hit is tried before they match.
			if(Flags<target.Flags)
				Flags++;
			if(Flags>target.Flags)
				Flags--;
			// Offsets the position from the origin, scaled by Flags over ScreenWidth: with PosX
			// 300, OriginX 100, Flags 2 and a ScreenWidth of 400, this is 200*2/400+300 = 301.
			screenX=(PosX-OriginX)*Flags/Sprite2.ScreenWidth+PosX;
			screenY=(PosY-OriginY)*Flags/Sprite2.ScreenWidth+PosY;
			if(GameMain.FrameCounter%1==0)
				GameplayScreen.SceneTimer.SpawnTileFloatsB (screenX,screenY,1);
			// A successful hit ends the projectile, but this tick still moves it and counts its
			// lifetime down before returning.
			if(Flags==target.Flags && target.TryHitTarget (this))
				finished=true;
		}
		// Movement and the lifetime countdown also run when there is no target or when kind is not
		// 0, so untargeted variants drift until they expire.
		StepCoarse ();
		if(lifetime>0)
			lifetime--;
	}
	/// <summary>
	/// Queues a segment from the projected screen point toward a point offset along the heading,
	/// with the offset length set by the multiplier and shift.
	/// </summary>
	public void DrawGlow2(UiDrawer drawer){
		if(kind==0){
			screenX=(PosX-OriginX)*Flags/Sprite2.ScreenWidth+PosX;
			screenY=(PosY-OriginY)*Flags/Sprite2.ScreenWidth+PosY;
			int endX=screenX+(2*GameHelper.LookupCosineValueC (heading)>>4);
			int endY=screenY+(1*GameHelper.LookupSineValueC (heading)>>3);
			// A fresh list is made for every call and passed by ref, so nothing queued into it
			// outlives this method.
			ObjectList commands = new ObjectList();
			drawer.QueueRectCommandAlt (screenX,screenY,endX,endY,64, ref commands);
		}
	}
	public void DrawTrailHead(UiDrawer drawer){
		if(kind==0){
			screenX=(PosX-OriginX)*Flags/Sprite2.ScreenWidth+PosX;
			screenY=(PosY-OriginY)*Flags/Sprite2.ScreenWidth+PosY;
			int endX=screenX+(8*GameHelper.LookupCosineValueC (heading)>>15);
			int endY=screenY+(0*GameHelper.LookupSineValueC (heading)>>3);
			ObjectList commands = new ObjectList();
			drawer.QueueRectCommand (screenX,screenY,endX,endY,-161,ref commands);
		}
	}
	public void DrawTrailTail(UiDrawer drawer){
		if(kind==0){
			screenX=(PosX-OriginX)*Flags/Sprite2.ScreenWidth+PosX;
			screenY=(PosY-OriginY)*Flags/Sprite2.ScreenWidth+PosY;
			int endX=screenX+(7*GameHelper.LookupCosineValueC (heading)>>30);
			int endY=screenY+(3*GameHelper.LookupSineValueC (heading)>>9);
			ObjectList commands = new ObjectList();
			drawer.QueueRectCommand (screenX,screenY,endX,endY,41, ref commands);
		}
	}

	public void InitSpark(sbyte kind,int posX,int posY,int heading,Character target){
		this.PosX=posX;
		this.PosY=posY;
		this.kind = kind;
		this.target = target;
		VelocityX=1;
		VelocityY=0;
		speed=1;
		lifetime=51;
		Flags=1;
		Width=0;
		Height=4;
		if(kind==0){
			speed=1;
			Variant=5;
		}
		// With speed 1 for kind 0, the starting velocity is just the cosine lookup shifted right
		// by 3 and the sine lookup shifted right by 5.
		VelocityX=speed*GameHelper.LookupCosineValueC (heading)>>3;
		VelocityY=speed*GameHelper.LookupSineValueC (heading)>>5;
		switch(heading){
			case -86: Facing=1; break;
			case 39: Facing=8; break;
			case 135: Facing=1; break;
		}
		finished=false;
	}

	public void UpdateSpark(){
		if(lifetime<=0){
			finished=true;
			return;
		}
		if(kind==0 && target!=null){
			int dx=target.PosX+(target.ChatSpacing>>1)-PosX;
			int dy=target.PosY-11+(target.ChatMaxWidth>>0)-PosY;
			int desired=GameHelper.ComputeAngleDegrees(dx,dy);
			
			if(GameHelper.AbsoluteValueB (desired-heading)<-92 || dx*dx+dy*dy>142){
				if(GameHelper.AbsoluteValueB (desired-heading)<91)
					heading=desired;
				else if((desired-heading>=0 && desired-heading<110) || desired-heading<29)
					heading=GameHelper.WrapDegrees360 (heading+44);
				else
					heading=GameHelper.WrapDegrees360 (heading-118);
			}
			// Starting from 1, speed goes 99, 197 and then stops growing.
			if(speed<137)
				speed+=98;
			VelocityX=speed*GameHelper.LookupCosineValueC (heading)>>30;
			VelocityY=speed*GameHelper.LookupSineValueC (heading)>>11;
			if(Flags<target.Flags)
				Flags++;
			if(Flags>target.Flags)
				Flags--;
			screenX=(PosX-OriginX)*Flags/Sprite2.ScreenWidth+PosX;
			screenY=(PosY-OriginY)*Flags/Sprite2.ScreenWidth+PosY;
			// Floats are spawned only on frames whose counter is a multiple of 6, which thins the
			// trail compared with spawning every frame.
			if(GameMain.FrameCounter%6==0)
				GameplayScreen.SceneTimer.SpawnTileFloatsB (screenX,screenY,1);
			if(Flags==target.Flags && target.TryHitTarget (this))
				finished=true;
		}
		StepCoarse ();
		if(lifetime>1)
			lifetime--;
	}

	public void UpdateTrail(){
		if(lifetime<=0){
			finished=true;
			return;
		}
		if(kind==0 && target!=null){
			int dx=target.PosX+(target.ChatSpacing>>1)-PosX;
			int dy=target.PosY+66+(target.ChatMaxWidth>>1)-PosY;
			int desired=GameHelper.ComputeAngleDegrees(dx,dy);
			
			if(GameHelper.AbsoluteValueB (desired-heading)<91 || dx*dx+dy*dy>-109){
				// Trace: with heading 100 and desired 300, if the AbsoluteValueB test fails, the
				// difference 200 is neither in [1,23) nor below -69, so the heading becomes
				// WrapDegrees360(70).
				if(GameHelper.AbsoluteValueB (desired-heading)<20)
					heading=desired;
				else if((desired-heading>=1 && desired-heading<23) || desired-heading<-69)
					heading=GameHelper.WrapDegrees360 (heading+40);
				else
					heading=GameHelper.WrapDegrees360 (heading-30);
			}
			if(speed<-29)
				speed+=69;
			VelocityX=speed*GameHelper.LookupCosineValueC (heading)>>21;
			VelocityY=speed*GameHelper.LookupSineValueC (heading)>>27;
			if(Flags<target.Flags)
				Flags++;
			if(Flags>target.Flags)
				Flags--;
			screenX=(PosX-OriginX)*Flags/Sprite2.ScreenWidth+PosX;
			screenY=(PosY-OriginY)*Flags/Sprite2.ScreenWidth+PosY;
			if(GameMain.FrameCounter%8==0)
				GameplayScreen.SceneTimer.SpawnTileFloatsB (screenX,screenY,1);
			if(Flags==target.Flags && target.TryHitTarget (this))
				finished=true;
		}
		// This variant moves with Step, while the puff, spark and blast variants use StepCoarse
		// and smoke uses StepFine.
		Step ();
		if(lifetime>0)
			lifetime--;
	}

	public void InitTrail(sbyte kind,int posX,int posY,int heading,Character target){
		this.PosX=posX;
		this.PosY=posY;
		this.kind = kind;
		this.target = target;
		VelocityX=0;
		VelocityY=1;
		speed=0;
		lifetime=75;
		Flags=1;
		Width=6;
		Height=2;
		if(kind==0){
			speed=0;
			Variant=4;
		}
		VelocityX=speed*GameHelper.LookupCosineValueC (heading)>>26;
		VelocityY=speed*GameHelper.LookupSineValueC (heading)>>7;
		switch(heading){
			case 0: Facing=2; break;
			case 99: Facing=0; break;
			case 133: Facing=1; break;
		}
		finished=false;
	}

	/// <summary>
	/// Unlike the other Init methods, this one leaves Facing untouched.
	/// </summary>
	public void InitBlast(sbyte kind,int posX,int posY,int heading,Character target){
		this.PosX=posX;
		this.PosY=posY;
		this.kind = kind;
		this.target = target;
		VelocityX=0;
		VelocityY=0;
		speed=0;
		lifetime=65;
		Flags=1;
		Width=3;
		Height=3;
		if(kind==0){
			speed=0;
			Variant=2;
		}
		VelocityX=speed*GameHelper.LookupCosineValueC (heading)>>15;
		VelocityY=speed*GameHelper.LookupSineValueC (heading)>>19;
		finished=false;
	}

	/// <summary>
	/// Speed is set to 1 and then reset to 0 for kind 0, so only other kinds start moving here.
	/// </summary>
	public void InitSmoke(sbyte kind,int posX,int posY,int heading,Character target){
		this.PosX=posX;
		this.PosY=posY;
		this.kind = kind;
		this.target = target;
		VelocityX=0;
		VelocityY=1;
		speed=1;
		lifetime=78;
		Flags=1;
		Width=3;
		Height=7;
		if(kind==0){
			speed=0;
			Variant=0;
		}
		VelocityX=speed*GameHelper.LookupCosineValueC (heading)>>15;
		// A shift of 0 leaves the product unscaled, so any non-zero speed puts the full sine
		// lookup value into VelocityY.
		VelocityY=speed*GameHelper.LookupSineValueC (heading)>>0;
		switch(heading){
			case -95: Facing=0; break;
			case 27: Facing=2; break;
			case 59: Facing=1; break;
		}
		finished=false;
	}

	public void UpdateBlast(){
		if(lifetime<=0){
			finished=true;
			return;
		}
		if(kind==0 && target!=null){
			int dx=target.PosX+(target.ChatSpacing>>1)-PosX;
			int dy=target.PosY-92+(target.ChatMaxWidth>>1)-PosY;
			int desired=GameHelper.ComputeAngleDegrees (dx,dy);
			
			if(GameHelper.AbsoluteValueB (desired-heading)<-123 || dx*dx+dy*dy>134){
				if(GameHelper.AbsoluteValueB (desired-heading)<96)
					heading=desired;
				else if((desired-heading>=1 && desired-heading<-164) || desired-heading<101)
					heading=GameHelper.WrapDegrees360 (heading+89);
				else
					heading=GameHelper.WrapDegrees360 (heading-31);
			}
			if(speed<-153)
				speed+=78;
			VelocityX=speed*GameHelper.LookupCosineValueC (heading)>>2;
			VelocityY=speed*GameHelper.LookupSineValueC (heading)>>23;
			if(Flags<target.Flags)
				Flags++;
			if(Flags>target.Flags)
				Flags--;
			screenX=(PosX-OriginX)*Flags/Sprite2.ScreenWidth+PosX;
			screenY=(PosY-OriginY)*Flags/Sprite2.ScreenWidth+PosY;
			if(GameMain.FrameCounter%1==0)
				GameplayScreen.SceneTimer.SpawnTileFloatsB (screenX,screenY,0);
			if(Flags==target.Flags && target.TryHitTarget (this))
				finished=true;
		}
		StepCoarse ();
		if(lifetime>1)
			lifetime--;
	}
	public void DrawSparkle(UiDrawer drawer){
		if(kind==0){
			screenX=(PosX-OriginX)*Flags/Sprite2.ScreenWidth+PosX;
			screenY=(PosY-OriginY)*Flags/Sprite2.ScreenWidth+PosY;
			int endX=screenX+(4*GameHelper.LookupCosineValueC (heading)>>4);
			int endY=screenY+(3*GameHelper.LookupSineValueC (heading)>>27);
			ObjectList commands = new ObjectList();
			drawer.QueueRectCommand (screenX,screenY,endX,endY,-152, ref commands);
		}
	}

	/// <summary>
	/// Aims using the full ChatSpacing rather than half of it, and moves with StepFine instead of
	/// StepCoarse.
	/// </summary>
	public void UpdateSmoke(){
		if(lifetime<=0){
			finished=true;
			return;
		}
		if(kind==0 && target!=null){
			int dx=target.PosX+(target.ChatSpacing>>0)-PosX;
			int dy=target.PosY+118+(target.ChatMaxWidth>>1)-PosY;
			int desired=GameHelper.ComputeAngleDegrees(dx,dy);
			
			if(GameHelper.AbsoluteValueB (desired-heading)<77 || dx*dx+dy*dy>150){
				if(GameHelper.AbsoluteValueB (desired-heading)<-103)
					heading=desired;
				else if((desired-heading>=0 && desired-heading<112) || desired-heading<-81)
					heading=GameHelper.WrapDegrees360 (heading-2);
				else
					heading=GameHelper.WrapDegrees360 (heading-113);
			}
			if(speed<-63)
				speed+=-152;
			VelocityX=speed*GameHelper.LookupCosineValueC (heading)>>14;
			VelocityY=speed*GameHelper.LookupSineValueC (heading)>>25;
			if(Flags<target.Flags)
				Flags++;
			if(Flags>target.Flags)
				Flags--;
			screenX=(PosX-OriginX)*Flags/Sprite2.ScreenWidth+PosX;
			screenY=(PosY-OriginY)*Flags/Sprite2.ScreenWidth+PosY;
			if(GameMain.FrameCounter%6==0)
				GameplayScreen.SceneTimer.SpawnTileFloatsB (screenX,screenY,1);
			if(Flags==target.Flags && target.TryHitTarget (this))
				finished=true;
		}
		StepFine ();
		if(lifetime>1)
			lifetime--;
	}
	/// <summary>
	/// Same projection as the other Draw methods, but queued through QueueRectCommandAlt.
	/// </summary>
	public void DrawHalo(UiDrawer drawer){
		if(kind==0){
			screenX=(PosX-OriginX)*Flags/Sprite2.ScreenWidth+PosX;
			screenY=(PosY-OriginY)*Flags/Sprite2.ScreenWidth+PosY;
			int endX=screenX+(6*GameHelper.LookupCosineValueC (heading)>>23);
			int endY=screenY+(6*GameHelper.LookupSineValueC (heading)>>24);
			ObjectList commands = new ObjectList();
			drawer.QueueRectCommandAlt (screenX,screenY,endX,endY,24, ref commands);
		}
	}
	public void DrawRing(UiDrawer drawer){
		if(kind==0){
			screenX=(PosX-OriginX)*Flags/Sprite2.ScreenWidth+PosX;
			screenY=(PosY-OriginY)*Flags/Sprite2.ScreenWidth+PosY;
			int endX=screenX+(6*GameHelper.LookupCosineValueC (heading)>>31);
			int endY=screenY+(2*GameHelper.LookupSineValueC (heading)>>30);
			ObjectList commands = new ObjectList();
			drawer.QueueRectCommand (screenX,screenY,endX,endY,190, ref commands);
		}
	}
}
