/*
 * Drives three independent pieces of in-game guidance: queued hint popups, a scripted walkthrough
 * on the first puzzle, and a small pool of coin and token sprites that fly to the top of the
 * screen. CreateTutorial must run first, because it builds every widget the per-frame code touches
 * and zeroes the static lesson arrays. Update steps the coin pool and the walkthrough on every
 * frame. processTutorial scans game state through LookToSeeIfATutorialShouldBeStarted, pops
 * tutorials from a ten-slot queue, and walks the popup through PRESTART, START, WAITING_FOR_INPUT
 * and DISMISS_POPUP. The popup's X button moves it to DISMISS_POPUP.
 */
using UnityEngine;

public class Tutorials : MonoBehaviour {

	/// <summary>
	/// Records which input groups DisableLotsOfButtons switched off, so restoreDisabledButtons can
	/// turn exactly those back on. Only the first disabledButtonsArrayIndex entries count, and
	/// DisableLotsOfButtons writes three.
	/// </summary>
	public int[] disabledButtonsArray = new int[50];
	public NuiPicture tutorialbackground;


	public NuiContainer tutorialContainer;
	/// <summary>
	/// Body text of the hint popup; START restyles it and fills it for each tutorial ID.
	/// </summary>
	NuiFlowingText tutorialtext1;
	
	/// <summary>
	/// Walkthrough stage, from 0 to 16. ControlPuzzleOneTutorial advances it on timers,
	/// advancepuzzleonetutorial advances it on outside events, and both guard failures and stage 0
	/// hold it at 0.
	/// </summary>
	public int puzzleonetutorialstage;
	/// <summary>
	/// Seconds spent in the current timed stage; it is zeroed whenever the stage changes.
	/// </summary>
	float puzzleonetutorialcount=0;

	NuiContainer	puzzleonetutorialContainer;
	NuiPicture		puzzleonetutorialback1;

	NuiPicture		puzzleonetutorialarrow1;
	NuiPicture		puzzleonetutorialarrow2;
	NuiFlowingText	puzzleonetutorialtext1;
	NuiFlowingText	puzzleonetutorialtext2;
	NuiFlowingText	puzzleonetutorialtext3;
	NuiFlowingText	puzzleonetutorialtext4;

	NuiText 		tutorialTitle;
	
	NuiButton		xButton;
	
	public bool doingTutorial;
	public tutorialstatus tutorialStatus;
	/// <summary>
	/// Set to -1 while the popup is being set up and to 255 by an X press.
	/// </summary>
	public int buttonPress;
	public bool menuFromTutorial;
	
	public tutorialid tutorialID;
	
	/// <summary>
	/// Per-lesson state, indexed by lesson slot: 1 map view, 2 pause, 3 progress, 4 buy coins, 5
	/// new sections, 6 and 7 locked sections. A lesson is only considered while its lessonStatus
	/// entry is 0. lessonUserData holds retry counts or flag bits, and lessonTimer holds seconds.
	/// </summary>
	static public int[] lessonStatus = new int[20];
	static public int[] lessonUserData = new int[20];
	static public float[] lessonTimer = new float[20];
	/// <summary>
	/// Codes stored in disabledButtonsArray, one for each input group that DisableLotsOfButtons
	/// switches off.
	/// </summary>
	public const int TOP_BUTTONS_DISABLED = 0;
	public const int NAV_BUTTONS_DISABLED = 1;
	public const int GRID_DISABLED = 2;
	public int disabledButtonsArrayIndex=0;
	
	/// <summary>
	/// FIFO of pending tutorials, with NONE marking an empty slot. QueueATutorial fills the first
	/// empty slot, and processTutorial takes slot 0 and shifts the rest down.
	/// </summary>
	static public tutorialid[] tutorialQueue = new tutorialid[10];
	
	/// <summary>
	/// Chosen when the X button is pressed; DISMISS_POPUP copies it into
	/// Example.comp.updateTimeFlag and then clears it.
	/// </summary>
	public bool restartTimerFlag=false;
	
	/// <summary>
	/// Seconds since the popup entered WAITING_FOR_INPUT.
	/// </summary>
	float tutorialTimer;
	/// <summary>
	/// Counts up while tutorial scanning runs; Start and CreateTutorial reset it.
	/// </summary>
	float scanForTutorialTimer;
	
	/// <summary>
	/// One flying coin or token. state 0 means the slot is free and 1 means it is in flight. type
	/// picks texture 0 or 1 and shifts the landing point. delay counts down before the sprite
	/// appears, and timer over timelength gives the flight progress.
	/// </summary>
	public struct coinSprite
	{
		public float timer;
		public float timelength;
		public float delay;
		public int state;
		public int type;
		public float initialx;
		public float initialy;
		public NuiMultiPicture sprite;
	}
	
	/// <summary>
	/// Fixed pool of ten; GenerateACoin ignores requests while all ten are in flight.
	/// </summary>
	static public coinSprite[] coins = new coinSprite[10];
	
	/// <summary>
	/// Instance registered in Awake; it stays null until that Awake has run.
	/// </summary>
	public static Tutorials comp
	{
		get { return m_component; }
	}
	
	/// <summary>
	/// Registers the singleton and empties the tutorial queue. Unity runs Awake before any Start,
	/// so other components can use comp from their own Start.
	/// </summary>
	void Awake ()
	{
		m_component = this;
		
		int a;
		for(a=0;a<10;a++)
			tutorialQueue[a]=Tutorials.tutorialid.NONE;
		


		
	
	}
	
	
	/// <summary>
	/// Restarts the scan timer once the component is enabled.
	/// </summary>
	void Start ()
	{

		scanForTutorialTimer = 0f;
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		ControlCoins();
		
		ControlPuzzleOneTutorial();
	}
	
