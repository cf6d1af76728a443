/*
 * Runs the in-game shop: items bought with a coin balance, one item marked active at a time, and
 * the state kept in PlayerPrefs. Buy either opens a confirmation for an affordable unowned item or
 * switches the active mark to an owned one; AcceptBuy then charges through ExecuteBuy and saves.
 * UIUpdate refreshes buttons, labels and the coin counter after each change. loadItems restores
 * coins and ownership at Start, and saveItems writes them back after purchases, activations and on
 * quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour {
	/// <summary>
	/// Static balance shared by every Shop; loadItems replaces this initializer with the saved
	/// Bananas value.
	/// </summary>
	public static int COINS = 600;
	public Text txtBananas;

	public static int MAX_ITEMS = 10;

	public Item[] Items;

	public GameObject goVerify;

	/// <summary>
	/// Item chosen by Buy for the pending confirmation; AcceptBuy charges for this one.
	/// </summary>
	public int CurrentItemIndex;
	public Image CurrentItem;

	public GameObject[] Cars;
	public Material[] Colors;

	// Use this for initialization
	void Start () {

		loadItems ();
		UIUpdate ();
	}

	public void Buy(int index)
	{
		// An unaffordable unowned item gets no confirmation, only the UI refresh below.
		if (!Items [index].owns) {
			//Kaufbar, falls genug Geld
			if (COINS >= Items [index].cost) {
				CurrentItemIndex = index;
				VerifyPurchase ();
			}

		} else {
			//schon gekauft, nur auf activ stellen und deaktivieren die anderen, falls man schon was hatte
			for(int a = 0; a < Items.Length; a++)
			{
				// Clears the active mark on every item before the chosen one is activated.
				Items[a].activ = false;
			}
			Items [index].activate ();
			saveItems ();
		}
		UIUpdate ();
	}

	public void ExecuteBuy(int id)
	{
		// Rechecks ownership and balance, so a repeated confirmation cannot charge twice; example:
		// 600 coins and a cost of 250 leave 350. The item becomes owned but not active.
		if (!Items [id].owns) {
			if (COINS >= Items [id].cost) {
				COINS -= Items [id].cost;
				Items [id].owns = true;
			}
		} 
		UIUpdate ();
	}

	public void VerifyPurchase()
	{
		if (Items [CurrentItemIndex].Type.Equals (Item.ItemType.Car)) {
			CurrentItem.gameObject.SetActive (true);
			// Example path for model 2 and color 1: Sprites/ShopCar2_1. For other item types the
			// preview keeps whatever it showed before.
			CurrentItem.sprite = Resources.Load ("Sprites/ShopCar" + Items [CurrentItemIndex].model + "_" + Items [CurrentItemIndex].color, typeof(Sprite)) as Sprite;
		
		}
		goVerify.SetActive (true);
	}

	public void AcceptBuy(bool yes)
	{
		if (yes) {
			ExecuteBuy (CurrentItemIndex);
		}
		goVerify.SetActive (false);
		// Saves whether or not the purchase was accepted.
		saveItems ();
	}

	public void UIUpdate()
	{
		//schaun ob er aktiv ist (kann man nicht kaufen) oder falls nicht, ob noch genug kohle da ist
		for (int a = 0; a < Items.Length; a++) {
			// Unowned items are buyable only while the balance covers the cost; example: 300 coins
			// and a cost of 300 enable the button. Owned items get a status label instead, and
			// their button state is left unchanged.
			if (!Items [a].owns) {
				Button b = Items [a].GetComponent<Button> ();
					if (COINS < Items [a].cost) {
						b.interactable = false;
					} else {
						b.interactable = true;
					}
			} else {
				if (Items [a].activ) {
					Items [a].txtCosts.text = "Activ";
					Items [a].txtCosts.color = Color.green;
				} else {
					Items [a].txtCosts.text = "Activate";
					Items [a].txtCosts.color = Color.gray;
				}
			}
		}
		// Requires a ScoreCounter on the coin text object.
		ScoreCounter sc = txtBananas.GetComponent<ScoreCounter> ();
		sc.GUIButtonCountTo (COINS);
	}

	public void loadItems()
	{
		// Defaults to 0 when nothing is saved, replacing the initial 600.
		COINS = PlayerPrefs.GetInt ("Bananas", 0);

		//gegen reset schutz
		bool noActiveIsSet = false;

		//den ersten auf deativ
		Items[0].activ = false;

		// Index 0 is never read from PlayerPrefs; it is always owned and becomes active only when
		// no car below matches GameController.ActivItem.
		for (int a = 1; a < Items.Length; a++) {

			// Stored 1 and 2 both restore ownership without the active mark; any other value
			// leaves the item's fields as they were.
			switch (PlayerPrefs.GetInt ("Item" + a, 0)) {
			case 0:
				Items[a].owns = false;
				Items [a].activ = false;
				break;
			case 1:
				Items[a].owns = true;
				Items [a].activ = false;
				break;
			case 2:
				Items[a].owns = true;
				Items [a].activ = false;
				break;
			}
			// The active car comes from GameController.ActivItem, not from a stored 2; example: if
			// Items[3] is a car whose id equals it, Items[3] becomes owned and active and Items[0]
			// stays inactive.
			if (Items [a].Type.Equals (Item.ItemType.Car) && Items [a].id == GameController.ActivItem) {
				Items [a].owns = true;
				Items [a].activ = true;
				noActiveIsSet = true;
			}
		}
		Items [0].owns = true;

		if (!noActiveIsSet) {
			Items [0].activ = true;
		}
	}

	/// <summary>
	/// Saves on quit so the balance and items survive an exit with no purchase.
	/// </summary>
	void OnApplicationQuit()
	{
		saveItems ();
	}

	public void saveItems()
	{
		PlayerPrefs.SetInt ("Bananas", COINS);
	
		// Writes keys Item0 through Item(N-1) as 2 for active, 1 for owned, 0 otherwise; the
		// active check comes first, so an active item is stored as 2 whether or not it is owned.
		for (int a = 0; a < Items.Length; a++) {
			if (Items [a].activ) {
				PlayerPrefs.SetInt ("Item" + a, 2);
			} else if (Items [a].owns) {
				PlayerPrefs.SetInt ("Item" + a, 1);
			} else {
				PlayerPrefs.SetInt ("Item" + a, 0);
			}


		}
	}
}
