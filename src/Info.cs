/*
 * Drives the top HUD: the coin, reward, token and progress counters, plus the pause button with
 * its sale label. CreateInfo builds every widget and must run before the per-frame code, which
 * reads those fields without null checks. Each frame, Update eases the top bar in or out, pulses
 * warning colours and wiggles the sale label, then MoveHeadingsBar places the widgets. The public
 * UpDate and Animate methods refresh the text from PlayerProgress. Awake publishes the instance
 * through comp, and public static flags such as flashPause switch the pulses.
 */
using UnityEngine;
public class Info : MonoBehaviour
{
    /// <summary>
    /// Time of the last one-step advance of the animated token count. It is static, so all
    /// instances share it.
    /// </summary>
    private static float tokenoldtime;
    /// <summary>
    /// Hint phase advanced by DealWithHint; it runs from 0 up to 2 and then wraps.
    /// </summary>
    public static float hintState = 0;
    public NuiText vcText;
    public NuiText vcText2;
    public NuiText tokensText;
    public NuiText progressText;
    public NuiContainer topTouchButtonsContainer;
    public NuiButton pauseButton
        ;
    public NuiFlowingText salepauseButtonText
        ;
    /// <summary>
    /// Seconds into the 15-second sale-label cycle driven by Update.
    /// </summary>
    float salejigglecount;
    /// <summary>
    /// Current visibility of the top bar, from 0 (hidden) to 1 (shown). Update eases it toward
    /// tophudonoffaim, and MoveHeadingsBar turns it into an offset.
    /// </summary>
    public float tophudonoff;
    public float tophudonoffaim;
    public float bottomhudonoff;
    public float bottomhudonoffaim;
    /// <summary>
    /// Set in Awake, so comp returns null until an Info has awoken.
    /// </summary>
    private static Info m_component;
    public static bool flashPause;
    public static bool flashMapViewButton;
    public static Info comp
    {
        get { return m_component; }
    }
    void Awake()
    {
        m_component = this;
    }
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Writes the displayed coin count, the last reward and the token total straight from
    /// PlayerProgress, with no animation.
    /// </summary>
    public void UpDateVCText()

