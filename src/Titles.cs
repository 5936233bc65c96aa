/*
 * Builds and runs a puzzle-select title box and a separate puzzle title label in the Nui
 * interface. CreateTitles must run first: it builds every widget hidden. SwitchOnTitleBox then
 * fills the box for the first valid grid, fades that layout's tiles, and places the box at ±700 so
 * that Update can slide it toward the aim coordinates each frame. The play and close buttons hide
 * the box again and record when that happened. The static comp property returns the instance
 * stored in Awake.
 */
using UnityEngine;

public class Titles : MonoBehaviour {
	public struct Title {
		public NuiText label;
	}

	public Title puzzleTitle;
	/// <summary>
	/// Time.time when the box was last hidden by dismissPuzzleSelectBox or either button.
	/// </summary>
	public float titleboxdismissedtime;
	/// <summary>
	/// Target local position, set by SwitchOnTitleBox, that Update eases the container toward.
	/// </summary>
	public float titleboxaimXco;
	public float titleboxaimYco;
	public NuiContainer titleboxContainer;
	NuiPicture titleboxbackground;
	NuiPicture titleboxfanfare;
	NuiFlowingText titleboxTitle;
	NuiText titleboxDifficulty;
	NuiText titleboxnametext;
	public NuiButton titleboxxButton;
	public NuiButton titleboxtickButton;
	NuiMultiPicture titleboxTLicon;
	NuiText titleboxCost;
	Color headingCol;
	/// <summary>
	/// Vertical shift derived from the aspect ratio in CreateTitles and reused by updateGridTitles
	/// to place the label.
	/// </summary>
	float TitlesBoxOffset;
	
	// Use this for initialization
	void Awake() {
		// Stored in Awake so that comp already returns this instance when other components run
		// their Start.
		m_component = this;
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Horizontal easing and the fanfare spin only run while the box is shown, but the vertical
		// easing below runs every frame.
		if (!titleboxContainer.hidden) {
			titleboxfanfare.localRotation += Time.deltaTime*3.0f;
			// Moves a quarter of the remaining distance each frame: from 700 toward an aim of 60,
			// the gap is 640, the step is 160 and x becomes 540. Once the step is under one unit
			// either way, x snaps exactly to the aim.
			float horzmoveamount = titleboxContainer.localPositionX - titleboxaimXco;
			horzmoveamount *= 0.25f;
			if (horzmoveamount < 1.0f && horzmoveamount > -1.0f) {
				titleboxContainer.localPositionX = titleboxaimXco;
			}
			else {
				if (horzmoveamount < 1.0f && horzmoveamount > 0.0f) {
					horzmoveamount = 1.0f;
				}
				if (horzmoveamount > -1.0f && horzmoveamount < 0.0f) {
					horzmoveamount = 1.0f;
				}
				titleboxContainer.localPositionX -= horzmoveamount;
				// Called after each easing step but not on the frame that snaps to the aim.
				FrontEnd.comp.TranslateTileCoordstoScreenSpace();
			}
		}
		// Uses the same quarter-step-and-snap rule as the horizontal case. SwitchOnTitleBox sets Y
		// straight to the aim, so this usually has nothing to do.
		float vertmoveamount = titleboxContainer.localPositionY - titleboxaimYco;
		vertmoveamount *= 0.25f;
		if (vertmoveamount < 1.0f && vertmoveamount > -1.0f) {
			titleboxContainer.localPositionY = titleboxaimYco;
		}
		else {
			if (vertmoveamount < 1.0f && vertmoveamount > 0.0f) {
				vertmoveamount = 1.0f;
			}
			if (vertmoveamount > -1.0f && vertmoveamount < 0.0f) {
				vertmoveamount = 1.0f;
			}
			titleboxContainer.localPositionY -= vertmoveamount;
		}
	}
	
