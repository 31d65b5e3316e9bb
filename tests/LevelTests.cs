/*
 * Loads level 1 in each xUnit test, steps frames with Engine.Run, and checks texts, panels and
 * fields against the values wired in Scenes.Level. Each Engine.Run second is 50 frames of 0.02 s,
 * so waits such as 1.1 s give a delay of 1 s a few spare frames. The helpers come from Play.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LevelTests
{
	[Fact]
	public void LevelStartsWithTheSavedCashTheTimerAndTheCamera ()
	{
		// Saves 700 cash before the level starts, and the level is expected to show it instead of
		// the usual 100$.
		Load (1, () => PlayerPrefs.SetFloat ("CashEarned", 700));
		Assert.Equal ("700$", Text ("Cash"));
		Assert.True (Active ("Timer"));
		Assert.Equal (4f, Find ("PlayerCamera").GetComponent<v3rdPersonCamera> ().lerpState.defaultDistance);
		// 1.5 s is 75 frames; 120 - 1.5 leaves 118.5 s, which shows as 01:58, so part seconds are
		// dropped.
		Engine.Run (1.5f);
		Assert.Equal ("01:58", Text ("Timer"));
	}

	[Fact]
	public void TimerCountsDownHoldsAndFailsTheLevelOnce ()
	{
		Load (1);
		Engine.Run (1.5f);
		GM.StopTimer ();
		// With the timer stopped, two more seconds leave the text at 01:58.
		Engine.Run (2);
		Assert.Equal ("01:58", Text ("Timer"));
		int completed = 0;
		GM.timerCompleteEvent.AddListener (() => completed++);
		GM.Level_clockTime = 1.5f;
		GM.StartTimer ();
		// The complete event must fire within this second, but the failed panel only in the next
		// two, and the event fires no second time.
		Engine.Run (1);
		Assert.Equal (1, completed);
		Assert.False (Active ("LevelFailedPanel"));
		Engine.Run (2);
		Assert.True (Active ("LevelFailedPanel"));
		Assert.Equal (1, completed);
	}

	[Fact]
	public void ThunderFlashesEveryFiveRealSeconds ()
	{
		Load (1);
		RenderSettings.ambientLight = default;
		// Game time is paused, yet the flash still comes after about 5 s of real time. 4.9 s gives
		// no flash, 5.06 s gives white, and grey follows within 0.4 s.
		GM.PauseGame (0);
		Engine.Run (4.9f);
		Assert.Equal (default, RenderSettings.ambientLight);
		Engine.Run (0.16f);
		Assert.Equal (Color.white, RenderSettings.ambientLight);
		Engine.Run (0.4f);
		Assert.Equal (Color.grey, RenderSettings.ambientLight);
	}

	[Fact]
	public void CashIsAddedWithASoundSavedAndRemoved ()
	{
		Load (1);
		// Starting cash is 100: plus 50 gives 150 with one cash sound, minus 30 gives 120, and 120
		// is saved.
		GM.AddCash (50);
		Assert.Equal ("150$", Text ("Cash"));
		Assert.Equal (1, Count ("Sound: CashSound"));
		GM.RemoveCash (30);
		Assert.Equal ("120$", Text ("Cash"));
		Assert.Equal (120, PlayerPrefs.GetFloat ("CashEarned"));
	}

	[Fact]
	public void LockPicksAreAddedAndRemoved ()
	{
		Load (1);
		GM.AddLockPick (5);
		// 0 + 5 - 2 leaves 3 lock picks.
		GM.RemoveLockPick (2);
		Assert.Equal ("3", Text ("LockPicks"));
	}

	[Fact]
	public void KillingAllEnemiesCompletesTheLevel ()
	{
		Load (1);
		GM.EnemyKilled ();
		GM.EnemyKilled ();
		// Two of three kills leave "2 / 3" and no panel; the third shows the complete panel within
		// 1.1 s.
		Engine.Run (1.1f);
		Assert.Equal ("2 / 3", Text ("Enemies"));
		Assert.False (Active ("LevelCompletePanel"));
		GM.EnemyKilled ();
		Engine.Run (1.1f);
		Assert.True (Active ("LevelCompletePanel"));
	}

	[Fact]
	public void FoodIsBoughtInRangeAndCanBeBoughtAgainASecondLater ()
	{
		Load (1);
		Enter ("FoodStall");
		Assert.Equal ("10$", Text ("FoodStallPrice"));
		int bought = 0;
		GM.currentItem.ThisBought.AddListener (() => bought++);
		// Health goes 60 + 20 = 80 and cash 100 - 10 = 90. The button hides until ActivateItemUse
		// runs 1 s later.
		GM.UseItem ();
		Assert.Equal ("80", Text ("HealthHUD"));
		Assert.Equal ("90$", Text ("Cash"));
		Assert.Equal (1, bought);
		Assert.False (Active ("FoodStallBuy"));
		Engine.Run (1.1f);
		Assert.True (Active ("FoodStallBuy"));
		Leave ("FoodStall");
		Assert.False (Active ("FoodStallBuy"));
		Assert.Null (GM.currentItem);
	}

	[Fact]
	public void LevelEndsShowTheirPanelsAfterTheDelay ()
	{
		Load (1);
		GM.LevelComplete_Direct (2);
		// With a delay of 2, the panel is still hidden at 1.5 s and shown by 2.1 s, with the
		// motor's timeScale at 0.
		Engine.Run (1.5f);
		Assert.False (Active ("LevelCompletePanel"));
		Engine.Run (0.6f);
		Assert.True (Active ("LevelCompletePanel"));
		Assert.Equal (0, GM.player.GetComponent<vThirdPersonMotor> ().timeScale);
		GM.LevelFailed_Direct (1);
		Engine.Run (1.1f);
		Assert.True (Active ("LevelFailedPanel"));
	}

	[Fact]
	public void PauseStopsGameTimeAndResumeRestartsIt ()
	{
		Load (1);
		GM.PauseGame (0);
		float clock = GM.Level_clockTime;
		// At timeScale 0 deltaTime is 0, so the clock stays put.
		Engine.Run (1);
		Assert.Equal (clock, GM.Level_clockTime);
		GM.PauseGame (1);
		Engine.Run (1);
		Assert.True (GM.Level_clockTime < clock);
	}

	[Fact]
	public void PlayerButtonsToggleWalkLockPickAndAct ()
	{
		Load (1);
		var motor = GM.player.GetComponent<vTopDownController> ();
		GM.WalkRun ();
		Assert.True (motor.walkByDefault);
		GM.WalkRun ();
		Assert.False (motor.walkByDefault);
		GM.LockUnlockPlayerMovement (true);
		Assert.True (motor.LockMovement);
		GM.PlayerPickAnim (true);
		// Pick is stored in the stub Animator's bools table, which the test reads back.
		Assert.True (GM.player.GetComponent<Animator> ().bools ["Pick"]);
		Enter ("Piano");
		GM.DynamicActionButton ();
		Engine.Run (1.1f);
		Assert.True (Active ("PianoPlay"));
	}

	[Fact]
	public void ConversationShowsItsLinesAndEnds ()
	{
		Load (1);
		Enter ("ConversationArea");
		Assert.True (Active ("ConversationPanel"));
		Assert.Equal ("Hey, you new in town?", Text ("ConversationText"));
		GM.ConversationUpdate ();
		Assert.Equal ("The boss wants a word.", Text ("ConversationText"));
		GM.ConversationComplete ();
		Assert.False (Active ("ConversationPanel"));
		Assert.Equal (2, Count ("Sound: ConversationSound"));
	}

	[Fact]
	public void GuitarAndPianoPlayAndReturnAndTheTableWorksWhileHeld ()
	{
		Load (1);
		Enter ("Guitar");
		GM.InteractWithObject ();
		Engine.Run (1.1f);
		Assert.True (Active ("GuitarPlay"));
		Assert.False (Active ("Player") || Active ("Guitar") || Active ("Controls"));
		GM.returnFromGuitar ();
		Engine.Run (1.1f);
		Assert.True (Active ("Player") && Active ("Guitar") && Active ("Controls"));
		Assert.False (Active ("GuitarPlay") || Active ("FadePanel"));
		Leave ("Guitar");
		Enter ("Piano");
		GM.InteractWithObject ();
		Engine.Run (1.1f);
		GM.returnFromPiano ();
		Engine.Run (1.1f);
		Assert.True (Active ("Player") && !Active ("PianoPlay"));
		Leave ("Piano");
		Enter ("Table");
		GM.InteractWithObject_LB (true);
		// The table adds 0.02 / 3 per frame. One second held fills a third, which is kept while
		// released. 2.1 s more passes 1, pays 30 and takes cash from 100 to 130.
		Engine.Run (1);
		Assert.True (Active ("TableLoadingBar"));
		GM.InteractWithObject_LB (false);
		Engine.Run (3);
		Assert.Equal ("100$", Text ("Cash"));
		GM.InteractWithObject_LB (true);
		Engine.Run (2.1f);
		Assert.Equal ("130$", Text ("Cash"));
	}

	[Fact]
	public void HeldZoomInStepsToTheNearestDistanceAndDisablesItsButton ()
	{
		Load (1);
		var camera = Find ("PlayerCamera").GetComponent<v3rdPersonCamera> ().lerpState;
		GM.zoomIn_btn (true);
		// The camera starts at 4. One press gives 3.5, and holding reaches 3, where zoom-in is
		// turned off and zoom-out stays on.
		Assert.Equal (3.5f, camera.defaultDistance);
		Engine.Run (1.1f);
		Assert.Equal (3f, camera.defaultDistance);
		Assert.False (On ("ZoomIn"));
		Assert.False (Find ("ZoomIn").GetComponent<Image> ().raycastTarget);
		Assert.True (On ("ZoomOut"));
	}

	[Fact]
	public void BrakeRampsTheDragUntilReleasedAndStopsAt20 ()
	{
		Load (1);
		var car = Find ("Car").GetComponent<Rigidbody> ();
		GM.stopCar ();
		// Drag reaches 5 after 1.1 s of braking, drops to 0 within a second of release, and stops
		// at 20 however long the brake is held.
		Engine.Run (1.1f);
		Assert.Equal (5f, car.drag);
		GM.decreaseDrag ();
		Engine.Run (1);
		Assert.Equal (0f, car.drag);
		GM.stopCar ();
		Engine.Run (6);
		Assert.Equal (20f, car.drag);
	}

	[Fact]
	public void WatchedRewardedVideoPays50CashASecondLater ()
	{
		Load (1);
		Find ("RewardedAd").GetComponent<RewardedAdManager> ().ShowRewardedAd (1);
		// The stub reports the video as watched at once; the 50 cash arrives between 0.9 and 1.1
		// s.
		Engine.Run (0.9f);
		Assert.Equal ("100$", Text ("Cash"));
		Engine.Run (0.2f);
		Assert.Equal ("150$", Text ("Cash"));
	}
}
