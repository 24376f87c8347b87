/*
 * Stores an index, texture and slot, and builds a layout from the texture when constructed.
 */
using System;
using UnityEngine;

public class BoardCell
{
	public int Index;

	public Texture2 Source;

	public int Slot;

	public StridedSegmentEmitter Layout;

	public BoardCell(int index, Texture2 source)
	{
		this.Index = index;
		this.Source = source;
		Layout = new StridedSegmentEmitter(source, 7, 7);
	}
}
