using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A shop item: while the player is in its trigger it is GameManager's current item and its buy
/// button shows with the price.
/// </summary>
public class vHealthItem : MonoBehaviour
{
	public enum ItemType
	{
		Food,
		LockPick,
		MeleeWeapon,
		ThrowWeapon,
		RangedWeapon
	};

	public ItemType		Item_Type;
	public float		value;
	public float		item_cost;
	public int			buyid;
	public int			noOfBought;
	public GameObject	hud;
	public GameObject	buyButton;
	public Text			buyText;
	public CustomEvents	NoOfBought;
	public CustomEvents	ThisBought;

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject == GameManager.GM.player)
		{
			GameManager.GM.currentItem = this;
			ShowBuyButton (true);
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.gameObject == GameManager.GM.player)
		{
			GameManager.GM.currentItem = null;
			ShowBuyButton (false);
		}
	}

	void ShowBuyButton (bool show)
	{
		buyButton.SetActive (show);
		buyText.text = show ? item_cost + "$" : string.Empty;
	}

	/// <summary>
	/// Called 1 s after a purchase: the item can be bought again, at once if the player is still here.
	/// </summary>
	public void ActivateItemUse ()
	{
		GetComponent<Collider> ().enabled = true;
		if (GameManager.GM.currentItem == this)
		{
			ShowBuyButton (true);
		}
	}
}
