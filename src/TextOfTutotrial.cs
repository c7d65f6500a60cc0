/// <summary>
/// Name and price of each item a parcel can hold, by its index in Parcels.items. Index 0 is the
/// losing item.
/// </summary>
public static class TextOfTutotrial {

	public class NameAndPrice {
		public string itemName;
		public int itemPrice;

		public NameAndPrice(string itemName, int itemPrice){
			this.itemName = itemName;
			this.itemPrice = itemPrice;
		}
	}

	public static readonly NameAndPrice[] texts = {
		new NameAndPrice ("Bomb", 0),
		new NameAndPrice ("Old boot", 1),
		new NameAndPrice ("Teddy bear", 10),
		new NameAndPrice ("Watch", 50),
		new NameAndPrice ("Gold bar", 100)
	};

	public static NameAndPrice GetText(int index){
		return texts [index];
	}
}