	public void CreateTitles(NuiRoot root, NuiControlRenderer fontRenderer) {
		int ndepthlayer = 11;
		
		Grid.SetupColourSwatches();
		// Zero when the two aspect ratios match. For example, a real ratio of 0.5 against a camera
		// aspect of 0.75 gives 300 × (1 − 0.667) = 100.
		TitlesBoxOffset = 300.0f*(1.0f - (Example.comp.realAspectRatio/Example.comp.referenceCamera.aspect));
		
		Vector2 titlesPos;
		
		float siz = 0.45f;
		titlesPos.x = 0;
		titlesPos.y = 25;		
		// The label starts at 430 plus the offset; updateGridTitles later moves it to −388 plus
		// the offset.
		titlesPos.y = 405 + TitlesBoxOffset + 25;
		
		Grid.SetupColourSwatches();
		ndepthlayer = 0;
		puzzleTitle.label = NuiText.Create("label", fontRenderer, titlesPos, string.Empty, siz, Grid.cluetextcol, ndepthlayer);
		puzzleTitle.label.parent = root;
		puzzleTitle.label.hiddenRecursive = true;
		
		Grid.SetupColourSwatches();
		headingCol = Grid.popuptextcol;
		
		//titlebox
		titleboxContainer = NuiContainer.Create("titleboxContainer", new Vector2(60.0f, -320.0f));
		titleboxContainer.parent = root; 
		
		ndepthlayer = 6;
		titleboxbackground = NuiPicture.Create("titleboxbackground", Example.comp.gridBlendRenderer, new Vector2(0.0f, -6.0f), "Box_Menu_An.png", 0.0f);
		titleboxbackground.scale = new Vector2(0.8f, 0.8f);
		titleboxbackground.parent = titleboxContainer;
		
		// The fanfare is drawn half transparent and rotated continuously by Update.
		titleboxfanfare = NuiPicture.Create("titleboxfanfare", Example.comp.gridBlendRenderer, new Vector2(0.0f, 0.0f), "Fanfare_Bn.png", 0.0f);
		titleboxfanfare.scale = new Vector2(1.5f, 1.5f);
		Color alphacol = Color.white;
		alphacol.a = 0.5f;
		titleboxfanfare.colour = alphacol;
		titleboxfanfare.parent = titleboxContainer;



		ndepthlayer = 6;
		titleboxTitle = NuiFlowingText.Create("titleboxTitle", Example.comp.gridFontRenderer, new Vector2(0.0f,-306.0f), 400, Dravevia.TextHandler.GetString("newpuzzleMess"), 0.45f, Color.white, 0.0f);
		titleboxTitle.parent = titleboxContainer;
		titleboxTitle.lineSpacingScale = 0.75f;



		siz = 0.45f;
		titleboxnametext = NuiText.Create("titleboxnametext", Example.comp.gridFontRenderer, new Vector2(0.0f, 246.0f), "puzzle name", siz, Color.white, 0.0f);
		titleboxnametext.parent = titleboxContainer;

		titleboxDifficulty = NuiText.Create("titleboxDifficulty", Example.comp.gridFontRenderer, new Vector2(0.0f, 198.0f), Dravevia.TextHandler.GetString("easyMess"), 0.35f, Color.grey, 0.0f);
		titleboxDifficulty.parent = titleboxContainer;

		titleboxxButton = NuiButton.Create("titleboxxButton", Example.comp.gridBlendRenderer, new Vector2(220.0f, 244.0f), "Button_Close_An.png", "Button_Close_Ap.png", 0.0f);
		titleboxxButton.parent = titleboxContainer;
		// The touch handlers ignore their arguments and only forward to the press methods.
		titleboxxButton.onTouchEnded += (a, b) => { TitleBoxXButtonPressed(); };

		// Four textures, chosen by index 0–3 from headingtype in SwitchOnTitleBox.
		string[] iconpictures = { "Icon_PuzzleProgress_Al.png", "Icon_PuzzleProgress_Ao.png", "Icon_PuzzleProgress_Acs.png", "Icon_PuzzleProgress_Ap.png" };
		titleboxTLicon = NuiMultiPicture.Create("titleboxTLicon", Example.comp.gridBlendRenderer, new Vector2(-220.0f, 244.0f), iconpictures, 0.0f);
		titleboxTLicon.parent = titleboxContainer;
		
		titleboxtickButton = NuiButton.Create("titleboxtickButton", Example.comp.gridBlendRenderer, new Vector2(0.0f, -190.0f), "Button_Continue_An.png", "Button_Continue_An.png", 0.0f);
		titleboxtickButton.parent = titleboxContainer;
		titleboxtickButton.scale = new Vector2(1.4f, 1.4f);
		titleboxtickButton.onTouchEnded += (a, b) => { TitleBoxPlayButtonPressed(); };

		siz = 0.45f;
		float cap = 0.475f;
		titleboxCost = NuiText.Create("titleboxCost", Example.comp.gridFontRenderer, new Vector2(0.0f, -184.0f), Dravevia.TextHandler.GetString("costMess"), cap, headingCol, 0.0f);
		titleboxCost.parent = titleboxContainer;
		// Portuguese cost text sits 6 units lower than in other languages.
		if (Example.GetLanguageEnum() == Example.lang.PORTUGUESE) {
			titleboxCost.localPositionY = -190.0f;
		}

		// The whole box stays hidden until SwitchOnTitleBox shows it.
		titleboxContainer.hiddenRecursive = true;
	}
	