	/// <summary>
	/// Runs the first-puzzle walkthrough as a stage machine. Four guards cut it off: no new game,
	/// map view, a first valid grid that is not the first puzzle, or a challenge being played. Each
	/// guard zeroes the stage and counter and hides the panel, so the walkthrough starts over from
	/// stage 0 when play returns.
	/// </summary>
	void ControlPuzzleOneTutorial()
	{
		if(Example.newGameStatus == (int)Example.newgamestatus.OFF)
		{
			puzzleonetutorialstage=0;
			puzzleonetutorialcount=0;
			puzzleonetutorialContainer.hiddenRecursive = true;
		}
		else if(Grid.comp.viewModeAim == 1.0f)
		{
			// viewModeAim of 1 is the map view, the same test LookToSeeIfATutorialShouldBeStarted
			// uses; the walkthrough only runs on the grid.
			puzzleonetutorialstage=0;
			puzzleonetutorialcount=0;
			puzzleonetutorialContainer.hiddenRecursive = true;
		}
		else if(Grid.comp.validGrids[0] != (PlayerProgress.firstpuzzleY*25 + PlayerProgress.firstpuzzleX)) 
		{
			// Grid index is row*25 + column; for example, a first puzzle at X=3, Y=2 must be grid
			// 53.
			puzzleonetutorialstage=0;
			puzzleonetutorialcount=0;
			puzzleonetutorialContainer.hiddenRecursive = true;			
		}
		else if(Popup2.comp.playingChallengeStatus>0) 
		{
			puzzleonetutorialstage=0;
			puzzleonetutorialcount=0;
			puzzleonetutorialContainer.hiddenRecursive = true;			
		}		
		else switch(puzzleonetutorialstage)
		{
		// The panel stays hidden for one second, then appears with the first message; the box size
		// and text height depend on the language.
		case 0:
			puzzleonetutorialContainer.hiddenRecursive = true;
			//waiting at the beginning 
			puzzleonetutorialcount+=Time.deltaTime;
			if(puzzleonetutorialcount>=1f)
			{
				puzzleonetutorialcount=0;
				puzzleonetutorialstage=1;
				puzzleonetutorialContainer.hiddenRecursive = false;
				// Default layout. The German, Italian and Portuguese layout, and then the Russian
				// one, overwrite it, so the last matching check wins.
				puzzleonetutorialback1.scale = new Vector2(11f,7f);
				puzzleonetutorialback1.localPositionY =180;
				puzzleonetutorialtext1.localPositionY =110;
				if(
					(Example.GetLanguageEnum() == Example.lang.GERMAN)||
					(Example.GetLanguageEnum() == Example.lang.ITALIAN)||
					(Example.GetLanguageEnum() == Example.lang.PORTUGUESE)
				)
				{
					puzzleonetutorialback1.scale = new Vector2(11f,10f);
					puzzleonetutorialback1.localPositionY =120;
					puzzleonetutorialtext1.localPositionY =150;
				}
				if(Example.GetLanguageEnum() == Example.lang.RUSSIAN)
				{
					puzzleonetutorialback1.scale = new Vector2(11f,9f);
					puzzleonetutorialback1.localPositionY =150;
					puzzleonetutorialtext1.localPositionY =132;
				}

				// The four text lines and the two arrows are shared by every message group, so the
				// lines not used yet are hidden here.
				puzzleonetutorialtext1.text= Dravevia.TextHandler.GetString("MJtutorial1Mess");
				puzzleonetutorialtext2.hidden =true;
				puzzleonetutorialtext3.hidden =true;
				puzzleonetutorialtext4.hidden =true;
				puzzleonetutorialarrow1.hidden =true;
				puzzleonetutorialarrow2.hidden =true;
							
				
			}
			break;
		// Two seconds after the first message, the second line appears under it at a per-language
		// height.
		case 1:

			// start showing a block highlight		
			puzzleonetutorialcount+=Time.deltaTime;
			if(puzzleonetutorialcount >= 2)
			{
				puzzleonetutorialcount=0;
				puzzleonetutorialstage=2;
					puzzleonetutorialtext2.hidden =false;
					puzzleonetutorialtext2.localPositionY =20;
					if(Example.GetLanguageEnum() == Example.lang.FRENCH)
					{
						puzzleonetutorialtext2.localPositionY =34;
					}					
					if(Example.GetLanguageEnum() == Example.lang.GERMAN)
					{
						puzzleonetutorialtext2.localPositionY =30;
					}					
					if(Example.GetLanguageEnum() == Example.lang.SPANISH)
					{
						puzzleonetutorialtext2.localPositionY =38;
					}					
					if(Example.GetLanguageEnum() == Example.lang.RUSSIAN)
					{
						puzzleonetutorialtext2.localPositionY =46;
					}					
					puzzleonetutorialtext2.text= Dravevia.TextHandler.GetString("MJtutorial2Mess");
				
			}
			break;

		// Two more seconds on, the third line appears with two arrows placed at x 180, pointing
		// into the grid.
		case 2:
			//wait before moving to the match 3 message
			puzzleonetutorialcount+=Time.deltaTime;
			if(puzzleonetutorialcount >= 2)
			{
				puzzleonetutorialcount=0;
				puzzleonetutorialstage=3;
					puzzleonetutorialtext3.hidden =false;
					puzzleonetutorialtext3.localPositionY =-32;
					if(Example.GetLanguageEnum() == Example.lang.GERMAN)
					{
						puzzleonetutorialtext3.localPositionY =-52;
					}					
					if(Example.GetLanguageEnum() == Example.lang.ITALIAN)
					{
						puzzleonetutorialtext3.localPositionY =-72;
					}					
					if(Example.GetLanguageEnum() == Example.lang.PORTUGUESE)
					{
						puzzleonetutorialtext3.localPositionY =-72;
					}					
					if(Example.GetLanguageEnum() == Example.lang.RUSSIAN)
					{
						puzzleonetutorialtext3.localPositionY =-42;
					}					
					puzzleonetutorialtext3.text= Dravevia.TextHandler.GetString("MJtutorial3Mess");
				puzzleonetutorialarrow1.hidden =false;
				puzzleonetutorialarrow2.hidden =false;	
				puzzleonetutorialarrow1.localPositionX = 180;
				puzzleonetutorialarrow1.localPositionY = 0f;
				puzzleonetutorialarrow1.localRotation = 220;				

				puzzleonetutorialarrow2.localPositionX = 180;
				puzzleonetutorialarrow2.localPositionY = -80f;		
				puzzleonetutorialarrow2.localRotation = 250;					
								
			}
			break;
			
		case 3:
			//wiggle the arrows aroun d the match 3
			float t;
			
			// Swings both arrows by up to ±10 degrees around their base angles, with a period of
			// 2π/10, about 0.63 s. The stage only ends when advancepuzzleonetutorial moves it to
			// 4.
			t = Mathf.Sin(Time.time*10f)*10f;
			
			puzzleonetutorialarrow1.localRotation = 220+t;
			puzzleonetutorialarrow2.localRotation = 250+t;
				
			break;
			
		// Second message group: after one hidden second, a taller box shows the fourth message,
		// and the other lines and the arrows are hidden again.
		case 4:
			//waiting at the end 
			puzzleonetutorialContainer.hiddenRecursive = true;
			puzzleonetutorialcount+=Time.deltaTime;
			if(puzzleonetutorialcount>=1f)
			{
				puzzleonetutorialcount=0;
				puzzleonetutorialstage=5;
				puzzleonetutorialContainer.hiddenRecursive = false;
				puzzleonetutorialback1.scale = new Vector2(11f,14f);
				puzzleonetutorialback1.localPositionY =50;
				puzzleonetutorialtext1.localPositionY =210;
				if(Example.GetLanguageEnum() == Example.lang.RUSSIAN)
				{
					puzzleonetutorialback1.scale = new Vector2(11f,15f);
					puzzleonetutorialback1.localPositionY =60;
					puzzleonetutorialtext1.localPositionY = 240;
				}
				if(Example.GetLanguageEnum() == Example.lang.GERMAN)
				{
					puzzleonetutorialtext1.localPositionY =230;
				}
				puzzleonetutorialtext1.text= Dravevia.TextHandler.GetString("MJtutorial4Mess");
				puzzleonetutorialtext2.hidden =true;
				puzzleonetutorialtext3.hidden =true;
				puzzleonetutorialtext4.hidden =true;
				puzzleonetutorialarrow1.hidden =true;
				puzzleonetutorialarrow2.hidden =true;
							
				
			}
			break;

		// Stages 5 to 7 each wait two seconds and then reveal one more line, so stage 8 is reached
		// once all four lines show.
		case 5:
			// start showing a block highlight		
			puzzleonetutorialcount+=Time.deltaTime;
			if(puzzleonetutorialcount >= 2)
			{
				puzzleonetutorialcount=0;
				puzzleonetutorialstage=6;
					puzzleonetutorialtext2.hidden =false;
					puzzleonetutorialtext2.localPositionY =120;
					if(Example.GetLanguageEnum() == Example.lang.ITALIAN)
					{
						puzzleonetutorialtext2.localPositionY =126;
					}					
					if(Example.GetLanguageEnum() == Example.lang.SPANISH)
					{
						puzzleonetutorialtext2.localPositionY =126;
					}					
					if(Example.GetLanguageEnum() == Example.lang.PORTUGUESE)
					{
						puzzleonetutorialtext2.localPositionY =126;
					}					
					if(Example.GetLanguageEnum() == Example.lang.RUSSIAN)
					{
						puzzleonetutorialtext2.localPositionY =156;
					}					
					puzzleonetutorialtext2.text= Dravevia.TextHandler.GetString("MJtutorial5Mess");
				
			}
			break;

		case 6:
			//wait before moving to the match 3 message
			puzzleonetutorialcount+=Time.deltaTime;
			if(puzzleonetutorialcount >= 2)
			{
				puzzleonetutorialcount=0;
				puzzleonetutorialstage=7;
					puzzleonetutorialtext3.hidden =false;
					puzzleonetutorialtext3.localPositionY =-10;
					if(Example.GetLanguageEnum() == Example.lang.FRENCH)
					{
						puzzleonetutorialtext3.localPositionY =-38;
					}					
					if(Example.GetLanguageEnum() == Example.lang.GERMAN)
					{
						puzzleonetutorialtext3.localPositionY =-30;
					}					
					if(Example.GetLanguageEnum() == Example.lang.ITALIAN)
					{
						puzzleonetutorialtext3.localPositionY =-24;
					}					
					if(Example.GetLanguageEnum() == Example.lang.SPANISH)
					{
						puzzleonetutorialtext3.localPositionY =-62;
					}					
					if(Example.GetLanguageEnum() == Example.lang.PORTUGUESE)
					{
						puzzleonetutorialtext3.localPositionY =-24;
					}					
					if(Example.GetLanguageEnum() == Example.lang.RUSSIAN)
					{
						puzzleonetutorialtext3.localPositionY =-30;
					}					
					
					
					puzzleonetutorialtext3.text= Dravevia.TextHandler.GetString("MJtutorial6Mess");
								
			}
			break;

		case 7:
			//wait before moving to the match 3 message
			puzzleonetutorialcount+=Time.deltaTime;
			if(puzzleonetutorialcount >= 2)
			{
				puzzleonetutorialcount=0;
				puzzleonetutorialstage=8;
					puzzleonetutorialtext4.hidden =false;
					puzzleonetutorialtext4.localPositionY =-104;
					if(Example.GetLanguageEnum() == Example.lang.FRENCH)
					{
						puzzleonetutorialtext4.localPositionY =-132;
					}					
					if(Example.GetLanguageEnum() == Example.lang.SPANISH)
					{
						puzzleonetutorialtext4.localPositionY =-144;
					}					
					if(Example.GetLanguageEnum() == Example.lang.RUSSIAN)
					{
						puzzleonetutorialtext4.localPositionY =-114;
					}					
					puzzleonetutorialtext4.text= Dravevia.TextHandler.GetString("MJtutorial7Mess");
								
			}
			break;

		// Holds the full panel until advancepuzzleonetutorial is called.
		case 8:
			//waiting for the click to the next level stage
			break;
		// Keeps the panel hidden while the next two outside events move the stage through 9 and
		// 10.
		case 9:
			//waiting for the click to the next level stage
			puzzleonetutorialContainer.hiddenRecursive = true;
			break;

		case 10:
			break;			
		
		// Lasts a single frame with no timer: it lays out the eighth message and moves straight on
		// to 12. Arrow 2 stays hidden until stage 12's timer expires.
		case 11:
			//begin last message
			puzzleonetutorialcount=0;
			puzzleonetutorialstage=12;
			puzzleonetutorialContainer.hiddenRecursive = false;
			puzzleonetutorialback1.scale = new Vector2(11f,7f);
			puzzleonetutorialback1.localPositionY =180;
			puzzleonetutorialtext1.localPositionY =100;
			if(Example.GetLanguageEnum() == Example.lang.GERMAN)
			{
				puzzleonetutorialback1.scale = new Vector2(11f,10f);
				puzzleonetutorialback1.localPositionY =120;
				puzzleonetutorialtext1.localPositionY =150;
			}
			if(Example.GetLanguageEnum() == Example.lang.RUSSIAN)
			{
				puzzleonetutorialback1.scale = new Vector2(11f,10f);
				puzzleonetutorialback1.localPositionY =120;
				puzzleonetutorialtext1.localPositionY =150;
			}			
			if(Example.GetLanguageEnum() == Example.lang.ITALIAN)
			{
				puzzleonetutorialtext1.localPositionY =110;
			}
			if(Example.GetLanguageEnum() == Example.lang.SPANISH)
			{
				puzzleonetutorialtext1.localPositionY =110;
			}
			if(Example.GetLanguageEnum() == Example.lang.PORTUGUESE)
			{
				puzzleonetutorialtext1.localPositionY =110;
			}
			
			puzzleonetutorialtext1.text= Dravevia.TextHandler.GetString("MJtutorial8Mess");
			puzzleonetutorialtext2.hidden =true;
			puzzleonetutorialtext3.hidden =true;
			puzzleonetutorialtext4.hidden =true;
			puzzleonetutorialarrow2.hidden =true;
						
			
			break;
		// Parks arrow 1 at (300, 350) and wiggles it. After four seconds the ninth message and
		// arrow 2 appear.
		case 12:
			//wiggle the arrows aroun d the match 3
			t = Mathf.Sin(Time.time*10f)*10f;
			
			puzzleonetutorialarrow1.localPositionX = 300;
			puzzleonetutorialarrow1.localPositionY = 350;
			puzzleonetutorialarrow1.localRotation = 130+t;			

			// timer
			puzzleonetutorialcount+=Time.deltaTime;
			if(puzzleonetutorialcount>=4)
			{
				puzzleonetutorialcount=0;
				puzzleonetutorialstage=13;
				puzzleonetutorialtext2.hidden=false;
				puzzleonetutorialtext2.localPositionY = 10;
				if(
					(Example.GetLanguageEnum() == Example.lang.GERMAN)||
					(Example.GetLanguageEnum() == Example.lang.ITALIAN)||
					(Example.GetLanguageEnum() == Example.lang.PORTUGUESE)||
					(Example.GetLanguageEnum() == Example.lang.RUSSIAN)||
					(Example.GetLanguageEnum() == Example.lang.SPANISH)
				)
				{
					puzzleonetutorialtext2.localPositionY = 0;
				}				
				puzzleonetutorialtext2.text= Dravevia.TextHandler.GetString("MJtutorial9Mess");
				puzzleonetutorialarrow2.hidden =false;
			}
			break;

		// Stages 13 to 15 are identical: both arrows wiggle at the top of the screen until each
		// outside event moves the stage on.
		case 13:
			//wiggle the arrows aroun d the match 3
			t = Mathf.Sin(Time.time*10f)*10f;
			
			puzzleonetutorialarrow1.localPositionX = 300;
			puzzleonetutorialarrow1.localPositionY = 350;
			puzzleonetutorialarrow1.localRotation = 130+t;			

			puzzleonetutorialarrow2.localPositionX = 140;
			puzzleonetutorialarrow2.localPositionY = 350;		
			puzzleonetutorialarrow2.localRotation = 150+t;			
			break;	
			
		case 14:
			//wiggle the arrows aroun d the match 3
			t = Mathf.Sin(Time.time*10f)*10f;
			
			puzzleonetutorialarrow1.localPositionX = 300;
			puzzleonetutorialarrow1.localPositionY = 350;
			puzzleonetutorialarrow1.localRotation = 130+t;			

			puzzleonetutorialarrow2.localPositionX = 140;
			puzzleonetutorialarrow2.localPositionY = 350;		
			puzzleonetutorialarrow2.localRotation = 150+t;			
			break;	
		case 15:
			//wiggle the arrows aroun d the match 3
			t = Mathf.Sin(Time.time*10f)*10f;
			
			puzzleonetutorialarrow1.localPositionX = 300;
			puzzleonetutorialarrow1.localPositionY = 350;
			puzzleonetutorialarrow1.localRotation = 130+t;			

			puzzleonetutorialarrow2.localPositionX = 140;
			puzzleonetutorialarrow2.localPositionY = 350;		
			puzzleonetutorialarrow2.localRotation = 150+t;			
			break;	
			
		// Final stage: the panel stays hidden until a guard resets the stage to 0.
		case 16:
			puzzleonetutorialContainer.hiddenRecursive = true;
			break;
		}
	}
	
