// Stand-in for NGUI's inventory example: an item template of a database.
using UnityEngine;

public class InvBaseItem {
	public enum Slot { None, Head, Body, Hands, Legs, Feet, Weapon, Shield }

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 10;
	public GameObject attachment;
}