	public void SwitchOnTitleBox(int headingtype, int cost, bool coinsortokens, float aimxco, float aimyco) {
		// Both buttons are disabled when the box opens.
		titleboxxButton.disabled = true;
		titleboxtickButton.disabled = true;
		
		// Uses validGrids[0], so at least one valid grid must exist here and in the other methods
		// that index it.
		Grid.comp.MakeThePuzzle(Grid.comp.validGrids[0]);
		
		// Walks all 144 tile slots. Each tile whose layout entry is on becomes fully transparent
		// and starts the SHUFFLEBACK colour program at a random phase.
		for( int k=0;k<144;k++)
		{
			Color defcol = Color.white;
			defcol.a = 0.0f;
			if (FrontEnd.comp.tilelayoutinfo[k].onoroff == 1) {
				FrontEnd.comp.mahjongtiles[k].color = defcol;
				FrontEnd.comp.mahjongtiles[k].UpdateMeshColors();
				FrontEnd.comp.tilelayoutinfo[k].colorprogram = FrontEnd.colprog.SHUFFLEBACK;
				// Divided by 100 to give a phase from 0 to about 5; for example, 237 becomes 2.37.
				float randstartcycle = TextDataCreator.GetIntRandomRange(0,500);
				randstartcycle /= 100.0f;
				FrontEnd.comp.tilelayoutinfo[k].colorprogramcontrol = randstartcycle;
				FrontEnd.comp.tilelayoutinfo[k].colorprogramspeed = 12.0f;
				FrontEnd.comp.tilelayoutinfo[k].colorprogramactive = true;
			}
		}
		
		titleboxContainer.hiddenRecursive = false;
		
		titleboxaimXco = aimxco;
		titleboxaimYco = aimyco;
		// The box enters from the right when the aim is positive and otherwise from the left; Y is
		// set straight to the aim, so only X animates.
		if (aimxco > 0) {
			titleboxContainer.localPositionX = 700.0f;
		}
		else {
			titleboxContainer.localPositionX = -700.0f;
		}
		titleboxContainer.localPositionY = aimyco;
		
		
		// Only headingtype values 0–3 change the title text and icon index; any other value keeps
		// the previous ones. Types 1 and 3 share the same text and differ only by icon.
		if (headingtype == 0) {
			titleboxTitle.text = Dravevia.TextHandler.GetString("newpuzzleMess");
			titleboxTLicon.textureIndex = 0;
		}
		if (headingtype == 1) {
			titleboxTitle.text = Dravevia.TextHandler.GetString("continuewithpuzzleMess");
			titleboxTLicon.textureIndex = 1;
		}
		if (headingtype == 2) {
			titleboxTitle.text = Dravevia.TextHandler.GetString("replaypuzzleMess");
			titleboxTLicon.textureIndex = 2;
		}
		if (headingtype == 3) {
			titleboxTitle.text = Dravevia.TextHandler.GetString("continuewithpuzzleMess");
			titleboxTLicon.textureIndex = 3;
		}
		titleboxTLicon.hidden = true;
		
		// Difficulty 1 means medium, 2 means hard, and any other value shows easy.
		int diff = TextDataCreator.comp.getDifficulty(Grid.comp.validGrids[0]);
		string diffstr = Dravevia.TextHandler.GetString("easyMess");
		if (diff==1) {
			diffstr = Dravevia.TextHandler.GetString("mediumMess");
		}
		if (diff==2) {
			diffstr = Dravevia.TextHandler.GetString("hardMess");	
		}
		titleboxDifficulty.text = diffstr;
		
		// True selects the coins wording, false the tokens wording.
		if (coinsortokens) {
			titleboxCost.text = Dravevia.TextHandler.GetString("costMess") + " " + cost + " " + Dravevia.TextHandler.GetString("coinsMess");
		}
		else {
			titleboxCost.text = Dravevia.TextHandler.GetString("costMess") + " " + cost + " " + Dravevia.TextHandler.GetString("tokensMess");
		}
		
		// The defaults apply to a paid puzzle. A zero cost clears the cost line, and the title is
		// drawn larger and lower in the freed space, as it also is for heading type 3.
		float yofftitle = -130.0f;
		float cap = 0.55f;
		if (cost == 0) {
			titleboxCost.text = string.Empty;
			cap = 0.6f;
			yofftitle = -144.0f;
		}
		if (headingtype == 3) {
			cap = 0.6f;
			yofftitle = -144.0f;
		}
		
		
		// Each language block replaces both defaults outright; only one of these blocks can match
		// the current language.
		if (Example.GetLanguageEnum() == Example.lang.FRENCH) {
			cap = 0.425f;
			yofftitle = -138.0f;
			if (cost == 0 || headingtype == 3) {
				cap = 0.6f;
				yofftitle = -144.0f;
			}
		}

		if (Example.GetLanguageEnum() == Example.lang.GERMAN) {
			cap = 0.425f;
			yofftitle = -138.0f;
			if (cost == 0 || headingtype == 3) {					
				cap = 0.6f;
				yofftitle = -144.0f;
			}
		}

		if (Example.GetLanguageEnum() == Example.lang.ITALIAN) {
			cap = 0.425f;
			yofftitle = -138.0f;
			if (cost == 0 || headingtype == 3) {					
				cap = 0.475f;
				yofftitle = -150.0f;
			}
		}

		if (Example.GetLanguageEnum() == Example.lang.SPANISH) {
			cap = 0.425f;
			yofftitle = -138.0f;
			if (cost == 0 || headingtype == 3) {					
				cap = 0.55f;
				yofftitle = -150.0f;
			}
		}

		if (Example.GetLanguageEnum() == Example.lang.PORTUGUESE) {
			cap = 0.325f;
			yofftitle = -130.0f;

			if (headingtype == 0) {					
				yofftitle = -150.0f;
			}
			if (headingtype == 1 || headingtype == 3) {					
				cap = 0.44f;
				yofftitle = -154.0f;
			}
		}

		if (Example.GetLanguageEnum() == Example.lang.RUSSIAN) {
			cap = 0.375f;
			yofftitle = -146.0f;
			
			if (headingtype == 1 || headingtype == 3) {					
				cap = 0.44f;
				yofftitle = -154.0f;
			}
		}

		// Final scale is cap × 1.3, so the default 0.55 gives 0.715 and 0.6 gives 0.78.
		titleboxTitle.localPositionY = yofftitle;
		titleboxTitle.scale = new Vector2(cap*1.3f, cap*1.3f);
		
	}
	
