/*
 * Sets up a projectile's position, kind, target, size, lifetime and flags, then derives its
 * velocity from speed and lookup values for the angle, and sets its facing for a few angles.
 */
using System;
using UnityEngine;

public partial class HomingProjectile : Sprite2
{
	public void Initialize(sbyte kind, int posX, int posY, int angle, Character target)
	{
		PosX = posX;
		PosY = posY;
		this.kind = kind;
		this.target = target;
		VelocityX = 0;
		VelocityY = 1;
		speed = 1;
		lifetime = 56;
		Flags = 0;
		Width = 6;
		Height = 7;
		if (kind == 0)
		{
			// Speed 0 makes both velocity products below zero, so a kind 0 projectile starts
			// without moving.
			speed = 0;
			Variant = 2;
		}
		VelocityX = (speed * GameHelper.LookupCosineValueC(angle) >> 0);
		// Shifting right by 1 halves the vertical component, while the shift by 0 above leaves the
		// horizontal one unscaled.
		VelocityY = (speed * GameHelper.LookupSineValueC(angle) >> 1);
		switch (angle)
		{
		case 0:
		case -33:
			Facing = 1;
			break;
		case 157:
			Facing = 1;
			break;
		}
		finished = false;
	}
}
