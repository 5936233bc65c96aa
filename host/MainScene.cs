using System.Reflection;
using UnityEngine;

// The Main scene as its inspector sets it up: a GameObject for each component it holds.
static class MainScene
{
	public static void Build()
	{
		new GameObject("LocalNotifications").AddComponent<LocalNotifications>();

		GameObject sdk = new GameObject("SDK managers");
		sdk.AddComponent<FAAManager>();
		sdk.AddComponent<SocialGamingManager>();
		sdk.AddComponent<AMAManager>();
		sdk.AddComponent<VGLManager>();
		sdk.AddComponent<TJManager>();
		sdk.AddComponent<CBManager>();
		sdk.AddComponent<Common.UAdsManager>();

		// The layout is 1024 units high (origin at the centre) and as wide as the screen's aspect
		// gives; the reference camera and each renderer's camera see it so.
		Camera referenceCamera = new GameObject("ReferenceCamera").AddComponent<Camera>();
		referenceCamera.orthographic = true;
		referenceCamera.orthographicSize = 512;

		GameObject game = new GameObject("Game");
		Music music = new GameObject("Music").AddComponent<Music>();
		music.clips = Clips(120f, "music1", "music2", "music3");
		Sfx sfx = new GameObject("Sfx").AddComponent<Sfx>();
		sfx.clips = Clips(1f, "InCorrect1", "PuzzleComplete2", "ballRattle", "ballWhoosh", "coinAward", "fanfare1", "fanfare2", "fanfare3",
			"knobTurn", "questprogress", "select", "selectletter", "tilePing", "tokenAward", "whoosh", "xbutton", "zoom",
			"nut_pickup1", "nut_pickup2", "nut_pickup3", "nut_pickup4");

		// The two sprites FrontEnd clones; each one's parent holds its clones.
		SpriteExample sprites = game.AddComponent<SpriteExample>();
		sprites.MainAtlasSpriteToClone = Sprite("MapIcons");
		sprites.TitleSpriteToClone = Sprite("Tiles");

		game.AddComponent<Main>();
		game.AddComponent<FrontEnd>();
		game.AddComponent<Grid>();
		game.AddComponent<Popup>();
		game.AddComponent<Popup2>();
		game.AddComponent<Info>();
		game.AddComponent<Titles>();
		game.AddComponent<Tutorials>();
		game.AddComponent<TextDataCreator>();
		game.AddComponent<Achievements>();
		game.AddComponent<Quests>();
		game.AddComponent<Exchange>();
		game.AddComponent<Touch_gestures>();
		game.AddComponent<RateThisApp>();
		game.AddComponent<FacebookWBCW>();
		game.AddComponent<Twitter>().twitterConfig = new Twitter.Config { key = "YOUR_TWITTER_KEY", secret = "YOUR_TWITTER_SECRET" };
		BannerAds banners = game.AddComponent<BannerAds>();
		banners.iOS = new BannerAds.Settings { FB_placement_id = "YOUR_FB_IOS_PLACEMENT_ID" };
		banners.android = new BannerAds.Settings { FB_placement_id = "YOUR_FB_ANDROID_PLACEMENT_ID" };
		banners.amazon = new BannerAds.Settings { FB_placement_id = "YOUR_FB_AMAZON_PLACEMENT_ID" };
		game.AddComponent<InterstitialCascade>();
		game.AddComponent<VideoAdCascade>();
		TapjoyAssistant tapjoy = game.AddComponent<TapjoyAssistant>();
		typeof(TapjoyAssistant).GetField("placements", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tapjoy, new string[] { "rewarded ad", "offerwall" });
		game.AddComponent<NativeMessageHandler>();
		game.AddComponent<AndroidQuit>();
		game.AddComponent<AddGoogleItems>();

		Example example = game.AddComponent<Example>();
		example.referenceCamera = referenceCamera;
		example.backgroundSolidRenderer = Renderer("backgroundSolid", false, 0);
		example.lisamosaicBlendRenderer = Renderer("lisamosaicBlend", false, 1);
		example.mainBlendRenderer = Renderer("mainBlend", false, 2);
		example.gridBlendRenderer = Renderer("gridBlend", false, 3);
		example.gridFontRenderer = Renderer("gridFont", true, 4);
		example.fontRenderer = Renderer("font", true, 5);
		example.popupBlendRenderer = Renderer("popupBlend", false, 6);
		example.popupTrophyRenderer = Renderer("popupTrophy", false, 7);
		example.popupFontRenderer = Renderer("popupFont", true, 8);
		example.fadeBlendRenderer = Renderer("fadeBlend", false, 9);
		example.root = new GameObject("NuiRoot").AddComponent<NuiRoot>();
		// The map's title box is drawn 1.2 times larger than its layout and 80 units (half of Grid's
		// 192-unit box offset, at that scale) lower: where Grid's map and title-box hit tests take it.
		foreach (NuiControlRenderer grid in new[] { example.gridBlendRenderer, example.gridFontRenderer })
		{
			grid.m_RenderingCamera.GetComponent<Camera>().orthographicSize = 512f / 1.2f;
			grid.m_RenderingCamera.transform.position = new Vector3(0f, 80f, 0f);
		}
	}

	// A control renderer with its camera as a child, drawing the atlas or font sheet of that name
	// from Resources/Nui; a higher depth draws on top.
	static NuiControlRenderer Renderer(string name, bool isFont, int depth)
	{
		NuiCompositeTextureAsset asset;
		if (isFont)
			asset = Engine.CreateAsset<NuiFontSheetAsset>(a => { a.m_LoadFromResources = true; a.m_MaterialResource = "Nui/" + name; a.m_TextAssetResource = "Nui/" + name + ".fontsheet"; });
		else
			asset = Engine.CreateAsset<NuiTextureAtlasAsset>(a => { a.m_LoadFromResources = true; a.m_MaterialResource = "Nui/" + name; a.m_TextAssetResource = "Nui/" + name + ".atlas"; });
		GameObject go = new GameObject(name + "Renderer");
		GameObject cameraObject = new GameObject(name + "Camera");
		cameraObject.transform.parent = go.transform;
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 512;
		camera.depth = depth;
		NuiControlRenderer renderer = go.AddComponent<NuiControlRenderer>();
		renderer.compoundTexture = asset;
		renderer.m_RenderingCamera = cameraObject.AddComponent<NuiCamera>();
		return renderer;
	}

	static SuSprite Sprite(string parentName)
	{
		GameObject parent = new GameObject(parentName);
		GameObject template = new GameObject(parentName + "Template");
		template.transform.parent = parent.transform;
		return template.AddComponent<SuSprite>();
	}

	// Silent clips of the names the game plays.
	static ObjectListAsset Clips(float seconds, params string[] names)
	{
		ObjectListAsset list = ScriptableObject.CreateInstance<ObjectListAsset>();
		list.objects = new Object[names.Length];
		for (int i = 0; i < names.Length; i++)
			list.objects[i] = AudioClip.Create(names[i], (int)(seconds * 22050), 1, 22050, false);
		return list;
	}
}