	public int getReplayReward() {
		return 0;
	}
	
	/// <summary>
	/// SwitchOffAnswerTiles first writes the puzzle name into both texts. This method then
	/// overwrites only the label with the touch-the-grid prompt, so the box keeps the name.
	/// </summary>
	public void updateGridTitles() {
		float yoff = TitlesBoxOffset;
		SwitchOffAnswerTiles();
		
		Vector2 titlesPos;
		titlesPos.x = 0;
		titlesPos.y = -388 + yoff;
		puzzleTitle.label.position = titlesPos;
		titlesPos.x = 0.5f;
		titlesPos.y = 0.5f;
		puzzleTitle.label.scale = titlesPos;
		puzzleTitle.label.text = Dravevia.TextHandler.GetString("touchthegridMess");
		puzzleTitle.label.hiddenRecursive = false;
	}
	
	public void SetupTitleOfPuzzle() {
		// The same name goes to the label and to the box heading.
		string puzzlename = TextDataCreator.comp.getPuzzleNameString(Grid.comp.validGrids[0]);		

		puzzleTitle.label.text = puzzlename;
		titleboxnametext.text = puzzlename;
	}
	
	
	public void SwitchOffAnswerTiles() {
		SetupTitleOfPuzzle();
		
		// Navigation buttons start only in view mode 0 and only once the first puzzle has been
		// beaten.
		if (Grid.comp.viewMode == 0.0f && PlayerProgress.HasPlayerBeatenFirstPuzzle()) {
			Grid.comp.startNavButtons(true);
		}
	}
	
