using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A shop entry; activating a car stores and applies its model and color.
/// </summary>
public class Item : MonoBehaviour {

	public enum ItemType{Car,Clown};
	public ItemType Type;
	
	public int id; //item id
	public int cost; //item costs
	public bool owns; //is user owning this
	public bool activ; //is item activated
	public int model; //carmodel index
	public int color; //color index
	public Text txtCosts;

	//activates the item aka Car
	public void activate()
	{
		//get GameController
		GameController gc = GameObject.Find ("GameController").GetComponent <GameController>();
		switch(Type)
		{
		case ItemType.Car:

			activ = true;

			// The id, model and color are saved so that GameController.Start restores the same
			// car.
			GameController.ActivItem = id;
			PlayerPrefs.SetInt ("Sprite",GameController.ActivItem);
			PlayerPrefs.SetInt ("CarModel",model);
			PlayerPrefs.SetInt ("CarColor",color);
			GameController.CARCOLOR = color;
			GameController.CARMODEL = model;
			gc.UpdateCar();
			
			break;
		case ItemType.Clown: //obsolete
			
			break;
		}
	}
}
