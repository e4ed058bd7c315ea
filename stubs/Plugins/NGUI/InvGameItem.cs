// Stand-in for NGUI's inventory example: an item made from a template, with its quality and level.
public class InvGameItem {
	public enum Quality { Scrap, Poor, Plain, Fair, Good, Fine, Superior, Rare, Exquisite, Heroic, Epic, Mythic }

	public InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem) {
		this.baseItem = baseItem;
	}

	public string name {
		get { return baseItem.name + " (" + quality + ", level " + itemLevel + ")"; }
	}
}