	/// <summary>
	/// Moves the walkthrough forward on outside events. Any stage from 1 to 3 jumps to 4, so a call
	/// at stage 2 skips the third message. Stages 8 to 10 and 13 to 15 step forward by one. Calls
	/// at 0, at 4 to 7, and at 11, 12 and 16 change nothing, which leaves the timed stages to run
	/// out.
	/// </summary>
	public void advancepuzzleonetutorial()
	{
		if((puzzleonetutorialstage>0)&&(puzzleonetutorialstage<=3))
		{
			puzzleonetutorialstage = 4;
		}
		else if(puzzleonetutorialstage==8)
		{
			puzzleonetutorialstage = 9;			
		}
		else if(puzzleonetutorialstage==9)
		{
			puzzleonetutorialstage = 10;			
		}	
		else if(puzzleonetutorialstage==10)
		{
			puzzleonetutorialstage = 11;			
		}
		else if(puzzleonetutorialstage==13)
		{
			puzzleonetutorialstage = 14;			
		}	
		else if(puzzleonetutorialstage==14)
		{
			puzzleonetutorialstage = 15;			
		}	
		else if(puzzleonetutorialstage==15)
		{
			puzzleonetutorialstage = 16;			
		}				
	}
	
	/// <summary>
	/// Decides whether a tile may be highlighted. Stages 1 and 2 allow none. Stage 3 allows only
	/// tiles 36 and 39, the pair the arrows point at. Stages 4 to 7 allow none. Stage 0, the
	/// inactive case, and stages 8 and above allow every tile.
	/// </summary>
	public bool seeifallowedtohighlightduringtutorial(int tilenum)
	{
		if((puzzleonetutorialstage>0) &&(puzzleonetutorialstage<3))
		{
			//dont hilight during the first bit
			return false;
		}
		if(puzzleonetutorialstage==3)
		{
			if((tilenum==39)||(tilenum==36))
			{
				return true;
			}
			return false;
		}
		if((puzzleonetutorialstage>=4)&&(puzzleonetutorialstage<=7)) return false;
		
		return true;
	}
		
