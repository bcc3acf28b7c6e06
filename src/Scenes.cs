/*
 * The start: builds each scene's objects and links their fields, in place of Unity's scene files.
 * Art (sprites, clips, fonts) is a blank placeholder; dialog panels start inactive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Scenes
{
	public static void RegisterAll() {
		// Each name maps to the builder run when that scene loads.
		SceneManager.Register("Splash", Splash);
		SceneManager.Register("MenuScene", Menu);
		SceneManager.Register("SelectGameWorld", SelectWorld);
		// All 30 level names, Level_1_1 through Level_3_10, share the one Level builder.
		for (int w = 1; w <= 3; w++) {
			for (int l = 1; l <= 10; l++) {
				SceneManager.Register("Level_" + w + "_" + l, Level);
			}
		}
		SceneManager.Register("GameScene", GameScene);
		SceneManager.Register("Editor", Editor);
	}

	// ---------------------------------------------------------------- helpers

	static GameObject Obj(string name, Transform parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		// The parent's local space is kept (worldPositionStays false), and the active flag is
		// applied after parenting.
		if (parent != null) go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component {
		return Obj(name, parent, active).AddComponent<T>();
	}

	static GameObject Prefab(string name) {
		GameObject go = new GameObject(name);
		// A prefab object is built unparented and only flagged, so scripts that spawn it have a
		// template to copy.
		go.isPrefab = true;
		return go;
	}

	static Sprite Blank(string name) {
		// An 8x8 texture, pivot at the centre, at 100 pixels per unit.
		Sprite s = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), new Vector2(0.5f, 0.5f), 100f);
		s.name = name;
		return s;
	}

	/// <summary>
	/// Fills the component's remaining null public fields as a scene would hold them: a child object
	/// for each object or engine component field, blank art, empty lists and strings.
	/// </summary>
	static T Fill<T>(T c, params string[] skip) where T : Component {
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			object cur = f.GetValue(c);
			// A field is skipped when it holds a live Unity object, a non-Unity value (except an
			// empty List<AudioClip>, which is refilled), or its name is in skip; null and
			// destroyed Unity references get filled. Fill therefore keeps whatever a builder
			// assigned before calling it.
			if ((cur != null && !(cur is UnityEngine.Object) && !(cur is List<AudioClip> l && l.Count == 0)) || (cur is UnityEngine.Object o && o) || skip.Contains(f.Name)) continue;
			Type t = f.FieldType;
			object v = null;
			// New children take the field's name, so a null Image field "healthBar" becomes a
			// child "healthBar" with an Image.
			if (t == typeof(GameObject)) v = Obj(f.Name, c.transform);
			else if (t == typeof(Transform)) v = Obj(f.Name, c.transform).transform;
			else if (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(GameObject).Assembly) v = Obj(f.Name, c.transform).AddComponent(t);
			else if (t == typeof(Sprite)) v = Blank(f.Name);
			else if (t == typeof(AudioClip)) v = new AudioClip { name = f.Name };
			else if (t == typeof(Sprite[])) v = Enumerable.Range(0, 7).Select(i => Blank(f.Name + i)).ToArray();
			else if (t == typeof(List<AudioClip>)) v = Enumerable.Range(0, 3).Select(i => new AudioClip { name = f.Name + i }).ToList();
			else if (t == typeof(List<GameObject>)) v = new List<GameObject>();
			else if (t == typeof(string)) v = "";
			if (v != null) f.SetValue(c, v);
		}
		return c;
	}

	/// <summary>Hides the named object fields that the scripts only switch on in their time, as the scene holds them.</summary>
	static T Hidden<T>(T c, params string[] names) where T : Component {
		// Each name must be a public GameObject field that is already set, so this runs after
		// Fill; a missing or null field throws.
		foreach (string name in names) ((GameObject)c.GetType().GetField(name).GetValue(c)).SetActive(false);
		return c;
	}

	/// <summary>A button whose click runs the handler, as a scene's persistent listener would.</summary>
	static Button Btn(GameObject go, UnityEngine.Events.UnityAction handler) {
		// An existing Button is reused, so calling this twice on one object adds a second listener
		// rather than a second button.
		Button b = go.GetComponent<Button>() ?? go.AddComponent<Button>();
		b.onClick.AddListener(handler);
		return b;
	}

	/// <summary>A toggle whose change runs the handler, as a scene's persistent listener would.</summary>
	static void OnChange(Toggle toggle, UnityEngine.Events.UnityAction handler) {
		// The new toggle state is discarded; the handler reads the toggle itself.
		toggle.onValueChanged.AddListener(on => handler());
	}

	/// <summary>Puts the object and its children on the layer, as the scene's layer choice does.</summary>
	static GameObject OnLayer(GameObject go, int layer) {
		go.layer = layer;
		// Recursion puts every descendant, not only direct children, on the layer.
		foreach (Transform child in go.transform) OnLayer(child.gameObject, layer);
		return go;
	}

	static T Collider<T>(GameObject go, bool trigger, float size = 1f) where T : Collider2D {
		T c = go.AddComponent<T>();
		c.isTrigger = trigger;
		// Only box colliders are sized, as a square of the given side; circle colliders keep their
		// default size.
		if (c is BoxCollider2D box) box.size = new Vector2(size, size);
		return c;
	}

	// ---------------------------------------------------------------- level editor

	static void Editor() {
		Camera camera = Add<Camera>("Main Camera");
		camera.tag = "MainCamera";
		// The camera sits back at z -20, looking at the map.
		camera.transform.position = new Vector3(0, 0, -20);
		GameObject map = Obj("TileMap");
		CameraController cameraController = camera.gameObject.AddComponent<CameraController>();
		cameraController.Map = map;
		Tile fakeTile = Add<Tile>("FakeTile");
		// A tile number of -1 marks the fake tile, and it is assigned before Fill so that Fill
		// keeps it.
		fakeTile.TileNum = -1;
		fakeTile.TileImg = Blank("FakeTile");
		cameraController.FakeTile = fakeTile.gameObject;
		Fill(cameraController);

		MainCursor cursor = Add<MainCursor>("MainCursor");
		cursor.gameObject.AddComponent<SpriteRenderer>();
		GameObject itemMap = Obj("ItemMap");
		// The item map sits at z -1, in front of the tile map at z 0.
		itemMap.transform.position = new Vector3(0, 0, -1);
		cursor.parentItems = itemMap.transform;
		cursor.parentCharacters = Obj("Characters").transform;
		cursor.parentTriggers = Obj("Triggers").transform;

		Transform canvas = Obj("Canvas").transform;
		Item_ParamsPanel paramsPanel = Add<Item_ParamsPanel>("Item_ParamsPanel", canvas, false);
		GameObject paramPrefab = Prefab("PlatformParamButton");
		Fill(paramPrefab.AddComponent<PlatformParamButton>());
		paramsPanel.paramsPlatformPrefab = paramPrefab;
		// selectedParam and selectedItem stay null so that no parameter or item starts selected.
		Fill(paramsPanel, "selectedParam", "selectedItem");
		OnChange(paramsPanel.toggleLoop, paramsPanel.Toggle_Loop);
		OnChange(paramsPanel.toggleReverse, paramsPanel.Toggle_Reverse);
		OnChange(paramsPanel.toggleStartOnTouch, paramsPanel.Toggle_StartOnTouch);
		cursor.itemParamsPanel = paramsPanel.gameObject;
		Item_SubjectPanel subjectPanel = Add<Item_SubjectPanel>("Item_SubjectPanel", canvas, false);
		GameObject subjectParamPrefab = Prefab("ItemSubject_paramPrefab");
		Fill(subjectParamPrefab.AddComponent<ItemSubject_paramPrefab>());
		subjectPanel.paramPrefab = subjectParamPrefab;
		Fill(subjectPanel, "selectedSubject");
		cursor.itemSubjectPanel = subjectPanel.gameObject;
		Fill(cursor);

		Project_Bar projectBar = Add<Project_Bar>("Project_Bar", canvas);
		projectBar.TileMapObject = map;
		projectBar.CreateProjectPanel = Fill(Add<Project_CreatePanel>("Project_CreatePanel", canvas, false)).gameObject;
		projectBar.CreateLevelPanel = Fill(Add<TileMap_CreatePanel>("TileMap_CreatePanel", canvas, false)).gameObject;
		TIleMap_SetLevelSizePanel sizePanel = Fill(Add<TIleMap_SetLevelSizePanel>("TIleMap_SetLevelSizePanel", canvas, false));
		// The height field starts non-interactable, so only the width can be typed at first.
		sizePanel.heightField.interactable = false;
		projectBar.SetLevelSizePanel = sizePanel.gameObject;
		LevelManager levelManager = Add<LevelManager>("LevelManager", canvas, false);
		GameObject levelButton = Prefab("LevelButton");
		// The level button prefab's click calls its own LevelButton handler, and every copy keeps
		// that listener.
		Btn(levelButton, Fill(levelButton.AddComponent<LevelButton>()).btn_OpenLevel);
		levelManager.levelButtonPrefab = levelButton;
		projectBar.LevelManagerPanel = Fill(levelManager).gameObject;
		projectBar.ProjectButtonPanel = Obj("ProjectButtonPanel", canvas, false);
		projectBar.LevelButtonPanel = Obj("LevelButtonPanel", canvas, false);
		projectBar.backgroundBtnProjectSelected = Obj("backgroundBtnProjectSelected", canvas, false);
		projectBar.backgroundBtnLevelSelected = Obj("backgroundBtnLevelSelected", canvas, false);
		Fill(Add<ProgressBar>("ProgressBar", canvas));

		Tileset_Bar tilesetBar = Add<Tileset_Bar>("Tileset_Bar", canvas);
		GameObject tileButton = Prefab("TileButton");
		tileButton.AddComponent<Image>();
		tileButton.AddComponent<Button>();
		Tile tile = tileButton.AddComponent<Tile>();
		// The border is created hidden and set before Fill, so Fill does not replace it.
		tile.selectBorder = Obj("selectBorder", tileButton.transform, false);
		tile.selectBorder.AddComponent<RectTransform>();
		Fill(tile);
		tilesetBar.btnPrefab = tileButton;
		GameObject tilesetButton = Prefab("TilesetButton");
		// Fill leaves parentForTileButtons null, then hides the selectedBg that Fill just created,
		// and the button click runs the tileset button's handler.
		Btn(tilesetButton, Hidden(Fill(tilesetButton.AddComponent<TilesetButton>(), "parentForTileButtons"), "selectedBg").btn_Click);
		tilesetBar.tilesetButtonPrefab = tilesetButton;
		tilesetBar.TilesListPrefab = Prefab("TilesList");
		tilesetBar.TilesListPrefab.AddComponent<RectTransform>();
		tilesetBar.parentForTilesList = Add<ScrollRect>("parentForTilesList", canvas).gameObject;
		tilesetBar.panelCreateTileset = Fill(Add<Tileset_CreatePanel>("Tileset_CreatePanel", canvas, false)).gameObject;
		tilesetBar.panelSettingsTileset = Fill(Add<Tileset_SettingsPanel>("Tileset_SettingsPanel", canvas, false), "tilesetSettings").gameObject;
		// All six collider-type selection markers start hidden, so no collider type shows as
		// selected.
		TileSettingsPanel tileSettings = Hidden(Fill(Add<TileSettingsPanel>("TileSettingsPanel", canvas, false)), "selectedColliderType1", "selectedColliderType2", "selectedColliderType3", "selectedColliderType4", "selectedColliderType5", "selectedColliderType6");
		OnChange(tileSettings.slipperinessToggle, tileSettings.toggleSlipperiness);
		tilesetBar.TileSettingsPanel = tileSettings.gameObject;
		tilesetBar.tileToolsPanel = Fill(Add<Tool_ToolsPanel>("Tool_ToolsPanel", canvas), "eraserTile").gameObject;
		tilesetBar.itemToolsPanel = Fill(Add<Tool_ItemsToolsPanel>("Tool_ItemsToolsPanel", canvas), "eraserTile").gameObject;
		tilesetBar.characterToolsPanel = Fill(Add<Tool_CharacterToolsPanel>("Tool_CharacterToolsPanel", canvas), "currentCharacter").gameObject;
		tilesetBar.triggerToolsPanel = Fill(Add<Tool_TriggersToolsPanel>("Tool_TriggersToolsPanel", canvas), "currentTrigger").gameObject;
		Add<Tool_CurrentBrush>("Tool_CurrentBrush", canvas).gameObject.AddComponent<Image>();
		Add<Tool_CurrentItem>("Tool_CurrentItem", canvas);

		Backgrounds_Bar backgroundsBar = Add<Backgrounds_Bar>("Backgrounds_Bar", canvas);
		GameObject backgroundButton = Prefab("BackgroundButton");
		backgroundButton.AddComponent<Image>();
		backgroundButton.AddComponent<Button>();
		backgroundsBar.backgroundButtonPrefab = backgroundButton;
		backgroundsBar.Background = Add<Image>("Background", canvas).gameObject;
		Fill(backgroundsBar);
		// FakeTileSettings shares the backgrounds bar object; its four colour selection markers
		// start hidden.
		Hidden(Fill(backgroundsBar.gameObject.AddComponent<FakeTileSettings>()), "selectedStandart", "selectedBlack", "selectedGrey", "selectedWhite");
		tilesetBar.backgroundsListBar = backgroundsBar.gameObject;

		Itemset_Bar itemBar = Add<Itemset_Bar>("Itemset_Bar", canvas);
		itemBar.ItemMap = itemMap.transform;
		itemBar.itemPlatformPrefab = ItemButton<btn_ItemPlatformPrefab>("ItemPlatformButton");
		itemBar.itemSubjectPrefab = ItemButton<btn_ItemSubjectPrefab>("ItemSubjectButton");
		itemBar.itemDecorationPrefab = ItemButton<btn_ItemDecorationPrefab>("ItemDecorationButton");
		GameObject typeButton = Prefab("ItemTypeButton");
		Btn(typeButton, Fill(typeButton.AddComponent<typeItemButtonChecking>()).btn_Click);
		itemBar.buttonItemTypePrefab = typeButton;
		Item_CreatePanel itemCreatePanel = Add<Item_CreatePanel>("Item_CreatePanel", canvas, false);
		GameObject subjectRow = Prefab("ItemSubject_CreatePanel");
		Fill(subjectRow.AddComponent<ItemSubject_CreatePanel>());
		itemCreatePanel.SubjectParamsPrefab = subjectRow;
		itemBar.createPanel = Fill(itemCreatePanel).gameObject;
		itemBar.itemSubjectPanel = subjectPanel.gameObject;
		itemBar.parentOfItems = Obj("parentOfItems", canvas);
		// Type buttons sit under the item bar itself, while item buttons go under parentOfItems on
		// the canvas.
		itemBar.parentOfTypesItems = Obj("parentOfTypesItems", itemBar.transform);
		tilesetBar.itemsListBar = itemBar.gameObject;

		Characterset_Bar characterBar = Add<Characterset_Bar>("Characterset_Bar", canvas);
		// The character set data lives on the same object as its bar; the trigger bar below does
		// the same.
		characterBar.gameObject.AddComponent<Characterset>();
		GameObject characterButton = Prefab("CharacterButton");
		characterButton.AddComponent<Character>();
		Fill(characterButton.AddComponent<btn_CharacterPrefab>());
		characterButton.AddComponent<Button>();
		characterBar.btnPrefab = characterButton;
		characterBar.createPanel = Fill(Add<Character_CreatePanel>("Character_CreatePanel", canvas, false)).gameObject;
		characterBar.btnsParent = Obj("characterButtons", canvas).transform;
		// selectedCharacterButton stays null, so no character starts selected.
		tilesetBar.charactersListBar = Fill(characterBar, "selectedCharacterButton").gameObject;

		Triggerset_Bar triggerBar = Add<Triggerset_Bar>("Triggerset_Bar", canvas);
		triggerBar.gameObject.AddComponent<Triggerset>();
		GameObject triggerButton = Prefab("TriggerButton");
		triggerButton.AddComponent<Trigger>();
		Fill(triggerButton.AddComponent<btn_TriggerPrefab>());
		triggerButton.AddComponent<Button>();
		triggerBar.btnPrefab = triggerButton;
		triggerBar.createPanel = Fill(Add<Trigger_CreatePanel>("Trigger_CreatePanel", canvas, false)).gameObject;
		triggerBar.btnsParent = Obj("triggerButtons", canvas).transform;
		tilesetBar.triggersListBar = Fill(triggerBar, "selectedTrigger").gameObject;

		tilesetBar.blockMapPanelItemParamsPanel = Obj("blockMapPanelItemParamsPanel", canvas, false);
		tilesetBar.blockMapPanelItemSubjectPanel = Obj("blockMapPanelItemSubjectPanel", canvas, false);
		// tilesetBar is filled last, after every bar and panel it points to is assigned, so that
		// Fill adds only what is still missing.
		Fill(tilesetBar, "selectedTilesetButton");
	}

	static GameObject ItemButton<T>(string name) where T : Component {
		GameObject button = Prefab(name);
		// Each item button carries an Item with a hidden selection border, the type-specific
		// script, a Button and a RectTransform.
		Item item = button.AddComponent<Item>();
		item.selectedBorder = Obj("selectedBorder", button.transform, false);
		item.selectedBorder.AddComponent<RectTransform>();
		Fill(button.AddComponent<T>());
		button.AddComponent<Button>();
		button.AddComponent<RectTransform>();
		return button;
	}

	// ---------------------------------------------------------------- game menus

	static void Splash() {
		// All four logos start hidden.
		Hidden(Fill(Add<SplashLoader>("SplashLoader")), "fullhd_LogoRU", "fullhd_LogoEN", "tablet_LogoRU", "tablet_LogoEN");
	}

	static void Menu() {
		Transform canvas = Obj("Canvas").transform;
		StartPage startPage = Add<StartPage>("StartPage", canvas);
		LevelsPage levelsPage = Add<LevelsPage>("LevelsPage", canvas, false);
		levelsPage.startPage = startPage.gameObject;
		for (int i = 1; i <= 10; i++) {
			// Ten Text children labelled 1 to 10 serve as the level labels.
			Add<Text>("Level" + i, levelsPage.transform).text = i.ToString();
		}
		levelButton custom = Fill(Add<levelButton>("CustomLevel", levelsPage.transform));
		custom.lvlUri = "/1.txt";
		// The custom level button loads "/1.txt" when clicked.
		Btn(custom.gameObject, custom.btn_Level_Click);
		startPage.levelsPage = levelsPage.gameObject;
		ShopPanel shop = Fill(Add<ShopPanel>("ShopPanel", canvas));
		Btn(shop.btnHeart.gameObject, shop.btn_heart);
		Btn(shop.btnArmor.gameObject, shop.btn_armor);
		// The shop stays active but is hidden by a zero scale instead of by deactivation.
		shop.transform.localScale = Vector3.zero;
		startPage.shopPanel = shop.gameObject;
		startPage.sureExitPanel = Obj("sureExitPanel", canvas, false);
		startPage.RateMessage = Obj("RateMessage", canvas, false);
		startPage.SelectLanguagePanel = Obj("SelectLanguagePanel", canvas, false);
		AudioSource effects = Add<AudioSource>("EffectsAudio");
		startPage.effects = effects;
		foreach (Languages language in Enum.GetValues(typeof(Languages))) {
			// One button is made per Languages value, named after it, for example
			// "LanguageEnglish", sharing the effects audio source.
			GameObject go = Obj("Language" + language, startPage.SelectLanguagePanel.transform);
			go.AddComponent<Image>();
			go.AddComponent<Button>();
			LanguageButton languageButton = go.AddComponent<LanguageButton>();
			languageButton.Language = language;
			languageButton.source = effects;
			Fill(languageButton);
		}
		startPage.buttonContinue = Btn(Obj("buttonContinue", canvas), startPage.btn_Continue).gameObject;
		startPage.buttonContinue.AddComponent<Image>();
		startPage.buttonNewgame = Btn(Obj("buttonNewgame", canvas), startPage.btn_NewGame).gameObject;
		startPage.buttonNewgame.AddComponent<Image>();
		// The audio listener gets an object named "Main Camera", although no Camera is added to
		// it.
		startPage.audioListener = Add<AudioListener>("Main Camera");
		Fill(startPage);
	}

	static void SelectWorld() {
		// The three world selection markers start hidden.
		Hidden(Fill(Add<SelectGameWorld>("SelectGameWorld")), "selected_w1", "selected_w2", "selected_w3");
	}

	// ---------------------------------------------------------------- levels

	/// <summary>What every level holds: camera, player, canvas, audio and the Game.</summary>
	static Game Common() {
		Camera camera = Add<Camera>("Main Camera");
		camera.tag = "MainCamera";
		// The level camera sits at (0, 2, -10), nearer than the editor camera.
		camera.transform.position = new Vector3(0, 2, -10);
		AudioSource music = Add<AudioSource>("GameAudio");
		AudioSource effects = Add<AudioSource>("EffectsAudio");

		GameObject body = Obj("Body");
		body.tag = "Player";
		body.layer = 18;
		body.AddComponent<Rigidbody2D>();
		Collider<BoxCollider2D>(body, false);
		body.AddComponent<AudioListener>();
		PlayerController player = body.AddComponent<PlayerController>();
		player.animator = body.AddComponent<Animator>();
		// The ground mask holds only layer 10, which Level assigns to its ground.
		player.whatIsGround = 1 << 10;
		player.groundCheck = Obj("GroundCheck", body.transform).transform;
		// The ground check sits 0.9 units below the body's centre.
		player.groundCheck.localPosition = new Vector3(0, -0.9f, 0);
		Gun gun = body.AddComponent<Gun>();
		gun.playerController = player;
		gun.hatchet = Obj("Hatchet", body.transform, false);
		// The hatchet starts hidden, shares the bullet's "patron" tag and acts as a trigger.
		gun.hatchet.tag = "patron";
		Collider<BoxCollider2D>(gun.hatchet, true);
		GameObject bullet = Prefab("Bullet");
		bullet.tag = "patron";
		bullet.AddComponent<Rigidbody2D>();
		Collider<CircleCollider2D>(bullet, true);
		FireBallScript fireBall = bullet.AddComponent<FireBallScript>();
		fireBall.thisRenderer = bullet.AddComponent<SpriteRenderer>();
		// The fireball is kept unparented as the gun's ammunition prefab.
		gun.amm = Fill(fireBall).gameObject;
		// The stopper child shares the body's tag and layer but is only a trigger.
		GameObject stoper = Add<PlayerStoper>("PlayerStoper", body.transform).gameObject;
		stoper.tag = "Player";
		stoper.layer = 18;
		Collider<BoxCollider2D>(stoper, true);

		Transform canvas = Obj("Canvas").transform;
		canvas.gameObject.AddComponent<AppodealInit>();
		CanvasLoader loader = canvas.gameObject.AddComponent<CanvasLoader>();
		loader.playerController = player;
		loader.instructionsPanel = Fill(Add<InstructionsPanel>("InstructionsPanel", canvas, false)).gameObject;
		loader.PausePanel = Obj("PausePanel", canvas, false);
		loader.AreYouSureToExitPanel = Obj("AreYouSureToExitPanel", canvas, false);
		EndLevelPanel endLevel = Add<EndLevelPanel>("EndLevelPanel", canvas, false);
		endLevel.btn_continue = Obj("btn_continue", endLevel.transform, false);
		Add<Text>("Text", endLevel.btn_continue.transform);
		endLevel.losePanel = Obj("losePanel", endLevel.transform, false);
		endLevel.winPanel = Obj("winPanel", endLevel.transform, false);
		// audioSource stays null, and btn_restart starts hidden after Fill creates it.
		loader.EndLevelPanel = Hidden(Fill(endLevel, "audioSource"), "btn_restart").gameObject;
		Fill(loader);
		Fill(Add<MessageShower>("MessageShower", canvas));
		Add<OpenLevel>("OpenLevel", canvas);
		Fill(Add<AskMessageScript>("AskMessage", canvas));
		// These reads come after Fill(loader), so the player shares the loader's bars and buttons;
		// filling the player first would give it separate copies.
		player.healthBar = loader.healthBar;
		player.armorBar = loader.armorBar;
		player.heartValue = loader.heartValue;
		player.btn_jump = loader.btn_jump;
		// The jump button both fires the loader's jump handler on click and carries ButtonHold.
		Btn(loader.btn_jump.gameObject, loader.btn_Jump_In).gameObject.AddComponent<ButtonHold>();
		Fill(player);
		// As with the player, the gun's weapon icons and counters are the loader's own objects,
		// copied before Fill(gun).
		gun.w_hatchet = loader.w_hatchet;
		gun.w_pistol = loader.w_pistol;
		gun.w_m4 = loader.w_m4;
		gun.w_shotgun = loader.w_shotgun;
		gun.w_panel = loader.w_panel;
		gun.p_pistol = loader.p_pistol;
		gun.p_m4 = loader.p_m4;
		gun.p_shotgun = loader.p_shotgun;
		gun.patronsValue = loader.patronsValue;
		Fill(gun);

		// Game lives on the camera and is filled only after its panels and audio sources are
		// assigned.
		Game game = camera.gameObject.AddComponent<Game>();
		game.Player = body;
		game.ControllsPanel = loader.ControllsPanel;
		game.EndLevelPanel = loader.EndLevelPanel;
		game.PausePanel = loader.PausePanel;
		game.audioSource = music;
		game.effectsSource = effects;
		Fill(game);
		// newcam on the camera is given the body as the player to follow.
		camera.gameObject.AddComponent<newcam>().player = body;
		camera.gameObject.AddComponent<CameraShake>();
		Add<parentOfTriggers>("Triggers");
		Fill(Add<parentOfCharacters>("Characters"));
		return game;
	}

	static GameObject Hazard(string name, float x, float y, string tag = "Untagged") {
		// Hazards are root objects placed at (x, y, 0) with the given tag.
		GameObject go = Obj(name);
		go.transform.position = new Vector3(x, y, 0);
		go.tag = tag;
		return go;
	}

	static void Level() {
		Game game = Common();
		PlayerController player = game.Player.GetComponent<PlayerController>();
		GameObject ground = Hazard("Ground", 50, -0.5f, "tile");
		ground.layer = 10;
		// The ground is centred at x 50 and is 200 wide and 1 high, so it spans x -50 to 150 with
		// its top at y 0.
		Collider<BoxCollider2D>(ground, false).size = new Vector2(200, 1);
		foreach (string code in new[] { "start", "finish" }) {
			// The start trigger stands at x 2 and the finish at x 60, each named and coded by its
			// word and listed in game.createdTriggers.
			GameObject trigger = Hazard(code == "start" ? "StartTrigger" : "FinishTrigger", code == "start" ? 2 : 60, 0);
			Trigger t = trigger.AddComponent<Trigger>();
			t.Name = code;
			t.triggerCode = code;
			Collider<BoxCollider2D>(trigger, true);
			trigger.AddComponent<workTrigger>();
			game.createdTriggers.Add(trigger);
		}
		// The switcher's trigger box is 4 units square.
		Collider<BoxCollider2D>(Add<Switcher>("Switcher").gameObject, true, 4f);
		// Enemies, hazards and their shots sit on the layers that the player (18) stops touching
		// after a finish or a zombie's death.
		Add<Grid>("Grid");

		GameObject zombie = Hazard("Zombie", 10, 1, "zombie");
		Collider<BoxCollider2D>(zombie, false);
		ZombieController zc = zombie.AddComponent<ZombieController>();
		zc.anim = zombie.AddComponent<Animator>();
		zc.whatIsGround = 1 << 10;
		zc.groundCheck = Obj("GroundCheck", zombie.transform).transform;
		zc.groundCheck.localPosition = new Vector3(0, -0.9f, 0);
		zc.attacker = Add<ZombieAttacker>("ZombieAttacker", zombie.transform);
		zc.attacker.main = zc;
		Collider<BoxCollider2D>(zc.attacker.gameObject, true);
		zc.pitchecker = Add<ZombiePitchecker>("ZombiePitchecker", zombie.transform);
		zc.pitchecker.main = zc;
		// The pit checker sits ahead and below, at (-0.6, -1) from the zombie.
		zc.pitchecker.transform.localPosition = new Vector3(-0.6f, -1f, 0);
		ZombieStoper stoper = Add<ZombieStoper>("ZombieStoper", zombie.transform);
		stoper.main = zc;
		Collider<BoxCollider2D>(stoper.gameObject, true);
		// The layer is applied after Fill, so the children Fill creates also land on layer 15.
		OnLayer(Hidden(Fill(zc), "particleSys").gameObject, 15);

		GameObject turret = Hazard("Turret", 20, 1);
		Collider<BoxCollider2D>(turret, true);
		Turret tu = turret.AddComponent<Turret>();
		tu.anim = turret.AddComponent<Animator>();
		tu.fireball = Projectile<TurretFireBall>("TurretFireBall");
		OnLayer(Hidden(Fill(tu), "particleSys").gameObject, 16);
		// The fireball prefab is not a child of the turret, so it needs its own layer call.
		OnLayer(tu.fireball, 16);

		GameObject droneStart = Hazard("FlyDroneStart", 25, 1);
		Collider<BoxCollider2D>(droneStart, true);
		flyDronStartPos start = droneStart.AddComponent<flyDronStartPos>();
		GameObject drone = Prefab("FlyDrone");
		Collider<BoxCollider2D>(drone, true);
		FlyDrone fd = drone.AddComponent<FlyDrone>();
		fd.anim = drone.AddComponent<Animator>();
		fd.fireball = Projectile<fireballFlyDrone>("fireballFlyDrone");
		OnLayer(Hidden(Fill(fd), "damageParticleSystem").gameObject, 17);
		OnLayer(fd.fireball, 17);
		start.flyDronePrefab = drone;
		// The drone is spawned from a prefab held by the start point.
		Fill(start);

		GameObject bombObj = Hazard("Bomb", 30, 0.5f);
		Collider<BoxCollider2D>(bombObj, true);
		bomb b = bombObj.AddComponent<bomb>();
		// The bomb's attack collider is a circle trigger on a child.
		b.bAttackCollider = Collider<CircleCollider2D>(Add<bombAttacker>("BombAttacker", bombObj.transform).gameObject, true);
		OnLayer(Hidden(Fill(b), "bBoom", "bParSys").gameObject, 19);
		GameObject jBombObj = Hazard("JumpBomb", 33, 0.5f);
		Collider<BoxCollider2D>(jBombObj, true);
		jBomb jb = jBombObj.AddComponent<jBomb>();
		jBombPatr patr = Add<jBombPatr>("JumpBombPatron", jBombObj.transform);
		patr.speed = 2;
		patr.attackCollider = Collider<CircleCollider2D>(patr.gameObject, true);
		// The patron's attack collider starts disabled.
		patr.attackCollider.enabled = false;
		Hidden(Fill(patr), "lll", "patrParSys");
		jb.jBombPatr = patr.gameObject;
		// Layer 20 reaches the patron too, since it is a child of the jump bomb.
		OnLayer(Hidden(Fill(jb), "jBoom", "jShot").gameObject, 20);
		GameObject barrel = Hazard("Barrel", 36, 0.5f);
		Collider<BoxCollider2D>(barrel, true);
		Barrel ba = barrel.AddComponent<Barrel>();
		ba.attacker = Collider<CircleCollider2D>(Obj("BarrelAttacker", barrel.transform), true);
		OnLayer(Hidden(Fill(ba), "particleSystem").gameObject, 21);

		Collider<BoxCollider2D>(OnLayer(Hazard("SawStay", 40, 0.5f), 22), false).gameObject.AddComponent<SawStay>();
		SawLeftRight slr = Collider<BoxCollider2D>(OnLayer(Hazard("SawLeftRight", 43, 0.5f), 22), false).gameObject.AddComponent<SawLeftRight>();
		// This saw starts at x 43, between its end points at x 42 and x 46.
		slr.startPos = new Vector2(42, 0.5f);
		slr.endPos = new Vector2(46, 0.5f);
		Fill(slr);
		SawUpDown sud = Collider<BoxCollider2D>(OnLayer(Hazard("SawUpDown", 48, 0.5f), 22), false).gameObject.AddComponent<SawUpDown>();
		sud.startPos = new Vector2(48, 0.5f);
		// This saw moves vertically at x 48, from y 0.5 to y 4.
		sud.endPos = new Vector2(48, 4f);
		Fill(sud);
		Collider<BoxCollider2D>(OnLayer(Hazard("Paling", 50, 0.5f), 23), false).gameObject.AddComponent<Paling>();

		Platform platform = Collider<BoxCollider2D>(Hazard("Platform", 52, 2, "platform"), false).gameObject.AddComponent<Platform>();
		platform.startPos = new Vector3(52, 2, 0);
		// The platform runs along y 2 from x 52 to x 56.
		platform.endPos = new Vector3(56, 2, 0);
		GameObject playing = Hazard("PlatformPlaying", 0, 3, "platform");
		Collider<BoxCollider2D>(playing, false);
		playing.AddComponent<Item>();
		PlatformPlaying pp = playing.AddComponent<PlatformPlaying>();
		pp.player = player.gameObject;
		// PlatformPlaying stands at (0, 3), points at the player and loads the resources for level
		// 1.
		pp.LevelNumForLoadResources = 1;

		pickupType[] types = (pickupType[])Enum.GetValues(typeof(pickupType));
		for (int i = 0; i < types.Length; i++) {
			// One pickup is made per pickupType value, spaced one unit apart from x 5, so the
			// third stands at x 7.
			GameObject go = Hazard("Pickup_" + types[i], 5 + i, 0.5f);
			Collider<BoxCollider2D>(go, true);
			itemPickup pickup = go.AddComponent<itemPickup>();
			pickup.type = types[i];
			pickup.pistol = 10;
			pickup.m4 = 30;
			pickup.shotgun = 10;
			pickup.money = 10;
			// Each pickup shares the Game's monetValue.
			pickup.monetValue = game.monetValue;
			Fill(pickup);
		}
	}

	static GameObject Projectile<T>(string name) where T : Component {
		GameObject go = Prefab(name);
		go.AddComponent<Rigidbody2D>();
		// Projectile prefabs get physics and a circle trigger before their script is added.
		Collider<CircleCollider2D>(go, true);
		go.AddComponent<T>();
		return go;
	}

	static void GameScene() {
		// GameScene holds only the common parts plus a Map, with no ground, triggers or hazards.
		Common();
		Add<GameNameSpace.Map>("Map");
	}
}
