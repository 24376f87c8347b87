/*
 * Pairs a numeric room id with an array of CounterSet tiles.
 */
using UnityEngine;

public class Room
{
	public CounterSet[] Tiles;

	public int RoomId;
}