	public void processTutorial()
	{
		Color col = Color.white;
		col.r = 0.5f;
		col.b = 0.5f;
				
		
			
		// With no popup active, it first scans for new triggers and then starts the tutorial at
		// the head of the queue, if there is one.
		if(comp.doingTutorial == false)
		{
			LookToSeeIfATutorialShouldBeStarted();

			if(tutorialQueue[0] != Tutorials.tutorialid.NONE)
			{
				comp.doingTutorial = true;
				comp.tutorialStatus = tutorialstatus.PRESTART;
				comp.tutorialID = tutorialQueue[0];
				// Starts the panel off to the right at x 600, so WAITING_FOR_INPUT can slide it in
				// to 344.
				tutorialContainer.localPositionX = 600;
				// Clears the game's update-time flag for the length of the popup; DISMISS_POPUP
				// sets it back from restartTimerFlag.
				Example.comp.updateTimeFlag = false;
				//down the list!
				for(int aa=1;aa<10;aa++) tutorialQueue[aa-1]=tutorialQueue[aa];
				tutorialQueue[9]=Tutorials.tutorialid.NONE;
				
			}
		}
		else if(Popup.comp.doingPopup==true)
		{
			// While another popup is up, this one is only hidden and its status is kept, so it
			// carries on where it stopped.
			tutorialContainer.hiddenRecursive = true;
		}
		else 
		{
			tutorialContainer.hiddenRecursive = false;
			
			switch(tutorialStatus)
			{
			// Lasts one frame: it blocks the game's buttons, plays the sound and hands over to
			// START.
			case tutorialstatus.PRESTART:
				buttonPress=-1;
				disabledButtonsArrayIndex=0;
				DisableLotsOfButtons();
				comp.tutorialStatus = tutorialstatus.START;
				Sfx.instance.Play("whoosh");
				break;
			
			// Resets the popup: timer, title, text style and position. It then picks the body text
			// for the tutorial ID.
			case tutorialstatus.START:
				tutorialTimer=0f;
				tutorialContainer.hiddenRecursive = false;
				disabledButtonsArrayIndex=0;
				buttonPress=-1;
				tutorialStatus = tutorialstatus.WAITING_FOR_INPUT;
				tutorialTitle.hidden = false;
				tutorialTitle.text = Dravevia.TextHandler.GetString("tutorialtext8Mess"); 
				tutorialtext1.hiddenRecursive = true;
				tutorialtext1.scale = new Vector2(0.5f,0.5f);
				Color scol = Color.cyan;
				scol.r = 0f;
				scol.g = 0.6039216f;
				scol.b = 0.61960787f;				
				tutorialtext1.colour = scol;
				tutorialtext1.localPositionY = 68;
								
				switch(tutorialID)
				{
				// Each case calls DisableLotsOfButtons again. That call resets the index to 0, so
				// the record still holds three entries, not six.
				case tutorialid.MAP_VIEW_NAVIGATION:
					DisableLotsOfButtons();
					// TurnOffEverything shows the X button and hides the body text, which is why
					// the next line shows the text again.
					TurnOffEverything();
					tutorialtext1.hidden = false;
					tutorialtext1.text = Dravevia.TextHandler.GetString("MJtutorialtext6Mess");
					break;
				case tutorialid.PAUSE_BUTTON:
					DisableLotsOfButtons();
					TurnOffEverything();
					tutorialtext1.hidden = false;
					tutorialtext1.text = Dravevia.TextHandler.GetString("tutorialtext13Mess");
					break;
				case tutorialid.PROGRESS_BUTTON:
					DisableLotsOfButtons();
					TurnOffEverything();
					tutorialtext1.hidden = false;
					tutorialtext1.text = Dravevia.TextHandler.GetString("tutorialtext14Mess");
					break;
				case tutorialid.BUY_COINS:
					DisableLotsOfButtons();
					TurnOffEverything();
					tutorialtext1.hidden = false;
					tutorialtext1.text = Dravevia.TextHandler.GetString("tutorialtext15Mess");
					break;
				case tutorialid.OPENED_NEW_SECTIONS:
					DisableLotsOfButtons();
					TurnOffEverything();
					tutorialtext1.hidden = false;
					tutorialtext1.text = Dravevia.TextHandler.GetString("tutorialtext18Mess");
					break;
				case tutorialid.ONLY_LOCKED_SECTIONS1:
					DisableLotsOfButtons();
					TurnOffEverything();
					tutorialtext1.hidden = false;
					tutorialtext1.text = Dravevia.TextHandler.GetString("tutorialtext19Mess");
					break;
				case tutorialid.ONLY_LOCKED_SECTIONS2:
					DisableLotsOfButtons();
					TurnOffEverything();
					tutorialtext1.hidden = false;
					tutorialtext1.text = Dravevia.TextHandler.GetString("tutorialtext20Mess");
					break;
				
				}
				break;
				
			// Slides the panel left by a quarter of its remaining distance to 344, with a minimum
			// of 2 per frame. From 600 the steps are 64, then 48, and so on, and the last frames
			// move 2 until the clamp lands it on 344.
			case tutorialstatus.WAITING_FOR_INPUT:
				tutorialTimer+=Time.deltaTime;
				float panelx = tutorialContainer.localPositionX;
				float step = ((panelx - 344)/4f);
				if(step<2) step= 2f;
				panelx -= step;
				if(panelx < 344) panelx = 344f;
				tutorialContainer.localPositionX = panelx;
				// The flash flags are set again on every frame, so the pointed-at buttons keep
				// flashing until processXButtonPress clears them.
				switch(tutorialID)
				{
				case tutorialid.MAP_VIEW_NAVIGATION:
					break;
				case tutorialid.PAUSE_BUTTON:
					Info.flashPause = true;
					break;
				case tutorialid.PROGRESS_BUTTON:
					Grid.flashProgress = true;
					break;
				case tutorialid.BUY_COINS:
					Grid.flashVC = true;
					Grid.flashTokens = true;
					break;
				case tutorialid.OPENED_NEW_SECTIONS:
					break;
				case tutorialid.ONLY_LOCKED_SECTIONS1:
					Grid.flashTokens = true;
					break;
				
				
				}


				
				break;
				
			// Re-enables the recorded input groups, hides the panel and ends the tutorial. The
			// status is left at START, and the next tutorial taken from the queue overwrites it
			// with PRESTART anyway.
			case tutorialstatus.DISMISS_POPUP:
				restoreDisabledButtons();
				tutorialContainer.hiddenRecursive = true;
				
				FrontEnd.comp.fadebackground.hidden = true;
				doingTutorial = false;
				tutorialStatus = tutorialstatus.START;
				
				Example.comp.updateTimeFlag = restartTimerFlag;
				restartTimerFlag=false;
				
				
				break;
				
			}
			
		}
	}
	
