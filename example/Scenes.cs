/*
 * Builds each scene's objects and wires their fields the way a saved scene would. Index 0 runs
 * MainMenu, and indexes 1 to 5 all run Level, so every level is the same. Each new GameObject
 * joins Engine.objects as it is made. AddComponent runs Awake at once, before the fields below are
 * set. Start runs only at the next frame, after the whole scene function has returned.
 */
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;

/// <summary>
/// The scenes, built as the editor would: the objects the scripts reference, with their fields set
/// as the inspector would set them. Build index 0 is the main menu, 1 to 5 a level.
/// </summary>
public static class Scenes
{
	public static void Register ()
	{
		Engine.scenes [0] = MainMenu;
		for (int i = 1; i <= 5; i++)
		{
			Engine.scenes [i] = Level;
		}
	}

	static GameObject Make (string name, bool active = true, GameObject parent = null)
	{
		// activeSelf is set at creation; a false here keeps the object out of show and Update
		// until something activates it.
		var o = new GameObject (name) { activeSelf = active };
		// Parenting ties activeInHierarchy to the parent, so children stay hidden while their
		// parent is inactive.
		o.transform.parent = parent ? parent.transform : null;
		return o;
	}

	static Text Label (string name, string text, GameObject parent = null)
	{
		var label = Make (name, true, parent).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static GameObject ImageButton (string name, GameObject parent = null)
	{
		var o = Make (name, true, parent);
		o.AddComponent<Button> ();
		o.AddComponent<Image> ();
		return o;
	}

	public static void MainMenu ()
	{
		var menu = Make ("MainMenu").AddComponent<MainMenuController> ();
		menu.gameObject.AddComponent<AudioSource> ();
		menu.Button_Sound = new AudioClip { name = "ButtonClick" };
		menu.FadePanel = Make ("FadePanel");
		menu.FadePanel.AddComponent<EasyTween> ();
		menu.MMPanel = Make ("MainMenuPanel");
		menu.MMItems = new GameObject [3];
		string[] items = { "PlayItem", "MoreItem", "RateItem" };
		for (int i = 0; i < items.Length; i++)
		{
			menu.MMItems [i] = Make (items [i], false, menu.MMPanel);
			menu.MMItems [i].AddComponent<EasyTween> ();
			// Each menu item gets a growing delay: 0.2, 0.4 and 0.6 s.
			menu.MMItems [i].AddComponent<PlayUIAnim> ().delay = 0.2f * (i + 1);
		}
		// The panel starts inactive, so its level buttons are active in themselves but hidden in
		// the hierarchy.
		menu.LSPanel = Make ("LevelSelectPanel", false);
		menu.allLevels = new GameObject [5];
		for (int i = 0; i < 5; i++)
		{
			menu.allLevels [i] = ImageButton ("Level" + (i + 1), menu.LSPanel);
			// Every level button starts with interactable false, which show prints as [off].
			menu.allLevels [i].GetComponent<Button> ().interactable = false;
		}
		menu.loading = Make ("Loading", false);
		menu.SettingsPanel = Make ("SettingsPanel", false);
		menu.SettingsPanel.AddComponent<EasyTween> ();
		menu.lowQ = ImageButton ("LowQuality", menu.SettingsPanel).GetComponent<Button> ();
		menu.highQ = ImageButton ("HighQuality", menu.SettingsPanel).GetComponent<Button> ();
		Make ("Exit").AddComponent<Exit> ();
	}

	public static void Level ()
	{
		var gm = Make ("GameManager").AddComponent<GameManager> ();

		gm.player = Make ("Player");
		var motor = gm.player.AddComponent<vTopDownController> ();
		// 60 health matches the HUD's "60". Food's value of 20 takes it to the 80 that the tests
		// expect.
		motor.currentHealth = 60;
		var weapons = gm.player.AddComponent<PlayerScript> ();
		weapons.MeleeWeaponMeshes = new [] { new PlayerScript.Weapon () };
		// Only the throwable and ranged weapons get round limits, of 3 and 12.
		weapons.ThrowWeaponPrefabs = new [] { new PlayerScript.Weapon { maxRounds = 3 } };
		weapons.RangedWeaponMeshes = new [] { new PlayerScript.Weapon { maxRounds = 12 } };
		gm.player.AddComponent<Animator> ();
		gm.player.AddComponent<Collider> ();
		gm.player_Cam = Make ("PlayerCamera");
		gm.player_Cam.AddComponent<v3rdPersonCamera> ();
		gm.minimapCam = Make ("MinimapCamera");

		var ui = gm.uicontroller = Make ("UI").AddComponent<UIController> ();
		ui.cash_text_UI = Label ("Cash", "").gameObject;
		ui.lockPick_Count_UI = Label ("LockPicks", "0").gameObject;
		// "0 / 3" matches levelEnemies, which is set to 3 below.
		ui.people_text_UI = Label ("Enemies", "0 / 3").gameObject;
		// The timer label starts at "02:00", the 120 s set in Level_clockTime. The label is
		// inactive until something turns it on.
		gm.timertext = Label ("Timer", "02:00");
		ui.timer = gm.timertext.gameObject;
		ui.timer.SetActive (false);
		ui.FadePanel = Make ("FadePanel", false);
		ui.FadePanel.AddComponent<EasyTween> ();
		ui.controls = Make ("Controls");
		ui.SummaryPoint = Make ("SummaryPoint");
		ui.zoomIn = ImageButton ("ZoomIn");
		ui.zoomOut = ImageButton ("ZoomOut");
		ui.levelCompletePanel = Make ("LevelCompletePanel", false);
		ui.levelFailedPanel = Make ("LevelFailedPanel", false);

		gm.useTimer = true;
		gm.Level_clockTime = 120;
		gm.levelEnemies = 3;
		gm.allKilledComplete = true;
		// CashSound comes first and ConversationSound second; AudioSource writes these object
		// names, which the tests count.
		gm.audioManager = new [] { Make ("CashSound").AddComponent<AudioSource> (), Make ("ConversationSound").AddComponent<AudioSource> () };

		var hud = Make ("HealthHUD");
		hud.AddComponent<vHUDController> ();
		hud.AddComponent<Text> ().text = "60";
		// The arguments are value, then cost. Food restores 20 for 10 cash, and each stall starts
		// with noOfBought 3.
		ShopItem ("FoodStall", vHealthItem.ItemType.Food, 20, 10, hud);
		ShopItem ("LockPickStall", vHealthItem.ItemType.LockPick, 5, 15, hud);
		ShopItem ("melee_Bat", vHealthItem.ItemType.MeleeWeapon, 1, 50, hud);
		ShopItem ("throwable_Grenade", vHealthItem.ItemType.ThrowWeapon, 1, 40, hud);
		ShopItem ("ranged_Pistol", vHealthItem.ItemType.RangedWeapon, 1, 100, hud);

		// The positions spread the interactables apart: piano at (2, 0, 0), guitar at (0, 0, 3)
		// and table at (-4, 0, 0).
		gm.piano = Interactable ("Piano", InteractableObjectScript.ActionType.Piano, 2, 0).gameObject;
		gm.guitar = Interactable ("Guitar", InteractableObjectScript.ActionType.Guitar, 0, 3).gameObject;
		var table = Interactable ("Table", InteractableObjectScript.ActionType.WorkingOnTable, -4, 0);
		table.loadingBar = Make ("TableLoadingBar", false);
		// A finished table job pays 30, taking the starting 100 cash to 130 in the tests.
		table.workDoneEvent.AddListener (() => gm.AddCash (30));
		gm.pianoPlay = Make ("PianoPlay", false);
		gm.guitarPlay = Make ("GuitarPlay", false);

		var area = Make ("ConversationArea");
		area.AddComponent<Collider> ();
		var talk = area.AddComponent<TriggerActionScript_Old> ();
		talk.conversationPanel = Make ("ConversationPanel", false);
		// The text is a child of the panel, so it is hidden whenever the panel is.
		talk.pointText = Label ("ConversationText", "", talk.conversationPanel);
		talk.lines = new [] { "Hey, you new in town?", "The boss wants a word.", "Meet him at the docks." };

		var car = Make ("Car");
		car.AddComponent<Rigidbody> ();
		// CarBody is a child of Car, which holds the Rigidbody whose drag the brake changes.
		gm.currentCar = Make ("CarBody", true, car);

		Make ("RewardedAd").AddComponent<RewardedAdManager> ();

		gm.GameStartEvent.AddListener (gm.StartTimer);
		// StartCoroutine by name goes through Engine.Send, so a private Thunder method is found
		// too.
		gm.GameStartEvent.AddListener (() => gm.StartCoroutine ("Thunder"));
	}

	static void ShopItem (string name, vHealthItem.ItemType type, float value, float cost, GameObject hud)
	{
		var o = Make (name);
		o.AddComponent<AudioSource> ();
		o.AddComponent<Collider> ();
		var item = o.AddComponent<vHealthItem> ();
		item.Item_Type = type;
		item.value = value;
		item.item_cost = cost;
		item.noOfBought = 3;
		item.hud = hud;
		// The buy button is not parented to the item. It starts hidden, and its price label is its
		// child, blank until the trigger fills it.
		item.buyButton = ImageButton (name + "Buy");
		item.buyButton.SetActive (false);
		item.buyText = Label (name + "Price", "", item.buyButton);
	}

	static InteractableObjectScript Interactable (string name, InteractableObjectScript.ActionType type, float x, float z)
	{
		var o = Make (name);
		o.transform.position = new Vector3 (x, 0, z);
		o.AddComponent<Collider> ();
		var io = o.AddComponent<InteractableObjectScript> ();
		io.A_Type = type;
		return io;
	}
}
