public partial class HomingProjectile : Sprite2
{
	public const sbyte NoneKind = 0;

	private Character target;

	public static int OriginX;

	public static int OriginY;

	private int heading;

	private int Tag;

	private int speed;

	private int screenX;

	private int screenY;

	private int kind;

	private bool finished;

	private int Facing;

	private int lifetime;

	public int Variant;

	public void InitStatic(sbyte kind, int posX, int posY, int heading, Character target)
	{
		this.PosX = posX;
		this.PosY = posY;
		this.kind = kind;
		this.target = target;
		this.heading = heading;
		VelocityX = 0;
		VelocityY = 0;
		speed = 0;
		lifetime = 100;
		Flags = 0;
		Width = 5;
		Height = 5;
		if (kind == 0)
		{
			speed = 0;
			Variant = 3;
		}
		// Each velocity component is speed times the looked-up cosine or sine, shifted right by 10
		// to divide by 1024, so a speed of 0 gives zero velocity at any heading.
		VelocityX = speed * GameHelper.LookupCosineValueC(heading) >> 10;
		VelocityY = speed * GameHelper.LookupSineValueC(heading) >> 10;
		// Only the exact headings 0, 90, 180 and 270 set Facing; any other heading leaves the
		// earlier Facing value unchanged.
		switch (heading)
		{
		case 0:
			Facing = 3;
			break;
		case 90:
			Facing = 1;
			break;
		case 180:
			Facing = 2;
			break;
		case 270:
			Facing = 0;
			break;
		}
		finished = false;
	}
}