	/// <summary>
	/// Indexes lessonTimer by the enum value. This works because tutorialid values 1 to 7 match the
	/// lesson slots used in LookToSeeIfATutorialShouldBeStarted.
	/// </summary>
	public void SetALessonsTimer(tutorialid lesson, float timer )
	{
		lessonTimer[(int)lesson] = timer;
		
	}
	
	/// <summary>
	/// Checks each lesson's trigger and queues its tutorial. Nothing is checked while a popup is
	/// up, while TTStatus is positive, or while the title box is visible.
	/// </summary>
	void LookToSeeIfATutorialShouldBeStarted()
	{
		if(Popup.comp.doingPopup==true) return;
		if(Example.comp.TTStatus>0) return;
		
		if(!Titles.comp.titleboxContainer.hidden)
		{
			//its the title starting up, so bail										
			return;
		}
		
		scanForTutorialTimer+=Time.deltaTime;
		// Buy-coins lesson: it runs while playing on the grid with fewer coins than a shuffle
		// costs.
		if((Example.gameStatus == (int)Example.gamestatus.PLAYING)&&(Grid.comp.viewModeAim == 0.0f))
		{
			if(PlayerProgress.GetCoins() < PlayerProgress.getcostpershuffle())
			{
				if(lessonStatus[4] ==0)
				{
					lessonTimer[4]+=Time.deltaTime;


					// The wait grows with each showing: 2.5 s the first time, then 602.5, 1202.5
					// and 1802.5 s, because the count is capped at 3. Until the player has been
					// idle for more than 5 s, the timer just keeps running past the wait.
					float waittime = 2.5f + (lessonUserData[4]*600);
					if(lessonTimer[4] > waittime)
					{
						if(Grid.comp.TimeDoingNothing > 5)
						{
							QueueATutorial(Tutorials.tutorialid.BUY_COINS );
							lessonUserData[4]++;
							if(lessonUserData[4]>3) lessonUserData[4]=3;
							lessonTimer[4] = 0f;
						
						}
					}
				}
				
			}
			else
			{
				// Having enough coins again resets the count, so the next shortage gets the short
				// 2.5 s wait.
				lessonUserData[4]=0;
			}
		}
		// The remaining map-related lessons are checked only on a win, or while playing in map
		// view.
		if((Example.gameStatus == (int)Example.gamestatus.WIN) || ((Example.gameStatus == (int)Example.gamestatus.PLAYING)&&(Grid.comp.viewModeAim == 1.0f)))
		{
			// Bit 0x2 of lessonUserData[5] makes this a one-time event. The puzzles it opens are
			// the first puzzle's neighbours at ±1 and ±25 in the 25-wide grid.
			if((lessonStatus[5] ==0)&&(PlayerProgress.HasPlayerBeatenFirstPuzzle())&&(!PlayerProgress.AreFirstNewPuzzlesOpen())&&(!((lessonUserData[5] & 0x2)==0x2)))
			{
				QueueATutorial( Tutorials.tutorialid.OPENED_NEW_SECTIONS);
				lessonUserData[5] |= 0x2;
				lessonTimer[5] = 0;
				//open the new sections!
				int initialopened = Dravevia.ConfigHandler.GetInt("InitialOpenedPuzzles");

				
				// With the first puzzle at (3,2), grid 53, a setting of 2 opens 54 and 52, a
				// setting of 4 also opens 28 and 78, and a setting of 8 adds the diagonals 79, 27,
				// 77 and 29.
				if(initialopened>=2)
				{
					PlayerProgress.OpenMiniPuzzle(
						PlayerProgress.firstpuzzleY*25 + PlayerProgress.firstpuzzleX+ 1);
					PlayerProgress.OpenMiniPuzzle(
						PlayerProgress.firstpuzzleY*25 + PlayerProgress.firstpuzzleX- 1);
				}
				if(initialopened>=4)
				{
					PlayerProgress.OpenMiniPuzzle(
						(PlayerProgress.firstpuzzleY - 1)*25 + PlayerProgress.firstpuzzleX);
					PlayerProgress.OpenMiniPuzzle(
						(PlayerProgress.firstpuzzleY +1)*25 + PlayerProgress.firstpuzzleX);
				}				
				if(initialopened>=8)
				{
					PlayerProgress.OpenMiniPuzzle(
						(PlayerProgress.firstpuzzleY +1)*25 + PlayerProgress.firstpuzzleX+1);
					PlayerProgress.OpenMiniPuzzle(
						(PlayerProgress.firstpuzzleY - 1)*25 + PlayerProgress.firstpuzzleX-1);
					PlayerProgress.OpenMiniPuzzle(
						(PlayerProgress.firstpuzzleY +1)*25 + PlayerProgress.firstpuzzleX-1);
					PlayerProgress.OpenMiniPuzzle(
						(PlayerProgress.firstpuzzleY - 1)*25 + PlayerProgress.firstpuzzleX+1);
						
				}
				// The map already shows, so its icons show the opened sections at once.
				Grid.comp.SetMapModeIconTextures();
				
				// The local notifications are cancelled and set up again after the new puzzles are
				// opened.
				LocalNotifications.instance.CancelAll();
				PlayerProgress.SetupStandardLocalNotifications();				

			}
			

			//onlt locked sections calcs
			if((lessonStatus[6] ==0)&&(PlayerProgress.OnlyLockedSectionsAvailable()))
			{
				if(lessonUserData[6] == 0 )
				{
					lessonUserData[6] = 1;
					lessonTimer[6] = 1;
				}
				
				if(lessonTimer[6] > 0)
				{
					lessonTimer[6] -= Time.deltaTime;
					if(lessonTimer[6] < 0) lessonTimer[6] = 0f;
				}
				else 
				{				
					QueueATutorial( Tutorials.tutorialid.ONLY_LOCKED_SECTIONS1);
					lessonTimer[6] = 20;
				}
				
			}			
			
			// Map-view lesson: the first hint comes after 5 s. Setting the count to 1 makes each
			// later wait 20 s, for as long as lessonStatus[1] stays 0.
			if(lessonStatus[1] ==0)
			{
				lessonTimer[1]+=Time.deltaTime;


				float waittime = 5f + (lessonUserData[1]*15);
				if(lessonTimer[1] >waittime )
				{
					QueueATutorial(Tutorials.tutorialid.MAP_VIEW_NAVIGATION );
					lessonUserData[1]=1;
					lessonTimer[1] = 0f;
				}
			}
		
		}
		
		// Pause-button lesson: outside the menu, until the pause button has been touched. The
		// first hint comes after 218 s, later ones after 718 s, and each needs more than 10 s of
		// idling.
		if(( Example.gameStatus!= (int)Example.gamestatus.MENU)
			&& (PlayerProgress.Gettouchedpausebutton()==false )
		&& (lessonStatus[2]==0))
		{
				lessonTimer[2]+=Time.deltaTime;


				float waittime = 218f + (lessonUserData[2]);
				if(lessonTimer[2] >waittime )
				{
					if(Grid.comp.TimeDoingNothing>10)
					{
						QueueATutorial(Tutorials.tutorialid.PAUSE_BUTTON );
						lessonUserData[2] = 500;
						lessonTimer[2] = 0f;
					
					}
				}
		}
		// Progress-button lesson: the same pattern, with waits of 348 s and then 948 s.
		if(( Example.gameStatus!= (int)Example.gamestatus.MENU)
			&& (PlayerProgress.Gettouchedprogressbutton()==false )
		&& (lessonStatus[3]==0))
		{
				lessonTimer[3]+=Time.deltaTime;


				float waittime = 348f + (lessonUserData[3]);
				if(lessonTimer[3] >waittime )
				{
				if(Grid.comp.TimeDoingNothing>10)
					{
						QueueATutorial(Tutorials.tutorialid.PROGRESS_BUTTON );
						lessonUserData[3] = 600;
						lessonTimer[3] = 0f;
					}
				}
		}
		

	}
	
