/*
 * Holds seven mutable public integer fields, each defaulting to zero, with no behavior.
 */
using System;

public class EffectPart
{
	public int Slot;

	public int X;

	public int Y;

	public int Weight;

	public int Flags;

	public int Width;

	public int Height;
}