	/// <summary>
	/// Passing true hides the label, because the argument is assigned to hiddenRecursive.
	/// </summary>
	public void setPuzzleTitleViewable(bool state) {
		puzzleTitle.label.hiddenRecursive = state;
	}
	
	public void setPuzzleTitleString(string st) {
		puzzleTitle.label.text = st;
	}
	
	public void SolvePuzzle() {
		// Nothing here runs once the solved sequence has started. Otherwise it records state 2 for
		// the puzzle at gridX, gridY and raises the superhard quest event when a challenge is
		// being played, or the themed one if not.
		if (!Grid.comp.solvedsequencestarted) {
			Music.instance.MuteMainMusic();
			Sfx.instance.PlayWithPitchAndVolume("PuzzleComplete2", 1.0f, 1.0f);
			
			PlayerProgress.UpdateIndividualPuzzle((int) Grid.comp.gridX, (int) Grid.comp.gridY, 2);
			Quests.comp.EventHappened(Popup2.comp.playingChallengeStatus > 0 ? Quests.questType.COMPLETESUPERHARDSECTION : Quests.questType.COMPLETETHEMEDSECTION);
			
		}
	}
	
	public void dismissPuzzleSelectBox() {
		titleboxContainer.hiddenRecursive = true;
		
		// Tiles are switched off only when the view is heading to mode 1.
		if (Grid.comp.viewModeAim == 1.0f) {
			FrontEnd.comp.SwitchAllMahjongTilesOnOff(false);
		}
		
		this.titleboxdismissedtime = Time.time;
		

	}
	
	/// <summary>
	/// Clears pause locks and enters puzzle mode before hiding the box.
	/// </summary>
	public void TitleBoxPlayButtonPressed() {
		Sfx.instance.Play("questprogress");
		PlayerProgress.ClearPauseLockedFlags(Grid.comp.validGrids[0]);
		Grid.comp.SetPuzzleMode();
		dismissPuzzleSelectBox();
		titleboxContainer.hiddenRecursive = true;
		
		this.titleboxdismissedtime = Time.time;
	}
	
	/// <summary>
	/// Unlike dismissPuzzleSelectBox, this switches all tiles off in every view mode and
	/// reactivates the map icon of the first valid grid.
	/// </summary>
	public void TitleBoxXButtonPressed() {
		Sfx.instance.Play("xbutton");
		titleboxContainer.hiddenRecursive = true;
		this.titleboxdismissedtime = Time.time;
		
		Grid.comp.SetMapModeIconTextures();
		FrontEnd.comp.puzzleMapIconSprites[Grid.comp.validGrids[0]].gameObject.SetActive(true);
		FrontEnd.comp.SwitchAllMahjongTilesOnOff(false);
	}
	
	/// <summary>
	/// Null until Awake runs.
	/// </summary>
	private static Titles m_component = null;
	
	public static Titles comp {
		get {
			return m_component;
		}
	}
}