	/// <summary>
	/// Shows the close button and hides the body text; callers show the text again after it.
	/// </summary>
	void TurnOffEverything()
	{
		xButton.hiddenRecursive = false;
		tutorialtext1.hiddenRecursive = true;
		
	}
	
	/// <summary>
	/// Walks only the recorded entries and undoes each input group that DisableLotsOfButtons
	/// switched off.
	/// </summary>
	public void restoreDisabledButtons()
	{
		for(int i=0; i<disabledButtonsArrayIndex; i++)
		{
			switch(disabledButtonsArray[i])
			{
			case TOP_BUTTONS_DISABLED:
				Info.comp.topTouchButtonsContainer.disabledRecursive = false;
				Info.comp.pauseButton.disabledRecursive = false;
				Grid.comp.Coinsbutton.disabledRecursive = false;
				Grid.comp.Tokensbutton.disabledRecursive = false;
				Grid.comp.progressbutton.disabledRecursive = false;
				Grid.comp.shufflebutton.disabledRecursive = false;
				Grid.comp.undobutton.disabledRecursive = false;
				break;
			case NAV_BUTTONS_DISABLED:
				Grid.comp.navButtonsContainer.disabledRecursive = false;
				break;
			case GRID_DISABLED:
				Grid.comp.gridContainer.disabledRecursive = false;			
				Grid.comp.gridtouch.disabledRecursive = false;
				break;
			
			}
		}
	}
	
	
	/// <summary>
	/// Builds every widget and resets all 20 lesson slots. It must run before Update or
	/// processTutorial, which touch these objects every frame.
	/// </summary>
	public	void CreateTutorial(NuiRoot root)	
	{
		

		scanForTutorialTimer = 0f;
				
		int a;
		
		
		for(a=0;a<20;a++)
		{
			lessonStatus[a]=0;
			lessonUserData[a]=0;
			lessonTimer[a]=0;
		}
		// The swatches are set up first, so popuptextcol is ready when it is read just below.
		Grid.SetupColourSwatches();
		
		textCol = Grid.popuptextcol;
		headingCol = Grid.popuptextcol;
		
		
		tutorialContainer = NuiContainer.Create("tutorialContainer", new Vector2(344f,-230f));
		tutorialContainer.parent = root;
		float mysize;
		int mydepth = 5;
		mysize = 0.475f;
		tutorialtext1 = NuiFlowingText.Create("tutorialtext1", Example.comp.popupFontRenderer, new Vector2(0, 28), 460, string.Empty, mysize, textCol, mydepth);
		tutorialtext1.parent = tutorialContainer;
		tutorialtext1.lineSpacingScale = 0.8f;
		// The background picture is a child of the same container as the text, so it slides in
		// along with it.
		tutorialbackground = NuiPicture.Create("tutorialfadebackground", Example.comp.popupBlendRenderer, new Vector2( 0f, 0f), "Box_Information_Bn.png",  5f);
		tutorialbackground.parent = tutorialContainer;
		
		// Create the title text
		tutorialTitle = NuiText.Create("tutorialTitle", Example.comp.popupFontRenderer, new Vector2(0, 148), Dravevia.TextHandler.GetString("tutorialtext8Mess"), 0.6f, headingCol, 4f);
		tutorialTitle.parent = tutorialContainer;

		// Create the x button
		xButton = NuiButton.Create("tutorialxbutton", Example.comp.popupBlendRenderer, new Vector2(215, 140), "Button_Close_An.png", "Button_Close_Ap.png", 4f);
		xButton.parent = tutorialContainer;
		// Tapping X marks the popup for dismissal through processXButtonPress and plays the close
		// sound.
		xButton.onTouchEnded += delegate ( NuiButton button, CustomTouch touch ) {
			processXButtonPress();
			Sfx.instance.Play("xbutton");
		};
		
		tutorialContainer.hiddenRecursive = true;
		// The popup starts hidden, and processTutorial shows it when a tutorial is taken from the
		// queue.
		tutorialStatus = tutorialstatus.START;
		
		string[] imagenames = new string[2];
		imagenames[0]="Hud_Coins_An.png";
		imagenames[1]="Hud_Tokens_An.png";
		// Creates the ten pooled sprites, each holding both the coin and the token image;
		// GenerateACoin picks between them with textureIndex.
		for(a=0;a<10;a++)
		{
			coins[a].state = 0;
			coins[a].type = 0;
			coins[a].sprite = NuiMultiPicture.Create("coinsprite"+a, Example.comp.popupBlendRenderer, new Vector2( 0f, 0f),  imagenames, 0f);
			coins[a].sprite.parent = root;
			coins[a].sprite.hidden = true;


		}
		
		
		// PUZZLE ONE STAGE TUTORIAL
		puzzleonetutorialContainer = NuiContainer.Create("puzzleonetutorialContainer", new Vector2(0f,0f));
		puzzleonetutorialContainer.parent = root;
		
		mydepth = 5;
		mysize = 0.46f;
		
		Color colg = Color.white;
		colg.a = 0.40f;
			
		Color coldark = Color.black;
		coldark.a = 0.8f;

		puzzleonetutorialarrow1= NuiPicture.Create("puzzleonetutorialarrow1", Example.comp.mainBlendRenderer, new Vector2(0, 0f),  "arrow.png", mydepth);
		puzzleonetutorialarrow1.scale = new Vector2(1.5f,1.5f);
		puzzleonetutorialarrow1.parent = puzzleonetutorialContainer;
		puzzleonetutorialarrow2= NuiPicture.Create("puzzleonetutorialarrow2", Example.comp.mainBlendRenderer, new Vector2(0, 0f),  "arrow.png", mydepth);
		puzzleonetutorialarrow2.scale = new Vector2(1.5f,1.5f);
		puzzleonetutorialarrow2.parent = puzzleonetutorialContainer;
		
		puzzleonetutorialback1= NuiPicture.Create("puzzleonetutorialback1", Example.comp.mainBlendRenderer, new Vector2(400, 100f),  "WhiteBox.png", mydepth);
		puzzleonetutorialback1.scale = new Vector2(10f,5f);
		puzzleonetutorialback1.colour = colg;
		puzzleonetutorialback1.parent = puzzleonetutorialContainer;
		
		// The walkthrough text lines are children of the box, so their localPositionY values are
		// relative to it and move with it when a stage moves the box.
		puzzleonetutorialtext1 = NuiFlowingText.Create("puzzleonetutorialtext1", Example.comp.fontRenderer, new Vector2(0, 0f), 350, string.Empty, mysize, coldark, mydepth);
		puzzleonetutorialtext1.parent = puzzleonetutorialback1;
		puzzleonetutorialtext1.lineSpacingScale = 0.8f;

		puzzleonetutorialtext2 = NuiFlowingText.Create("puzzleonetutorialtext2", Example.comp.fontRenderer, new Vector2(0, 0f), 350, string.Empty, mysize, coldark, mydepth);
		puzzleonetutorialtext2.parent = puzzleonetutorialback1;
		puzzleonetutorialtext2.lineSpacingScale = 0.8f;

		puzzleonetutorialtext3 = NuiFlowingText.Create("puzzleonetutorialtext3", Example.comp.fontRenderer, new Vector2(0, 0f), 350, string.Empty, mysize, coldark, mydepth);
		puzzleonetutorialtext3.parent = puzzleonetutorialback1;
		puzzleonetutorialtext3.lineSpacingScale = 0.8f;

		puzzleonetutorialtext4 = NuiFlowingText.Create("puzzleonetutorialtext4", Example.comp.fontRenderer, new Vector2(0, 0f), 350, string.Empty, mysize, coldark, mydepth);
		puzzleonetutorialtext4.parent = puzzleonetutorialback1;
		puzzleonetutorialtext4.lineSpacingScale = 0.8f;
		
		puzzleonetutorialContainer.hiddenRecursive = true;
	   
	}
	
