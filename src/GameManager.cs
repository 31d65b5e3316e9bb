/*
 * Runs a single level as a scene-wide hub reached through the static GM, holding the player,
 * camera, car and UI references that other scripts call into. Cash, lock picks and kill counts
 * change through small methods that refresh their UI text. Cash is also saved to PlayerPrefs, and
 * kills and cash gains feed CheckObjectives, which can start the delayed LevelComplete coroutine.
 * An optional countdown runs in Update once StartTimer is called and fails the level when it runs
 * out. The rest forwards UI buttons to player components, picks the nearest interactable, swaps in
 * piano or guitar play behind a fade, steps camera zoom and brakes the current car.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Invector;
using Invector.CharacterController;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so scripts that read it in their own Start, such as the reward handler, find
	/// it assigned; a second GameManager in the scene would overwrite it.
	/// </summary>
	public static GameManager GM;

	public GameObject minimapCam;
	public GameObject player;
	public GameObject player_Cam;
	public GameObject car_Cam;
	public GameObject currentCar;

	public GameObject[]		carControllers;
	/// <summary>
	/// Target of ConversationComplete and ConversationUpdate, so it must be assigned before either
	/// is called.
	/// </summary>
	public TriggerActionScript_Old	currentAreaOfBreak;
	public UIController 	uicontroller;
	/// <summary>
	/// Index 0 plays on each successful cash gain and index 1 on conversation progress, so the
	/// array needs at least two sources.
	/// </summary>
	public AudioSource[] 	audioManager;

	[Header ("==================== Inventory / Level Data ====================")]

	[Tooltip("Current Interactable Item in your Range")]
	public vHealthItem 				currentItem;

	/// <summary>
	/// Shown as "defeated / total"; with allKilledComplete set, the level completes only when these
	/// two are exactly equal.
	/// </summary>
	public int						enemiesDefeated;
	public int						levelEnemies;
	public float					cashRequired;
	public float					cashEarned;
	public int						HealthConsumed;
	public int						healthRequired;
	public int						lockpickCount;
	public int						lockPickRequired;

	[Tooltip("Level will complete if all enemies are killed")]
	public bool						allKilledComplete;
	[Tooltip("If allow then level will not failed if gun is fired on streets")]
	public bool						allowPublic_Firing	= true;
	/// <summary>
	/// Starting search radius for SetCurrentInteractableObject, which lowers it during a scan and
	/// puts it back to 100 afterwards.
	/// </summary>
	public float					ClosestDistance		= 100f;
	/// <summary>
	/// Limits for the follow-camera distance that the zoom coroutines move in 0.5 steps.
	/// </summary>
	public float					maxDistance			= 6f;
	public float					minDistance			= 3f;
	public float					zoomSpeed			= 0.1f;
	public GameObject				directional_Light;


	[Header("========== Virtual Simulator ==========")]
	public List<InteractableObjectScript>	InteractableObjectsInRange;
	public InteractableObjectScript			CurrentInteractableObject;
	/// <summary>
	/// Seconds left on the countdown; LevelTimer lowers it and Update fails the level once it drops
	/// below 1.
	/// </summary>
	public float 							Level_clockTime;
	/// <summary>
	/// Changed only by StartTimer and StopTimer and cleared after the timeout, so a timed level
	/// does not count down until StartTimer is called.
	/// </summary>
	bool 									allowTimer;
	public bool								hideTimerUI;
	public bool								useTimer;
	public Text 							timertext;
	public GameObject						pianoPlay;
	public GameObject						guitarPlay;
	public GameObject						piano;
	public GameObject						guitar;

	/// <summary>
	/// Held-button flags read by each zoom step; clearing one ends that zoom chain at its next
	/// step.
	/// </summary>
	bool 									ZoomIn;
	bool 									ZoomOut;

	/// <summary>
	/// Handle of the running brake coroutine, kept so decreaseDrag can stop it.
	/// </summary>
	Coroutine								dragRoutine;
	
	public	CustomEvents					timerCompleteEvent;

	public	CustomEvents					GameStartEvent;
	// Use this for initialization
	void Awake()
	{
		GM = gameObject.GetComponent<GameManager>();
	}

	void Start ()
	{
        Screen.SetResolution(1024, 576, true);
        // A starting distance of 4 lies on the 0.5 grid between minDistance 3 and maxDistance 6,
        // which the exact equality checks in the zoom coroutines rely on.
        player_Cam.GetComponent<v3rdPersonCamera>().lerpState.defaultDistance = 4;

		// Cash persists across levels under the CashEarned key, and a first run starts with 100.
		cashEarned							= PlayerPrefs.GetFloat	("CashEarned", 100);
		uicontroller.cash_text_UI.GetComponent<Text> ().text = cashEarned 					+ "$";

		// With hideTimerUI set, the timer panel keeps its scene state; otherwise it shows only
		// when useTimer is on.
		if(!hideTimerUI)
		{
			uicontroller.timer.SetActive (useTimer);
		}

		GameStartEvent.Invoke ();
	}


	// Update is called once per frame
	void Update ()
	{
		// Both flags are needed: useTimer marks a timed level and allowTimer controls when it
		// counts down.
		if (allowTimer && useTimer)
		{
			LevelTimer ();
			// Below 1 second the display already reads 00:00, so the level fails as the clock
			// shows zero. Clearing allowTimer stops the event and the failure from firing again on
			// later frames.
			if (Level_clockTime < 1)
			{
				timerCompleteEvent.Invoke ();
				LevelFailed_Direct (2);
				allowTimer = false;
			}
		}
	}

	public void StopTimer ()
	{
		allowTimer = false;
	}

	public void StartTimer ()
	{
		allowTimer = true;
	}

	/// <summary>
	/// Ticks down by frame time only while time is left, then formats the rest as mm:ss. For
	/// example, 125.7 seconds truncates to 125, which gives 2 minutes and 5 seconds, shown as
	/// 02:05.
	/// </summary>
	public void LevelTimer()
	{
		if (Level_clockTime > 0)
			Level_clockTime -= Time.deltaTime;
		
		int tempSec = ((int)Level_clockTime % 60);
		int tempMin = (int)Level_clockTime / 60;

		if (timertext != null)
		{
			timertext.text = tempMin.ToString ("00") + ":" + tempSec.ToString ("00");
		}
	}

	/// <summary>
	/// After 5 real seconds this flashes the ambient light white, grey, white, grey, 0.1 s apart,
	/// then restarts itself by name. Real-time waits keep it running while Time.timeScale is 0.
	/// </summary>
	IEnumerator Thunder ()
	{
		yield return new WaitForSecondsRealtime(5);

        RenderSettings.ambientLight = Color.white;
		yield return new WaitForSecondsRealtime(0.1f);

        RenderSettings.ambientLight = Color.grey;
		yield return new WaitForSecondsRealtime(0.1f);

        RenderSettings.ambientLight = Color.white;
        yield return new WaitForSecondsRealtime(0.1f);

        RenderSettings.ambientLight = Color.grey;


		StartCoroutine ("Thunder");
	}

	/// <summary>
	/// The cap is tested on the balance before adding, so 990 plus 50 still goes through to 1040
	/// and later gains are refused. A gain plays audioManager[0], refreshes the label, saves the
	/// balance and rechecks objectives.
	/// </summary>
	public void 	AddCash				(float amount)
	{
		if (cashEarned <= 999)
		{
			audioManager [0].Play ();
			cashEarned 		= cashEarned 		+ amount;
			uicontroller.cash_text_UI.GetComponent<Text> ().text = cashEarned 					+ "$";
			PlayerPrefs.SetFloat	("CashEarned", 		cashEarned);
			CheckObjectives ();
		}
	}

	/// <summary>
	/// Subtracts only while the balance is above zero, and updates the label and the saved
	/// CashEarned value together.
	/// </summary>
	public void		RemoveCash 			(float amount)
	{
		if (cashEarned > 0)
		{
			cashEarned 		= cashEarned 		- amount;
			uicontroller.cash_text_UI.GetComponent<Text> ().text = cashEarned 					+ "$";
			PlayerPrefs.SetFloat	("CashEarned", 		cashEarned);
		}
	}

	/// <summary>
	/// The count is tested against 100 before adding, as with cash; only the label changes, since
	/// lock picks are not saved.
	/// </summary>
	public void		AddLockPick 		(int amount)
	{
		if (lockpickCount < 100)
		{
			lockpickCount 	= lockpickCount 	+ amount;
			uicontroller.lockPick_Count_UI.GetComponent<Text> ().text = lockpickCount 			+ "";
		}
	}

	public void		RemoveLockPick		(int amount)
	{
		if (lockpickCount > 0)
		{
			lockpickCount 	= lockpickCount 	- amount;
			uicontroller.lockPick_Count_UI.GetComponent<Text> ().text = lockpickCount 			+ "";
		}
	}

	public void 	EnemyKilled			()
	{
		enemiesDefeated = enemiesDefeated + 1;
		uicontroller.people_text_UI.GetComponent<Text> ().text = enemiesDefeated + " / " + levelEnemies;
		CheckObjectives ();
	}

	/// <summary>
	/// Started by name with a 1 second delay, so the string must match the LevelComplete coroutine.
	/// </summary>
	public void		CheckObjectives		()
	{
		if (allKilledComplete == true && enemiesDefeated == levelEnemies)
		{
			StartCoroutine ("LevelComplete", 1);
		}
	}

	/// <summary>
	/// Buys or uses currentItem according to its Item_Type. Each type has its own if, but an item
	/// holds one type, so at most one branch runs. Each branch plays the item's sound, disables its
	/// collider, hides its buy button, clears its text and has the item call ActivateItemUse after
	/// 1 second.
	/// </summary>
	public void		UseItem				()
	{
		if (currentItem)
		{

			if (currentItem.Item_Type == vHealthItem.ItemType.Food)
			{
				vCharacter healthToUseHandle = player.GetComponent<vCharacter> ();
				
				// Food is used only when the player is below max health; at full health nothing
				// happens and nothing is charged.
				if (healthToUseHandle.currentHealth < healthToUseHandle.maxHealth)
				{
					HealthConsumed 						= HealthConsumed + 1;
					healthToUseHandle.currentHealth 	= healthToUseHandle.currentHealth + currentItem.value;
					currentItem.hud.GetComponent<vHUDController>().GetHealth(healthToUseHandle.currentHealth);
					RemoveCash (currentItem.item_cost);
					currentItem.GetComponent<AudioSource> ().Play ();
                    currentItem.GetComponent<Collider>().enabled = false;
                    currentItem.buyButton.SetActive(false);
                    currentItem.buyText.text		= string.Empty;
					currentItem.Invoke ("ActivateItemUse", 1f);

					// HealthConsumed counts every food use in the level, so NoOfBought fires on
					// the purchase where that running total equals this item's noOfBought.
					if (HealthConsumed == currentItem.noOfBought)
					{
						currentItem.NoOfBought.Invoke ();
					}

					currentItem.ThisBought.Invoke ();
				}
			}

			if (currentItem.Item_Type == vHealthItem.ItemType.LockPick)
			{
				AddLockPick		((int)currentItem.value);
				RemoveCash 		(currentItem.item_cost);
				currentItem.GetComponent<AudioSource> ().Play ();
				currentItem.GetComponent<Collider> ().enabled 	= false;
				currentItem.buyButton.SetActive (false);
				currentItem.buyText.text						= string.Empty;
				currentItem.Invoke ("ActivateItemUse", 1f);
			}

			if (currentItem.Item_Type == vHealthItem.ItemType.MeleeWeapon)
			{
				currentItem.GetComponent<AudioSource> ().Play ();
				currentItem.GetComponent<Collider> ().enabled 	= false;
				currentItem.buyButton.SetActive (false);
				currentItem.buyText.text						= string.Empty;
				currentItem.Invoke ("ActivateItemUse", 1f);
				// The name test decides whether anything is unlocked or charged; without "melee"
				// in the object name, only the sound and button hiding happen.
				if (currentItem.name.Contains("melee"))
				{
                    player.GetComponent<PlayerScript>().MeleeWeaponMeshes[currentItem.buyid].isAvailable = true;
                    RemoveCash(currentItem.item_cost);
                }
			}
			if (currentItem.Item_Type == vHealthItem.ItemType.ThrowWeapon )
			{
				currentItem.GetComponent<AudioSource> ().Play ();
				currentItem.GetComponent<Collider> ().enabled 	= false;
				currentItem.buyButton.SetActive (false);
				currentItem.buyText.text						= string.Empty;
				currentItem.Invoke ("ActivateItemUse", 1f);
				if (currentItem.name.Contains("throwable"))
				{
					// A first purchase charges full price, unlocks the weapon and fills its
					// rounds. A repeat purchase only refills rounds at half price, for example 20
					// for an item costing 40.
					if (!player.GetComponent<PlayerScript> ().ThrowWeaponPrefabs [currentItem.buyid].isAvailable)
					{
						RemoveCash (currentItem.item_cost);
						player.GetComponent<PlayerScript> ().ThrowWeaponPrefabs [currentItem.buyid].isAvailable	= true;
						player.GetComponent<PlayerScript> ().ThrowWeaponPrefabs [currentItem.buyid].roundLeft	= player.GetComponent<PlayerScript> ().ThrowWeaponPrefabs[currentItem.buyid].maxRounds;
					}
					else
					{
						RemoveCash (currentItem.item_cost / 2f);
						player.GetComponent<PlayerScript> ().ThrowWeaponPrefabs [currentItem.buyid].roundLeft	= player.GetComponent<PlayerScript> ().ThrowWeaponPrefabs [currentItem.buyid].maxRounds;
                    }
				}
			}
			if (currentItem.Item_Type == vHealthItem.ItemType.RangedWeapon )
			{
				currentItem.GetComponent<AudioSource> ().Play ();
				currentItem.GetComponent<Collider> ().enabled 	= false;
				currentItem.buyButton.SetActive (false);
				currentItem.buyText.text						= string.Empty;
				currentItem.Invoke ("ActivateItemUse", 1f);
				if (currentItem.name.Contains("ranged"))
				{
					// Same rule as throwables: full price to unlock and fill, half price to refill
					// an owned weapon.
					if (!player.GetComponent<PlayerScript> ().RangedWeaponMeshes [currentItem.buyid].isAvailable)
					{
						RemoveCash (currentItem.item_cost);
						player.GetComponent<PlayerScript> ().RangedWeaponMeshes [currentItem.buyid].isAvailable	= true;
						player.GetComponent<PlayerScript> ().RangedWeaponMeshes [currentItem.buyid].roundLeft	= player.GetComponent<PlayerScript> ().RangedWeaponMeshes [currentItem.buyid].maxRounds;
					}
					else
					{
						RemoveCash (currentItem.item_cost / 2f);
						player.GetComponent<PlayerScript> ().RangedWeaponMeshes [currentItem.buyid].roundLeft	= player.GetComponent<PlayerScript> ().RangedWeaponMeshes [currentItem.buyid].maxRounds;
                    }
				}
			}
		}
	}

	/// <summary>
	/// Waits in scaled time, then stops the player by zeroing the motor's own timeScale rather than
	/// the global one, before showing the complete screen.
	/// </summary>
	public IEnumerator LevelComplete (int delay)
	{
		yield return new WaitForSeconds (delay);

		player.GetComponent<vThirdPersonMotor>().timeScale = 0;
		uicontroller.LevelComplete ();
	}

	public IEnumerator LevelFailed (int delay)
	{
		yield return new WaitForSeconds (delay);
		// If the player object is gone, the whole game is paused through Time.timeScale instead.
		if (player)
		{
			player.GetComponent<vThirdPersonMotor> ().timeScale = 0;
		}
		else
		{
			Time.timeScale = 0;
		}
		uicontroller.LevelFailed ();
	}

	/// <summary>
	/// Started by string name so the coroutine receives the delay; renaming LevelComplete or
	/// LevelFailed breaks these calls.
	/// </summary>
	public void 	LevelComplete_Direct	(int delay)
	{
		StartCoroutine ("LevelComplete", delay);
	}

	public void 	LevelFailed_Direct		(int delay)
	{
		StartCoroutine ("LevelFailed", delay);
	}

	public void	 	PauseGame (int val)
	{
		player.GetComponent<vTopDownController>().PauseGame (val);
	}

	public void 	ConversationComplete ()
	{
		audioManager [1].Play ();
		currentAreaOfBreak.ConversationCompleted_OK ();
	}

	public void 	ConversationUpdate ()
	{
		audioManager [1].Play ();
		currentAreaOfBreak.UpdatePointText ();
	}

	public void 	LockUnlockPlayerMovement (bool val)
	{
		player.GetComponent<vThirdPersonMotor> ().LockMovement = val;
	}

	public void 	WalkRun ()
	{
		player.GetComponent<vTopDownController> ().WalkRun ();
	}

	public void 	DynamicActionButton ()
	{
		player.GetComponent<PlayerScript> ().DynamicActionButton ();
	}

	public void 	InteractWithObject ()
	{
		CurrentInteractableObject.ObjectInteraction ();
	}

	public void 	InteractWithObject_LB (bool isLoading)
	{
		if (CurrentInteractableObject.A_Type == InteractableObjectScript.ActionType.WorkingOnTable)
		{
			CurrentInteractableObject.WorkingOnTable_LB_Start (isLoading);
		}
	}

	/// <summary>
	/// Picks the in-range object nearest the player and turns the player toward it in the
	/// horizontal plane only. An empty list clears the choice, and if no object is closer than 100
	/// units the previous choice is kept.
	/// </summary>
	public void 	SetCurrentInteractableObject ()
	{
		if (InteractableObjectsInRange.Count == 0)
		{
			CurrentInteractableObject = null;
			return;
		}

		foreach (InteractableObjectScript io in InteractableObjectsInRange)
		{
			float actionObjDistance = Vector3.Distance (io.transform.position, player.transform.position);
			if (actionObjDistance < ClosestDistance)
			{
				// Lowering ClosestDistance means each later candidate must beat the nearest so
				// far; with objects at 5 and 3 units, the second one wins.
				ClosestDistance = actionObjDistance;
				CurrentInteractableObject = io;
			}
		}

		if (CurrentInteractableObject)
		{
			player.transform.LookAt(new Vector3(CurrentInteractableObject.transform.position.x, player.transform.position.y, CurrentInteractableObject.transform.position.z));
		}
		// Reset so the next scan starts again from the 100-unit radius.
		ClosestDistance = 100f; 
	}

    /// <summary>
    /// Must be run with StartCoroutine. The fade panel is toggled closed, the scene is swapped
    /// during the 1 second wait, then the panel is toggled open again; _returnFromPiano reverses
    /// each step.
    /// </summary>
    public IEnumerator gotoPiano()
    {
        uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1);
        uicontroller.controls.SetActive(false);
        minimapCam.SetActive(false);
        player_Cam.SetActive(false);
        player.SetActive(false);
        uicontroller.SummaryPoint.SetActive(false);
        pianoPlay.SetActive(true);
        uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

    }
    public void returnFromPiano()
    {
        StartCoroutine(_returnFromPiano());

    }
    public IEnumerator _returnFromPiano()
    {

        uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1);
        uicontroller.controls.SetActive(true);
        minimapCam.SetActive(true);
        player_Cam.SetActive(true);
        pianoPlay.SetActive(false);
        player.SetActive(true);
        uicontroller.SummaryPoint.SetActive(true);
        uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

    }
    /// <summary>
    /// Works like gotoPiano but also hides the guitar prop, which _returnFromGuitar shows again.
    /// </summary>
    public IEnumerator gotoGuitar()
    {
        uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1);
        uicontroller.controls.SetActive(false);
        minimapCam.SetActive(false);
        player_Cam.SetActive(false);
        player.SetActive(false);
        uicontroller.SummaryPoint.SetActive(false);
        guitar.SetActive(false);
        guitarPlay.SetActive(true);
        uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

    }
    public void returnFromGuitar()
    {
        StartCoroutine(_returnFromGuitar());

    }
    public IEnumerator _returnFromGuitar()
    {

        uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1);
        uicontroller.controls.SetActive(true);
        minimapCam.SetActive(true);
        player_Cam.SetActive(true);
        guitarPlay.SetActive(false);
        player.SetActive(true);
        uicontroller.SummaryPoint.SetActive(true);
        guitar.SetActive(true);
            uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

    }

    /// <summary>
    /// Button press passes true to start stepping and release passes false; the false flag is what
    /// ends the step chain at its next check.
    /// </summary>
    public void zoomIn_btn(bool Condition)
    {
        ZoomIn = Condition;

        if (ZoomIn)
        {
            StartCoroutine(_zoomIn());
        }
        else
        {

            StopCoroutine(_zoomIn());
        }
    }

    public void zoomOut_btn(bool Condition)
    {
        ZoomOut = Condition;

        if (ZoomOut)
        {
            StartCoroutine(_zoomOut());
        }
        else
        {
            StopCoroutine(_zoomOut());

        }
    }

    /// <summary>
    /// Each run moves the camera 0.5 closer, waits 0.5 s and starts a fresh copy of itself while
    /// the button is held and the distance exceeds minDistance. From 4 with minDistance 3, two
    /// steps reach 3 and the equality test disables zoom-in. Zoom-out is re-enabled on every run.
    /// </summary>
    IEnumerator _zoomIn()
    {
        if (ZoomIn)
        {
            if (player_Cam.GetComponent<v3rdPersonCamera>().lerpState.defaultDistance > minDistance)
            {
                player_Cam.GetComponent<v3rdPersonCamera>().lerpState.defaultDistance -= 0.5f;
                yield return new WaitForSeconds(0.5f);
                StartCoroutine(_zoomIn());
            }
        }
        else
        {
            StopCoroutine(_zoomIn());
        }

        if (player_Cam.GetComponent<v3rdPersonCamera>().lerpState.defaultDistance == minDistance)
        {
            uicontroller.zoomIn.GetComponent<Button>().interactable = false;
            uicontroller.zoomIn.GetComponent<Image>().raycastTarget = false;
        }

        uicontroller.zoomOut.GetComponent<Button>().interactable = true;
        uicontroller.zoomOut.GetComponent<Image>().raycastTarget = true;

        yield return new WaitForSeconds(0);

    }

    /// <summary>
    /// Mirrors _zoomIn toward maxDistance: from 4, four steps reach 6 and disable zoom-out, and
    /// zoom-in is re-enabled on every run.
    /// </summary>
    IEnumerator _zoomOut()
    {
        if (ZoomOut)
        {
            if (player_Cam.GetComponent<v3rdPersonCamera>().lerpState.defaultDistance < maxDistance)
            {
                player_Cam.GetComponent<v3rdPersonCamera>().lerpState.defaultDistance += 0.5f;
                yield return new WaitForSeconds(0.5f);
                StartCoroutine(_zoomOut());

            }
        }
        else
        {
            StopCoroutine(_zoomOut());
        }

        uicontroller.zoomIn.GetComponent<Button>().interactable = true;
        uicontroller.zoomIn.GetComponent<Image>().raycastTarget = true;



        if (player_Cam.GetComponent<v3rdPersonCamera>().lerpState.defaultDistance == maxDistance)
        {
            uicontroller.zoomOut.GetComponent<Button>().interactable = false;
            uicontroller.zoomOut.GetComponent<Image>().raycastTarget = false;
        }

        yield return new WaitForSeconds(0);

    }

    public void PlayerPickAnim(bool Condition)
    {
        player.GetComponent<Animator>().SetBool("Pick", Condition);
    }

    /// <summary>
    /// Brakes the current car by raising drag on the Rigidbody of its parent object, in 20
    /// increments of 1 at 0.25 s intervals, adding 20 over about 5 seconds.
    /// </summary>
    public void stopCar()
    {
        dragRoutine = StartCoroutine(increaseDrag());
    }

    IEnumerator increaseDrag()
    {
        if(currentCar != null)
        {
            Rigidbody _rigid = currentCar.transform.parent.GetComponent<Rigidbody>();
            for (int i = 0; i < 20; i++)
            {
                _rigid.drag++;
                yield return new WaitForSeconds(0.25f);
            }
        }
       
    }

    /// <summary>
    /// Stops any braking in progress and sets drag straight to 0, whatever its value was before
    /// braking.
    /// </summary>
    public void decreaseDrag()
    {
        if (dragRoutine != null)
        {
            StopCoroutine(dragRoutine);
            dragRoutine = null;
        }
        if (currentCar != null)
        {
            currentCar.transform.parent.GetComponent<Rigidbody>().drag = 0;
        }
    }
}
