public partial class HomingProjectile : Sprite2 {

/// <summary>
/// Each call advances one frame; once lifetime reaches zero, the projectile is marked finished on
/// the next call.
/// </summary>
public void AdvanceFollowing () {
if (lifetime <= 0) {
finished = true;
return;
}
if (kind == 0 && target != null) {
int dx = target.PosX + (target.ChatSpacing >> 1)
 - PosX;
int dy = target.PosY - 17 + (target.ChatMaxWidth >> 1)
 - PosY;
int desired = GameHelper.ComputeAngleDegrees (dx, dy);
// Steer only when the target lies within 90 degrees of the heading or more than 64 units away (64
// squared is 4096).
if (GameHelper.AbsoluteValueB (desired - heading) < 90 || dx * dx + dy * dy > 4096)
 {
if (GameHelper.AbsoluteValueB (desired - heading) < 15) {
heading = desired;
}
else if (desired - heading >= 0 && desired - heading < 180 || desired - heading <
 -180) {
// A difference in 0..179, or one below -180 after wrapping, means turning up by 15 degrees is the
// shorter way.
heading = GameHelper.WrapDegrees360 (heading + 15);
}
else {
heading = GameHelper.WrapDegrees360 (heading - 15);
}
}
// Speed grows by 1024 per frame while below 8192.
if (speed < 8192) {
speed += 1024;
}
VelocityX = speed * GameHelper.LookupCosineValueC (heading) >> 10;
VelocityY = speed * GameHelper.LookupSineValueC (heading) >> 10;
// Flags moves one step per frame toward the target's value, and a hit is tried only once they
// match.
if (Flags < target.Flags) {
Flags ++;
}
if (Flags > target.Flags) {
Flags --;
}
screenX = (PosX - OriginX) * Flags / Sprite2.
ScreenWidth + PosX;
screenY = (PosY - OriginY) * Flags / Sprite2.
ScreenWidth + PosY;
if (GameMain.FrameCounter % 3 == 0) {
GameplayScreen.SceneTimer.SpawnTileFloatsB (screenX, screenY, 1);
}
if (Flags == target.Flags && target.TryHitTarget (this))
 {
finished = true;
}
}
Step ();
if (lifetime > 0) {
lifetime --;
}
}

}