    {
      
        int c = PlayerProgress.getCoinsShowing();
        vcText.text = "" + c;
        // With the doubler on, the reward is shown as half the total followed by x2; for example,
        // a reward of 50 shows +25x2.
        if (PlayerProgress.GetCoinDoubler()==1)
        {
            vcText2.text = "+" + PlayerProgress.getlastCoinsReward() / 2 + "x2";
        }
        else

        {
            vcText2.text = "+" + PlayerProgress.getlastCoinsReward();
        }

      
        tokensText.text = "" + PlayerProgress.GetTokens();
    }
    /// <summary>
    /// Each call either steps the shown token count toward the real total and wobbles it, then
    /// returns early, or, once caught up, shows the total with a regeneration countdown and may
    /// flash a free-tokens prompt.
    /// </summary>
    public void UpDateTokenText()
    {
        float timesincetokentick;

        timesincetokentick = Time.time - tokenoldtime;





        // OldTokensBeforeReward is the token count currently on screen; dif is how far it lags
        // behind the real total.
        int dif = (PlayerProgress.GetTokens() - PlayerProgress.OldTokensBeforeReward);
        // If tokens were spent, the shown count snaps down at once instead of animating.
        if (dif < 0)
        {
            PlayerProgress.OldTokensBeforeReward = PlayerProgress.GetTokens();
        }
        if (dif > 0)
        {
            // Lags beyond 1000 are cut so that at most 1000 remain to count; for example, 1500
            // tokens with 0 shown sets the shown value to 500.
            if (PlayerProgress.OldTokensBeforeReward + 1000 < PlayerProgress.GetTokens())
            {
                PlayerProgress.OldTokensBeforeReward = PlayerProgress.GetTokens() - 1000;
            }
            else
            {
                // Small gaps step only every 0.1 s so the last few tokens stay visible; larger
                // gaps may step every 0.025 s, but never more than once per call.
                float tick = 0.025f;

                if (dif < 10)
                {
                    tick = 0.1f;
                    // Only a gap of exactly 9 passes both tests, so the fanfare plays on every
                    // call while the gap is 9.
                    if (dif > 8)
                    {
                        Sfx.instance.Play("fanfare3");
                    }
                }
                // Step sizes are 1, then 2 when the gap exceeds 50, then 7 when it exceeds 100; a
                // gap of 120 falls to 113 after one step.
                if (timesincetokentick> tick)
                {
                    PlayerProgress.OldTokensBeforeReward++;
                    if (dif > 50)
                    {
                        PlayerProgress.OldTokensBeforeReward++;
                    }
                    if (dif > 100)
                    {
                        PlayerProgress.OldTokensBeforeReward += 5;
                    }

                    tokenoldtime = Time.time;
                   
                }
          
            tokensText.text = "" + PlayerProgress.OldTokensBeforeReward;
                // The absolute sine gives a scale between 0.425 and about 0.492 that pulses
                // roughly six times per second.
                float tokjiggle = Mathf.Sin(Time.time * 20);
                if (tokjiggle < 0)
                {
                    tokjiggle = -tokjiggle;

                }
                tokjiggle /= 15;
                tokjiggle += 0.425f;
                tokensText.scale = new Vector2(tokjiggle, tokjiggle);
                // Returning here skips the countdown and the free-tokens flash until the count has
                // caught up.
                return;
            }
        }

        tokensText.scale = new Vector2(0.425f, 0.425f);
        int maxtokensregen = PlayerProgress.getMaxRegenTokens();
        if (PlayerProgress.GetTokens() >= maxtokensregen)
        {
            tokensText.text = "" + PlayerProgress.GetTokens();
        }
        else
        {
            tokensText.text = "" + PlayerProgress.GetTokens() + " (";
            // now is seconds since local midnight (01:02:03 gives 3723), which is subtracted from
            // getTokenTime to get the seconds shown.
            System.DateTime date1 = System.DateTime.Now;
            int now = date1.Second;


            now += (date1.Minute * 60);
            now += (date1.Hour * 60 * 60);

            int timeleft = PlayerProgress.getTokenTime() - now;
            tokensText.text += PlayerProgress.makeasmalltimestring(timeleft);
            tokensText.text += ")";
            tokensText.scale = new Vector2(0.35f, 0.425f);
        }

        // The rotation and plus-sign scale are reset on every call, so the flash below leaves
        // nothing behind once its conditions fail.
        Grid.comp.Tokensbutton.localRotation = 0;
        Grid.comp.Tokensplussign.scale = new Vector2(1.5f,1.5f);

        // The prompt appears only in view mode 1, with 20 or fewer tokens and no token sale or
        // special offer running.
        if ((Grid.comp.viewModeAim == 1) && (PlayerProgress.GetTokens() <= 20) && ((!Exchange.comp.AreTokensOnSale()) && (!Exchange.comp.AreTokensOnSpecialOffer())))
        {
            // Bit 4 of the whole seconds flips every 4 seconds, so the prompt replaces the count
            // for 4 seconds out of every 8.
            int flashit = ((int)Time.time) &4;
            if (flashit == 0)
            {
                tokensText.text = Dravevia.TextHandler.GetString("extrafreetokensMess");
                // With s = sin(10t), the button rocks by s*30, the text scales by (s+1)/20+1 (from
                // 1 to 1.1) and the plus sign by 3(s+1)/20+1 (from 1 to 1.3); at s = 1 the plus
                // sign reaches 1.95.
                float moretokjiggle = Mathf.Sin(Time.time * 10);
                Grid.comp.Tokensbutton.localRotation = moretokjiggle* 30;

                moretokjiggle++;
                moretokjiggle /=20;
                moretokjiggle ++;
                tokensText.scale = new Vector2(0.35f * moretokjiggle, 0.425f * moretokjiggle);

                moretokjiggle--;
                moretokjiggle *= 3;
                moretokjiggle++;

                Grid.comp.Tokensplussign.scale = new Vector2(1.5f * moretokjiggle, 1.5f * moretokjiggle);

            }
        }
    }
    /// <summary>
    /// Counts the displayed coin total up by one per call toward the real total, and runs down the
    /// time the last reward stays visible.
    /// </summary>
    public void AnimateVCText()
        
        
        {
        float time = PlayerProgress.getlastCoinsRewardshowtime();


        int c = PlayerProgress.getCoinsShowing();
        int coins = PlayerProgress.GetCoins();

        if (c < coins)
        {
            c++;
        }
        // Large gaps jump straight to the total: showing 50 with 200 coins steps to 51, finds a
        // gap of 149 and shows 200, while showing 150 just steps to 151.
        if (coins - c >= 100)
        {
            c = coins;
        }
        PlayerProgress.SetCoinsShowing(c);

        vcText.text = "" + c;




        // When the time runs out, the reward text is cleared and the stored time is held at zero.
        time -= Time.deltaTime;

        if (time < 0)
        {
            time = 0;
            vcText2.text = "";
        }
        PlayerProgress.setlastCoinsRewardshowtime(time);
        
    }
    public void UpDateProgressText()
    {
        progressText.text = "" + PlayerProgress.GetNumberOfSectionsCompleted()+"/"+ "400";

    }

