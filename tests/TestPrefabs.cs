/*
 * Builds the prefab set and registers each prefab with Resources under its name. Register must run
 * before any screen loads a prefab. Helpers make children, GUITextures and buttons. Each button
 * gets the next place in a grid so that taps land on one button. Lobby, Windows and Play each fill
 * in the fields of the components that the game's code and the tests read.
 */
using UnityEngine;

/// <summary>
/// The plain objects that the game's screens look up: every prefab the code loads by name, registered
/// with the stand-in's Resources, and the GamePlay scene's camera. No art: textures and sounds are left
/// empty. Buttons get their own places on the screen, so a tap hits one button. The scenes' root objects
/// are the host example's.
/// </summary>
static class TestPrefabs
{
	/// <summary>
	/// The number of the last button placed. Register sets it back to 0, and MakeButton increments
	/// it before use, so the first button takes slot 1.
	/// </summary>
	static int s_Slot;

	static GameObject Prefab(string name)
	{
		// Resources.Register marks a GameObject as an asset, so this object stays outside the
		// scene as a prefab.
		GameObject go = new GameObject(name);
		Resources.Register(name, go);
		return go;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static T Comp<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	static GUITexture Tex(GameObject go)
	{
		// A 30 by 30 pixel texture centred on the object's position, with RecalcToScreenSize added
		// beside it.
		GUITexture tex = go.AddComponent<GUITexture>();
		tex.pixelInset = new Rect(-15, -15, 30, 30);
		go.AddComponent<RecalcToScreenSize>();
		return tex;
	}

	/// <summary>A MyExButton on go, with its textures and text.</summary>
	static GameObject MakeButton(GameObject go)
	{
		s_Slot++;
		// The grid has 10 columns 0.09 apart from x 0.05, and 7 rows 0.09 apart from y 0.3. Slot 1
		// is at (0.14, 0.3) and slot 12 at (0.23, 0.39). Places repeat after 70 slots, and
		// Register makes 49 buttons.
		go.transform.position = new Vector3(0.05f + (s_Slot % 10) * 0.09f, 0.3f + (s_Slot / 10 % 7) * 0.09f, 0);
		GUITexture tex = Tex(go);
		GUITexture upper = Tex(Child(go, "Upper"));
		GUITexture extra = Tex(Child(go, "Extra"));
		// The Extra image starts hidden. The button, its Upper child and its Extra child each get
		// their own texture.
		extra.gameObject.SetActive(false);
		GUIText text = Comp<GUIText>(go, "Text");
		MyExButton b = go.AddComponent<MyExButton>();
		b.m_TexButton = tex;
		b.m_TexButtonUpper = upper;
		b.m_ImgExtra = extra;
		b.m_Text = text;
		return go;
	}

	/// <summary>
	/// Button makes a named child and turns it into a button. ButtonTex returns that button's main
	/// GUITexture instead of its object.
	/// </summary>
	static GameObject Button(GameObject parent, string name) { return MakeButton(Child(parent, name)); }
	static GUITexture ButtonTex(GameObject parent, string name) { return Button(parent, name).GetComponent<GUITexture>(); }
	static GUIText Text(GameObject parent, string name) { return Comp<GUIText>(parent, name); }

	/// <summary>Registers every prefab the game loads.</summary>
	public static void Register()
	{
		// Resetting the slot gives every run the same places. The call order of Lobby, Windows and
		// Play fixes which button gets which place.
		s_Slot = 0;
		Lobby();
		Windows();
		Play();
	}

	static void Lobby()
	{
		Prefab("BgLobby").AddComponent<BgLobby>();
		Prefab("MySky4");
		Prefab("UIDoor").AddComponent<UIDoor>();
		Prefab("StarMinus").AddComponent<StarMinus>();
		Prefab("PlayTemp");
		// One empty model prefab for each player kind and each valcan kind, named with its index.
		for (int n = 0; n < GameFly.m_MaxPlayerKind; n++)
		{
			Prefab("PlayerModel" + n);
		}
		for (int n = 0; n < GameFly.m_MaxValcanKind; n++)
		{
			Prefab("ValcanModel" + n);
		}
		// Bare button prefabs. LobbyTests finds the map's stage buttons as clones of
		// ButtonMapSelect.
		MakeButton(Prefab("ButtonSub0"));
		MakeButton(Prefab("ButtonMapSelect"));

		GameObject p = Prefab("AppearButton");
		p.AddComponent<AppearButton>().m_Texture = Comp<GUITexture>(p, "Texture");

		p = Prefab("UITitleInfo");
		UITitleInfo title = p.AddComponent<UITitleInfo>();
		title.m_BarTop = Child(p, "BarTop");
		title.m_BtnGamePlay = Button(p, "BtnGamePlay");
		title.m_BtnMainWeapon = Button(p, "BtnMainWeapon");
		title.m_BtnValcanWeapon = Button(p, "BtnValcanWeapon");
		title.m_BtnShop = Button(p, "BtnShop");
		title.m_BtnSetup = Button(p, "BtnSetup");
		title.m_BtnMyInfo = Button(p, "BtnMyInfo");
		title.m_BtnPlusRuby = Button(p, "BtnPlusRuby");
		title.m_TextRuby = Text(p, "TextRuby");
		title.m_TextGold = Text(p, "TextGold");
		title.m_TextStar = Text(p, "TextStar");
		title.m_TextFreeCharge = Text(p, "TextFreeCharge");
		title.m_GImgStar = Comp<GUITexture>(p, "ImgStar");

		p = Prefab("PlayerInfoWindow");
		PlayerInfoWindow info = p.AddComponent<PlayerInfoWindow>();
		info.m_Window = Comp<GUITexture>(p, "Window");
		info.m_TextTitle1 = Text(p, "Title1");
		info.m_TextTitle2 = Text(p, "Title2");
		info.m_TextTitle3 = Text(p, "Title3");
		info.m_TextInfo1 = Text(p, "Info1");
		info.m_TextInfo2 = Text(p, "Info2");
		info.m_TextInfo3 = Text(p, "Info3");
		// The third info line blinks.
		info.m_TextInfo3.gameObject.AddComponent<MyTextBlink>();

		p = Prefab("UIMainWeapon");
		UIMainWeapon main = p.AddComponent<UIMainWeapon>();
		main.m_BarBottom = Child(p, "BarBottom");
		main.m_ModelGroup = Child(p, "ModelGroup");
		// The sub group is nested inside the model group, not under the screen's root.
		main.m_ModelGroupSub = Child(main.m_ModelGroup, "ModelGroupSub");
		main.m_BtnBuy = Button(p, "BtnBuy");
		main.m_TextName = Text(p, "TextName");

		p = Prefab("UIValcanWeapon");
		UIValcanWeapon valcan = p.AddComponent<UIValcanWeapon>();
		valcan.m_BarBottom = Child(p, "BarBottom");
		valcan.m_ModelGroup = Child(p, "ModelGroup");
		valcan.m_ModelGroupSub = Child(valcan.m_ModelGroup, "ModelGroupSub");
		valcan.m_BtnBuy = Button(p, "BtnBuy");
		valcan.m_TextName = Text(p, "TextName");

		p = Prefab("MapSelect");
		MapSelect map = p.AddComponent<MapSelect>();
		map.m_BtnToHome = Button(p, "BtnToHome");
		map.m_LineH = Child(p, "LineH");
		map.m_LineV = Child(p, "LineV");
		map.m_MapSelectImg = Child(p, "MapSelectImg");
	}

	static void Windows()
	{
		// Both boxes get a yes button. Only MsgBox gets a no button, so MsgBoxOk offers one
		// answer.
		foreach (string name in new[] { "MsgBox", "MsgBoxOk" })
		{
			GameObject p = Prefab(name);
			MsgboxYesNo box = p.AddComponent<MsgboxYesNo>();
			box.m_BtnYes = ButtonTex(p, "BtnYes");
			if (name == "MsgBox")
			{
				box.m_BtnNo = ButtonTex(p, "BtnNo");
			}
		}

		GameObject s = Prefab("UIShop");
		UIShop shop = s.AddComponent<UIShop>();
		shop.m_Etc = Child(s, "Etc");
		shop.m_Window1 = Child(s, "Window1");
		shop.m_BtnClose = ButtonTex(s, "BtnClose");
		shop.m_ImgItemStar = Child(s, "ImgItemStar");
		shop.m_BtnTabRuby = Button(s, "BtnTabRuby");
		shop.m_BtnTabGold = Button(s, "BtnTabGold");
		shop.m_BtnTabStar = Button(s, "BtnTabStar");
		// Each tab's buttons sit under their own group. LobbyTests tells which tab is open by the
		// groups' activeSelf.
		shop.m_GroupRuby = Child(s, "GroupRuby");
		shop.m_GroupGold = Child(s, "GroupGold");
		shop.m_GroupStar = Child(s, "GroupStar");
		shop.m_BtnRuby1 = Button(shop.m_GroupRuby, "BtnRuby1");
		shop.m_BtnRuby2 = Button(shop.m_GroupRuby, "BtnRuby2");
		shop.m_BtnRuby3 = Button(shop.m_GroupRuby, "BtnRuby3");
		shop.m_BtnRuby4 = Button(shop.m_GroupRuby, "BtnRuby4");
		shop.m_BtnRuby5 = Button(shop.m_GroupRuby, "BtnRuby5");
		shop.m_BtnGold1 = Button(shop.m_GroupGold, "BtnGold1");
		shop.m_BtnGold2 = Button(shop.m_GroupGold, "BtnGold2");
		shop.m_BtnGold3 = Button(shop.m_GroupGold, "BtnGold3");
		shop.m_BtnGold4 = Button(shop.m_GroupGold, "BtnGold4");
		shop.m_BtnGold5 = Button(shop.m_GroupGold, "BtnGold5");
		shop.m_BtnStar1 = Button(shop.m_GroupStar, "BtnStar1");
		shop.m_BtnStar2 = Button(shop.m_GroupStar, "BtnStar2");
		shop.m_BtnStar3 = Button(shop.m_GroupStar, "BtnStar3");
		shop.m_BtnStar4 = Button(shop.m_GroupStar, "BtnStar4");
		shop.m_BtnStar5 = Button(shop.m_GroupStar, "BtnStar5");

		s = Prefab("UISetup");
		UISetup setup = s.AddComponent<UISetup>();
		setup.m_BtnMusic = ButtonTex(s, "BtnMusic");
		setup.m_BtnWav = ButtonTex(s, "BtnWav");
		setup.m_BtnVibrate = ButtonTex(s, "BtnVibrate");
		setup.m_BtnNotify = ButtonTex(s, "BtnNotify");
		setup.m_BtnHelp = ButtonTex(s, "BtnHelp");
		setup.m_BtnLangKor = ButtonTex(s, "BtnLangKor");
		setup.m_BtnLangEng = ButtonTex(s, "BtnLangEng");
		setup.m_CheckMusic = Comp<GUITexture>(s, "CheckMusic");
		setup.m_CheckWav = Comp<GUITexture>(s, "CheckWav");
		setup.m_CheckVibrate = Comp<GUITexture>(s, "CheckVibrate");
		setup.m_CheckNotify = Comp<GUITexture>(s, "CheckNotify");
		setup.m_CheckHelp = Comp<GUITexture>(s, "CheckHelp");
		setup.m_CheckLangKor = Comp<GUITexture>(s, "CheckLangKor");
		setup.m_CheckLangEng = Comp<GUITexture>(s, "CheckLangEng");
		setup.m_BtnClose = Button(s, "BtnClose");
		setup.m_Etc = Child(s, "Etc");
		setup.m_Window1 = Child(s, "Window1");

		s = Prefab("UIMyInfo");
		UIMyInfo my = s.AddComponent<UIMyInfo>();
		my.m_BtnClose = Button(s, "BtnClose");
		my.m_BtnLogout = Button(s, "BtnLogout");
		my.m_BtnUnregist = Button(s, "BtnUnregist");
		my.m_BtnServerDataRepair = Button(s, "BtnServerDataRepair");
		my.m_Etc = Child(s, "Etc");
		my.m_Window1 = Child(s, "Window1");

		// The score window carries an AudioSource and also a PopWindow with its own Etc and window
		// children.
		s = Prefab("GameScore");
		s.AddComponent<AudioSource>();
		GameScore score = s.AddComponent<GameScore>();
		score.m_BtnClose = Button(s, "BtnClose");
		score.m_BtnPlayNext = Button(s, "BtnPlayNext");
		score.m_BtnPlayRetry = Button(s, "BtnPlayRetry");
		score.m_BgBlack = Child(s, "BgBlack");
		score.m_BgWindow = Child(s, "BgWindow");
		PopWindow pop = s.AddComponent<PopWindow>();
		pop.m_Etc = Child(s, "PopEtc");
		pop.m_Window1 = Child(s, "PopWindow1");
		s = Prefab("GameScoreWin");
		s.AddComponent<GameScoreWin>().m_Tex = Comp<GUITexture>(s, "Tex");
		// The lose screen is an empty object with no component.
		Prefab("GameScoreLose");
		s = Prefab("GameEnding");
		GameEnding ending = s.AddComponent<GameEnding>();
		ending.m_Tex = Comp<GUITexture>(s, "Tex");
		ending.m_BgImage = Comp<GUITexture>(s, "BgImage");

		s = Prefab("Glass0");
		Glass glass = s.AddComponent<Glass>();
		// GameFlyTests sets m_TexGlass on this prefab to null to check that the red screen still
		// fades without it.
		glass.m_TexGlass = Comp<GUITexture>(s, "TexGlass");
		glass.m_TexRedScr = Comp<GUITexture>(s, "TexRedScr");
	}

	/// <summary>The GameFly prefab with the player, enemies, shots, map, mission bar and play HUD it uses.</summary>
	static void Play()
	{
		GameObject g = Prefab("GameFly");
		GameFly fly = g.AddComponent<GameFly>();
		// Nineteen sound slots, all left empty.
		fly.m_Wavs = new AudioClip[19];
		fly.m_BulletEffect = new[] { Prefab("test/BulletEffect") };
		fly.m_PrefabMaps = new[] { Prefab("test/Map") };
		fly.m_PrefabMaps[0].AddComponent<Map>();

		GameObject coin = Prefab("test/ItemGold");
		coin.AddComponent<EffCoin>().m_Model = Child(coin, "Model");
		fly.m_GetItemGold = coin;
		GameObject item = Prefab("test/PowerItem");
		item.AddComponent<PowerItem>().m_Model = Child(item, "Model");
		fly.m_PrefabPowerItemPower = item;

		GameObject eff = Prefab("test/EffDestroy");
		// Three enemy sizes with energy 100, 300 and 600. The boss is a heavy enemy with 2000. All
		// share one destroy effect.
		fly.m_PrefabEnemies = new[] { Enemy("test/EnemyLight", EnemySize.LightSize, 100, eff), Enemy("test/EnemyMedium", EnemySize.MediumSize, 300, eff), Enemy("test/EnemyHeavy", EnemySize.HeavySize, 600, eff) };
		fly.m_PrefabBoss = Enemy("test/Boss", EnemySize.HeavySize, 2000, eff);

		fly.m_PrefabBullet = Prefab("test/Bullet");
		fly.m_PrefabBullet.AddComponent<Bullet>();
		fly.m_PrefabValcanBullets = new GameObject[GameFly.m_MaxValcanKind];
		for (int n = 0; n < fly.m_PrefabValcanBullets.Length; n++)
		{
			GameObject b = Prefab("test/ValcanBullet" + n);
			b.AddComponent<LineRenderer>();
			// Prefab n gets ValcanKind n + 1, so index 0 is kind 1 and no bullet has kind 0.
			b.AddComponent<Bullet>().m_ValcanKind = (ValcanKind)(n + 1);
			fly.m_PrefabValcanBullets[n] = b;
		}
		fly.m_PrefabMissile = Prefab("test/Missile");
		fly.m_PrefabMissile.AddComponent<Missile>();

		GameObject bar = Prefab("test/MissionBar");
		MissionBar mission = bar.AddComponent<MissionBar>();
		mission.m_Etc = Child(bar, "Etc");
		mission.m_Bg = Comp<GUITexture>(bar, "Bg");
		mission.m_TextTitle = Text(bar, "TextTitle");
		mission.m_TextCount = Text(bar, "TextCount");
		fly.m_PrefabMissionBar = bar;

		// The HUD is a child of the GameFly prefab, so each clone carries its own mission text,
		// which MissionText reads.
		fly.m_PlayUI = Child(g, "PlayUI");
		fly.m_TextMissionValue = Text(fly.m_PlayUI, "TextMissionValue");
		GameObject gage = Child(fly.m_PlayUI, "PlayerGage");
		fly.m_PlayerGage = gage.AddComponent<PlayerGage>();
		fly.m_PlayerGage.m_Model = Child(gage, "Model");
		// The gauge model gets a Renderer before MyTextureAnimate is added next to it.
		fly.m_PlayerGage.m_Model.AddComponent<Renderer>();
		fly.m_PlayerGage.m_Model.AddComponent<MyTextureAnimate>();
		fly.m_PlayerGage.m_ModelAttack = Child(gage, "ModelAttack");

		fly.m_PrefabPlayers = new GameObject[GameFly.m_MaxPlayerKind];
		for (int n = 0; n < fly.m_PrefabPlayers.Length; n++)
		{
			// Prefabs named test/Player0 and onward. GameFlyTests changes test/Player0's energy.
			fly.m_PrefabPlayers[n] = Player("test/Player" + n, eff);
		}
	}

	static GameObject Enemy(string name, EnemySize size, float energy, GameObject eff)
	{
		GameObject p = Prefab(name);
		Enemy e = p.AddComponent<Enemy>();
		e.m_EnemySize = size;
		e.m_Energy = energy;
		// Each enemy has a nested chain Model, ModelSub, ModelSubSub and ModelReal, one child
		// inside the next.
		e.m_Model = Child(p, "Model");
		e.m_ModelSub = Child(e.m_Model, "ModelSub");
		e.m_ModelSubSub = Child(e.m_ModelSub, "ModelSubSub");
		e.m_ModelReal = Child(e.m_ModelSubSub, "ModelReal");
		e.m_EffDestroy = eff;
		return p;
	}

	static GameObject Player(string name, GameObject eff)
	{
		GameObject p = Prefab(name);
		p.AddComponent<AudioSource>();
		Player player = p.AddComponent<Player>();
		player.m_Model = Child(p, "Model");
		player.m_ModelSub = Child(player.m_Model, "ModelSub");
		player.m_ModelGunLeft = Child(p, "GunLeft");
		// The two guns mirror each other at x -3 and 3, with the same y of -2 and z of 4. Each has
		// its own flare and bullet position.
		player.m_ModelGunLeft.transform.localPosition = new Vector3(-3, -2, 4);
		player.m_ModelGunLeftSub = Child(player.m_ModelGunLeft, "Sub");
		player.m_ModelGunRight = Child(p, "GunRight");
		player.m_ModelGunRight.transform.localPosition = new Vector3(3, -2, 4);
		player.m_ModelGunRightSub = Child(player.m_ModelGunRight, "Sub");
		player.m_GunFlareLeft = Flare(player.m_ModelGunLeft);
		player.m_GunFlareRight = Flare(player.m_ModelGunRight);
		player.m_BulletPosLeft = Child(player.m_ModelGunLeft, "BulletPos");
		player.m_BulletPosRight = Child(player.m_ModelGunRight, "BulletPos");
		player.m_ValcanGroup = Child(p, "ValcanGroup");
		// Comp returns the Valcan component, and the player keeps that component's object.
		player.m_ValcanLeft = Comp<Valcan>(player.m_ValcanGroup, "ValcanLeft").gameObject;
		player.m_ValcanRight = Comp<Valcan>(player.m_ValcanGroup, "ValcanRight").gameObject;
		player.m_EffDestroy = eff;
		return p;
	}

	static GameObject Flare(GameObject gun)
	{
		// A flare is made of Flare, a Scale child and a Plane with a Renderer under it. The
		// flare's own object is returned.
		GunFlare flare = Comp<GunFlare>(gun, "Flare");
		flare.m_ScaleGameObject = Child(flare.gameObject, "Scale");
		flare.m_Plane = Child(flare.m_ScaleGameObject, "Plane");
		flare.m_Plane.AddComponent<Renderer>();
		return flare.gameObject;
	}
}