	/// <summary>
	/// Ends the current popup. Dismissing from map view leaves the update-time flag off, and
	/// dismissing from the grid turns it back on. Each case clears its flash flags and goes to
	/// DISMISS_POPUP.
	/// </summary>
	public void processXButtonPress()
	{
		buttonPress = 255;//xbutton;
		if(Grid.comp.viewModeAim == 1.0f)
		{
			restartTimerFlag=false;
		}
		else
		{
			restartTimerFlag=true;
			
		}
	
		switch(tutorialID)
		{
		case tutorialid.MAP_VIEW_NAVIGATION:
			tutorialStatus = tutorialstatus.DISMISS_POPUP;
			break;
		case tutorialid.PAUSE_BUTTON:
			Info.flashPause = false;
			tutorialStatus = tutorialstatus.DISMISS_POPUP;
			break;
		case tutorialid.PROGRESS_BUTTON:
			Grid.flashProgress = false;
			tutorialStatus = tutorialstatus.DISMISS_POPUP;
			break;
		case tutorialid.BUY_COINS:
			Grid.flashVC = false;
			Grid.flashTokens = false;
			tutorialStatus = tutorialstatus.DISMISS_POPUP;
			break;
		case tutorialid.OPENED_NEW_SECTIONS:
			tutorialStatus = tutorialstatus.DISMISS_POPUP;
			break;
		case tutorialid.ONLY_LOCKED_SECTIONS1:
			tutorialStatus = tutorialstatus.DISMISS_POPUP;
			// The first locked-sections hint chains into the second through the queue, so hints
			// being switched off blocks both.
			QueueATutorial(Tutorials.tutorialid.ONLY_LOCKED_SECTIONS2);
			lessonUserData[7] = 1;
			lessonTimer[7] = 0f;
			Grid.flashTokens = false;
				
			break;
		case tutorialid.ONLY_LOCKED_SECTIONS2:
			tutorialStatus = tutorialstatus.DISMISS_POPUP;
			break;
			
			
		
		}
		
	}
	
