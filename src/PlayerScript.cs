using UnityEngine;

/// <summary>
/// The player's weapons and the action button.
/// </summary>
public class PlayerScript : MonoBehaviour
{
	[System.Serializable]
	public class Weapon
	{
		public bool	isAvailable;
		public int	roundLeft;
		public int	maxRounds;
	}

	public Weapon[]	MeleeWeaponMeshes;
	public Weapon[]	ThrowWeaponPrefabs;
	public Weapon[]	RangedWeaponMeshes;

	/// <summary>
	/// Does the action in reach: the current interactable object's, else buying the current item.
	/// </summary>
	public void DynamicActionButton ()
	{
		if (GameManager.GM.CurrentInteractableObject)
		{
			GameManager.GM.InteractWithObject ();
		}
		else
		{
			GameManager.GM.UseItem ();
		}
	}
}
