/*
 * Loads the game scene, scene 1, and checks the rules for cash, lock picks, shop purchases, the
 * choice of interactable and the camera zoom. Each test calls the game manager and reads the
 * results from the HUD texts, the buttons or the player's components.
 */
using UnityEngine;
using Xunit;
using static Play;

public class RuleTests
{
	[Fact]
	public void CashPassesTheCapByOnePaymentThenIsRefusedAndSpendingStopsBelowZero ()
	{
		Load (1, () => PlayerPrefs.SetFloat ("CashEarned", 990));
		// 990 + 50 = 1040 passes the cap and is kept, and the second 50 is refused, so the text
		// stays 1040$.
		GM.AddCash (50);
		GM.AddCash (50);
		Assert.Equal ("1040$", Text ("Cash"));
		// 1040 − 1100 = −60 is taken, and the next 10 is refused because the balance is already
		// below zero.
		GM.RemoveCash (1100);
		GM.RemoveCash (10);
		Assert.Equal ("-60$", Text ("Cash"));
	}

	[Fact]
	public void LockPicksPassTheCapByOneAdditionThenAreRefusedAndNeverRemovedBelowZero ()
	{
		Load (1);
		GM.lockpickCount = 99;
		// 99 + 5 = 104 is accepted, and the second 5 is refused.
		GM.AddLockPick (5);
		GM.AddLockPick (5);
		Assert.Equal ("104", Text ("LockPicks"));
		GM.lockpickCount = 0;
		GM.RemoveLockPick (1);
		Assert.Equal (0, GM.lockpickCount);
	}

	[Fact]
	public void FoodIsRefusedAtFullHealth ()
	{
		Load (1);
		// With full health the food is refused, so the starting 100$ stays and the buy prompt
		// remains active.
		GM.player.GetComponent<vTopDownController> ().currentHealth = 100;
		Enter ("FoodStall");
		GM.UseItem ();
		Assert.Equal ("100$", Text ("Cash"));
		Assert.True (Active ("FoodStallBuy"));
	}

	[Fact]
	public void ActionButtonOutOfAnObjectsReachBuysLockPicks ()
	{
		Load (1);
		Enter ("LockPickStall");
		// With the stall in reach, the action button buys 5 lock picks for 15, so 100$ becomes
		// 85$.
		GM.DynamicActionButton ();
		Assert.Equal ("5", Text ("LockPicks"));
		Assert.Equal ("85$", Text ("Cash"));
	}

	[Theory]
	[InlineData ("throwable_Grenade", 40)]
	[InlineData ("ranged_Pistol", 100)]
	public void WeaponIsUnlockedAtFullPriceThenRefilledAtHalf (string item, float cost)
	{
		Load (1, () => PlayerPrefs.SetFloat ("CashEarned", 500));
		var weapons = GM.player.GetComponent<PlayerScript> ();
		var weapon = item.StartsWith ("ranged") ? weapons.RangedWeaponMeshes [0] : weapons.ThrowWeaponPrefabs [0];
		Enter (item);
		GM.UseItem ();
		Assert.True (weapon.isAvailable);
		Assert.Equal (weapon.maxRounds, weapon.roundLeft);
		Assert.Equal (500 - cost + "$", Text ("Cash"));
		weapon.roundLeft = 0;
		Engine.Run (1.1f);
		GM.UseItem ();
		Assert.Equal (weapon.maxRounds, weapon.roundLeft);
		// A refill costs half of the price, so the grenade costs 40 + 20, which leaves 440$, and
		// the pistol costs 100 + 50, which leaves 350$.
		Assert.Equal (500 - cost * 1.5f + "$", Text ("Cash"));
	}

	[Fact]
	public void WeaponIsSoldOnlyWhenItsNameTellsItsKind ()
	{
		Load (1);
		Enter ("melee_Bat");
		GM.UseItem ();
		Assert.True (GM.player.GetComponent<PlayerScript> ().MeleeWeaponMeshes [0].isAvailable);
		Assert.Equal ("50$", Text ("Cash"));
		Leave ("melee_Bat");
		// Without its kind prefix the pistol is not sold, so the 50$ left after the bat stays
		// unchanged.
		Find ("ranged_Pistol").name = "Pistol";
		Enter ("Pistol");
		GM.UseItem ();
		Assert.False (GM.player.GetComponent<PlayerScript> ().RangedWeaponMeshes [0].isAvailable);
		Assert.Equal ("50$", Text ("Cash"));
	}

	[Fact]
	public void NearestInteractableIsChosenAndFacedAndTheEmptyListClearsIt ()
	{
		Load (1);
		Enter ("Guitar");
		Enter ("Piano");
		// The nearest of the objects in reach is chosen, and the player turns to face it along +x.
		Assert.Equal ("Piano", GM.CurrentInteractableObject.name);
		Assert.Equal (1f, GM.player.transform.forward.x);
		Leave ("Piano");
		Assert.Equal ("Guitar", GM.CurrentInteractableObject.name);
		Leave ("Guitar");
		Assert.Null (GM.CurrentInteractableObject);
	}

	[Fact]
	public void ZoomOutStopsWhenReleasedAndAtTheFarthestDistance ()
	{
		Load (1);
		var camera = Find ("PlayerCamera").GetComponent<Invector.CharacterController.v3rdPersonCamera> ().lerpState;
		// Holding for 0.6 seconds and then releasing stops the zoom at distance 5, with zoom-out
		// still enabled.
		GM.zoomOut_btn (true);
		Engine.Run (0.6f);
		GM.zoomOut_btn (false);
		Engine.Run (1);
		Assert.Equal (5f, camera.defaultDistance);
		Assert.True (On ("ZoomOut"));
		GM.zoomOut_btn (true);
		// Holding for 2 seconds reaches the farthest distance, 6, which disables zoom-out and
		// enables zoom-in.
		Engine.Run (2);
		Assert.Equal (6f, camera.defaultDistance);
		Assert.False (On ("ZoomOut"));
		Assert.True (On ("ZoomIn"));
	}
}