	/// <summary>
	/// Resets the record index to 0 and then switches off the top buttons, the navigation buttons
	/// and the grid, logging one code for each group.
	/// </summary>
	void DisableLotsOfButtons()
	{
		disabledButtonsArrayIndex = 0;
		
		Info.comp.topTouchButtonsContainer.disabledRecursive = true;
		Info.comp.pauseButton.disabledRecursive = true;

		Grid.comp.Coinsbutton.disabledRecursive = true;
		Grid.comp.Tokensbutton.disabledRecursive = true;
		Grid.comp.progressbutton.disabledRecursive = true;
		Grid.comp.shufflebutton.disabledRecursive = true;
		Grid.comp.undobutton.disabledRecursive = true;
		
		disabledButtonsArray[disabledButtonsArrayIndex] = TOP_BUTTONS_DISABLED;
		disabledButtonsArrayIndex++;
		
		Grid.comp.navButtonsContainer.disabledRecursive=true;
		disabledButtonsArray[disabledButtonsArrayIndex] = NAV_BUTTONS_DISABLED;
		disabledButtonsArrayIndex++;

		Grid.comp.gridContainer.disabledRecursive=true;
		Grid.comp.gridtouch.disabledRecursive = true;
		disabledButtonsArray[disabledButtonsArrayIndex] = GRID_DISABLED;
		disabledButtonsArrayIndex++;
		
	}
	
	/// <summary>
	/// Does nothing while hints are off. Otherwise it puts the ID in the first empty slot, without
	/// checking whether that ID is already queued.
	/// </summary>
	public void QueueATutorial(tutorialid type)
	{
		if(	PlayerProgress.Gethintson()==false) return;
		bool success = false;
		
		int index=0;
		
		while(success==false)
		{
			if(tutorialQueue[index] == Tutorials.tutorialid.NONE)
			{
				tutorialQueue[index] = type;
				success = true;
			}
			index++;
		}
		
	}
	
	
		// Variables
	Color textCol;
	Color headingCol;
	const int TUTORIAL_BUTTON_Y = -50;	// Position of the bottom 'OK' button for tutorials

	// Component instance
	static Tutorials m_component = null;

	
	/// <summary>
	/// Claims the first free slot. The start delay is the slot index divided by 15, so slot 3 waits
	/// 0.2 s, which staggers a burst of coins. Each flight lasts 0.6 s.
	/// </summary>
	public void GenerateACoin(float x, float y, int type)
	{
		int a;
		
		
		for(a=0;a<10;a++)
		{
			if(coins[a].state == 0)
			{
				float mydel = a;
				mydel /= 15f;
				coins[a].state = 1;
				coins[a].type = type;
				coins[a].timer = 0f;
				coins[a].timelength = 0.6f;
				coins[a].delay = mydel;
				coins[a].initialx = x;
				coins[a].initialy = y;
				coins[a].sprite.textureIndex = type;
				break;
			}
		}
		
		
	}
	
	/// <summary>
	/// Values 1 to 7 also serve as lesson slot indices through SetALessonsTimer.
	/// </summary>
	public enum tutorialid
	{
		NONE,
		MAP_VIEW_NAVIGATION,
		PAUSE_BUTTON,
		PROGRESS_BUTTON,
		BUY_COINS,
		OPENED_NEW_SECTIONS,
		ONLY_LOCKED_SECTIONS1,
		ONLY_LOCKED_SECTIONS2,
	}
	
	public enum tutorialstatus
	{
		PRESTART,
		START,
		WAITING_FOR_INPUT,
		DISMISS_POPUP,
	}
	
	/// <summary>
	/// Moves each active coin along a straight line with a hop. The delay runs out first, and the
	/// coin appears only after that.
	/// </summary>
	void ControlCoins()
	{
		int a;
		for(a=0;a<10;a++)
		{
			if(coins[a].state != 0)
			{
				if(coins[a].delay>0)
				{
					coins[a].delay -= Time.deltaTime;
				}
				else
				{
					coins[a].sprite.hidden = false;
					float t = coins[a].timer/coins[a].timelength;
					
					float initialx = coins[a].initialx;
					float initialy = coins[a].initialy;
					// These are offsets from the start, so at t = 1 the coin reaches x -540, or
					// -324 for a token after the +216, and y 440.
					float finalx = -540 - coins[a].initialx;
					float finaly = 440 - coins[a].initialy;
					
					if(Example.comp.orthosizescalefactor>1)
					{
						// When the ortho scale factor is above 1, the landing height becomes 360
						// times that factor.
						finaly = 360*Example.comp.orthosizescalefactor- coins[a].initialy;
					}
					
					if(coins[a].type == 1)
					{
						finalx+=216;
					}
					
					
					finalx *= t;
					finaly *= t;
					
					float hopheight = t;
					// The hop peaks at 150 halfway through and is about 0 at both ends. For
					// example, from (100, 0) at t = 0.5 the coin sits at x -220 and y 220 + 150 =
					// 370.
					hopheight = Mathf.Sin(hopheight*3.14f);
					
					hopheight *= 150f;
					
					coins[a].sprite.localPositionX = initialx+finalx;
					coins[a].sprite.localPositionY = initialy+finaly+hopheight;
					
					coins[a].timer += Time.deltaTime;
					// Once the timer passes the flight length, the slot is freed and the sprite
					// hidden, ready for GenerateACoin to reuse.
					if(coins[a].timer > coins[a].timelength)
					{
						coins[a].state = 0;
						coins[a].sprite.hidden = true;
					}
				}
			}
		}
		
		
	}

}