    /// <summary>
    /// Builds the top HUD widgets and wires the pause button. Update and MoveHeadingsBar read the
    /// fields assigned here every frame, so this must run first.
    /// </summary>
    public void CreateInfo(NuiControlRenderer fontRenderer, NuiRoot root)
    {
        float xpos = 0;
        float ypos = 400;
        float scale = 1f;
        float rot = 10;

        Grid.SetupColourSwatches();

        // Both bars start hidden and aimed hidden; Update then eases them toward their aims.
        tophudonoff = 0;
        tophudonoffaim = 0;
        bottomhudonoff=0;
        bottomhudonoffaim = 0;
        topTouchButtonsContainer = NuiContainer.Create("topTouchButtonsContainer", new Vector2((float)0, (float)0));
        topTouchButtonsContainer.parent = root;
        rot = 0;
        xpos = 540;
        ypos = 9;
      

        this.pauseButton = NuiButton.Create("pauseButton", Example.comp.mainBlendRenderer
                        , new Vector2(xpos, ypos), "Hud_Options_An.png", "Hud_Options_Ap.png"
                        , "Hud_Options_Al.png", rot);
        this.pauseButton.parent = Grid.comp.HudBar;
        this.pauseButton.scale = new Vector2((float)1.5, (float)1.5);
        // Touching pause dismisses the puzzle select box, records the touch, sets the pause
        // tutorial timer to -120, opens the main pause popup and clears Example's updateTimeFlag.
        this.pauseButton.onTouchEnded += delegate(NuiButton a, CustomTouch b)
        {
            Sfx.instance.Play("select");
            Titles.comp.dismissPuzzleSelectBox();
            PlayerProgress.Settouchedpausebutton();

            Tutorials.comp.SetALessonsTimer(Tutorials.tutorialid.PAUSE_BUTTON, -120);

            Popup.comp.doingPopup = true;
            Popup.comp.popupStatus = Popup.popupstatus.START;
            Popup.comp.popupID = Popup.popupid.MAIN_GAME_PAUSE;

            Example.comp.updateTimeFlag = false;

        };
        topTouchButtonsContainer.lockedRecursive = true;
        this.pauseButton.lockedRecursive = true;
       
        float fontsize = 0.35f;

        // The sale label is a child of the pause button, so it moves with it. It starts hidden,
        // and Update only wiggles it.
        this.salepauseButtonText= NuiFlowingText.Create("saleLabelText0", Example.comp.fontRenderer, new Vector2(-40, -42),
            40, string.Empty, fontsize, Color.white, (float)0);
        salepauseButtonText.parent = this.pauseButton;
        salepauseButtonText.lineSpacingScale = 0.9f;
        this.salepauseButtonText.text = Dravevia.TextHandler.GetString("saleMess");
        this.salepauseButtonText.hiddenRecursive = true;


        rot = 0;

        fontsize = 0.425f;

        xpos = -540;
        ypos = 449;
        // MoveHeadingsBar overwrites these Y positions once Update runs, so only the X values here
        // last.
        this.vcText = NuiText.Create("vcText", fontRenderer, new Vector2(xpos, ypos)
                        , "4321", fontsize, Color.white, rot);
        vcText.parent = root;


        fontsize = 0.3f;

        xpos = -510;
        ypos = 466;
        this.vcText2 = NuiText.Create("vcText2", fontRenderer, new Vector2(xpos, ypos)
                        , "+123", fontsize, Color.white, rot);
        vcText2.horizontalAnchor = Nui.HorizontalAnchor.Left;
        vcText2.parent = root;

        fontsize = 0.425f;

        xpos = -324;
        ypos = 415;
        this.tokensText = NuiText.Create("tokensText", fontRenderer, new Vector2(xpos, ypos)
                        , "0", fontsize, Color.white, rot);
        tokensText.parent = root;



        fontsize = 0.425f;


        xpos = -108;
        ypos = 514;
        progressText = NuiText.Create("progressText", fontRenderer, new Vector2(xpos, ypos)
                        , "1234/5000", fontsize, Grid.hudtextcol, rot);
        progressText.parent = root;






    }
    /// <summary>
    /// While no popup is showing, hintState rises by 4 per second and wraps to 0 on reaching 2,
    /// giving one cycle every half second.
    /// </summary>
    public void DealWithHint()
    {
        if (!Popup.comp.doingPopup)
        {

            
            {
                hintState += Time.deltaTime * 4;
                if (hintState >= 2)
                {
                    hintState = 0;
                }
                else
                if (hintState >= (1))
                {
                   
                    return;
                }
            }


        }

    }
    // Update is called once per frame
    void Update()
    {
        if (Example.newGameStatus==(int)Example.newgamestatus.OFF)
        {
            tophudonoffaim = 0;
        }
        // Both values move toward their aims at 8 units per second and are clamped at the aim, so
        // going from 0 to 1 takes an eighth of a second with no overshoot.
        float onoffadjust = Time.deltaTime*8;
        if (tophudonoff < tophudonoffaim)
        {
            tophudonoff += onoffadjust;
            if (tophudonoff > tophudonoffaim)
            {
                tophudonoff = tophudonoffaim;
            }
        }
        if (tophudonoff > tophudonoffaim)
        {
            tophudonoff -= onoffadjust;
            if (tophudonoff < tophudonoffaim)
            {
                tophudonoff = tophudonoffaim;
            }
        }
        if (bottomhudonoff < bottomhudonoffaim)
        {
            bottomhudonoff += onoffadjust;
            if (bottomhudonoff > bottomhudonoffaim)
            {
                bottomhudonoff = bottomhudonoffaim;
            }
        }
        if (bottomhudonoff > bottomhudonoffaim)
        {
            bottomhudonoff -= onoffadjust;
            if (bottomhudonoff < bottomhudonoffaim)
            {
                bottomhudonoff = bottomhudonoffaim;
            }
        }

        // This runs after the easing, so a new aim only moves the bars from the next frame; it
        // also overrides the newGameStatus reset at the top.
        if (Grid.comp.viewModeAim==1)
        {
            bottomhudonoffaim = 0;
            tophudonoffaim = 1;
        }




        // Fully shown (1) gives an offset of 0, and hidden (0) gives 300, which MoveHeadingsBar
        // adds to every widget's Y.
        float HudBarQuantity = 300;
        float HudBarposouter = (1 - tophudonoff) * HudBarQuantity;
        this.MoveHeadingsBar(HudBarposouter);

        Color redmessageblend = Color.white;
        // flashit advances 32 per second; its low 5 bits fold into a triangle wave running 0 to 15
        // and back to 0 once per second.
        int flashit = ((int)(Time.time*32));

        // Addition binds before &, so flas2 is zero for 32 of every 128 counts: one second in
        // every four opens the low-tokens and low-coins pulses.
        int flas2 = flashit + 16&96;
        flashit &= 31;
        if (flashit > 15)
        {
            flashit = 31 - flashit;


        }
        // The grey level runs from 0.33 at the triangle's low point to about 0.955 at 15.
        float redmessageblendlevel = flashit;
        redmessageblendlevel /= 24;
        redmessageblendlevel += 0.33f;
        redmessageblend.r = redmessageblendlevel;
        redmessageblend.g = redmessageblendlevel;
        redmessageblend.b = redmessageblendlevel;

        Color whitemessageblend = Color.white;


        if (flashPause)
        {
            pauseButton.upColour = redmessageblend;
        }
        else
        {
            pauseButton.upColour = whitemessageblend;

        }

        

        // The sale counter wraps every 15 seconds. The label moves only from 5 s to 5 s + 1.2566
        // s; outside that window the time is 0, whose sine leaves the label at rest.
        salejigglecount += Time.deltaTime;
        if (salejigglecount > 15f)
        {
            salejigglecount = 0;
        }
        if (salejigglecount < 0)
        {
            salejigglecount = 0;
        }
        float salejiggletime = salejigglecount-5;
        if (salejiggletime< 0)
        {
            salejiggletime = 0;
        }
        if (salejiggletime > 1.2566f)
        {
            salejiggletime = 0;
        }
        // The bounce height is |sin(10t)|*8, so the label rises up to 8 above its rest position of
        // -42, and the rotation below swings up to 4 either way.
        float jiggleval = Mathf.Sin(salejiggletime*10);
        jiggleval *= 8;
        if (jiggleval < 0)
        {
            jiggleval = -jiggleval;
        }
        salepauseButtonText.localPositionY = jiggleval - 42;
        jiggleval = Mathf.Sin(salejiggletime*20);
        jiggleval *= 4;

        salepauseButtonText.localRotation = jiggleval;

                // Below 1 token the text pulses grey while the gate is open; otherwise it gets the
                // normal HUD colour, and coins under 100 follow the same rule.
                if ((PlayerProgress.GetTokens() < 1)&&(flas2 == 0))
        {
            tokensText.colour= redmessageblend;
        }
                else
                {
                    tokensText.colour = Grid.hudtextcol;
                }

        if ((PlayerProgress.GetCoins() < 100) && (flas2==0))
        {
            vcText.colour = redmessageblend;
        }
        else
        {
            vcText.colour = Grid.hudtextcol;
        }

        vcText2.colour = Grid.hudtextcol;

        // Counters and their buttons are unhidden every frame, undoing any earlier hidden setting.
        Grid.comp.Tokensbutton.hiddenRecursive = false;
        Grid.comp.Coinsbutton.hiddenRecursive = false;
        vcText.hiddenRecursive = false;
        vcText2.hiddenRecursive = false;
        tokensText.hiddenRecursive = false;
    }
    /// <summary>
    /// Places the HUD bar, pause container and counters from one Y value: aimy minus 100, plus
    /// fixed offsets and Grid's HUDBoxOffset. With aimy 0 and no offset, the bar sits at 420 and
    /// the counters at 390.
    /// </summary>
    public void MoveHeadingsBar(float aimy)
    {
        float param = aimy;
        param -= 100;
        Grid.comp.HudBar.localPositionY = param + 520 + Grid.comp.HUDBoxOffset;
        Info.comp.topTouchButtonsContainer.localPositionY = param + 0 + Grid.comp.HUDBoxOffset;

        // While the token count is still animating, its text also bobs up by as much as 4.
        if (PlayerProgress.GetTokens() == PlayerProgress.OldTokensBeforeReward)
        {
            Info.comp.tokensText.localPositionY = param + 490 + Grid.comp.HUDBoxOffset;
        }
        else
        {
            float tokjiggle = Mathf.Sin(Time.time * 20);
            if (tokjiggle < 0)
            {
                tokjiggle = -tokjiggle;

            }
            Info.comp.tokensText.localPositionY = param + 490 + Grid.comp.HUDBoxOffset +(tokjiggle*4);
        }





        Info.comp.vcText.localPositionY = param + 490 + Grid.comp.HUDBoxOffset;
        Info.comp.vcText2.localPositionY = param + 508 + Grid.comp.HUDBoxOffset;
        Info.comp.progressText.localPositionY = param + 490 + Grid.comp.HUDBoxOffset;
    }
}
