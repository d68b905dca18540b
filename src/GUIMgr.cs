/*
 * Draws the in-game immediate-mode interface on every OnGUI pass: experience bar, mission tips,
 * menu button, time left, score and whichever single popup window m_showWinState selects. Buttons
 * inside the menu and its sub-windows change m_showWinState, and the following pass draws the
 * chosen window instead; most sub-windows lead back to the menu through ShowMenu. The on-screen
 * touch buttons and joysticks are hidden while a window is open by pushing their offsets far off
 * screen, and put back to fixed offsets otherwise. Start must run before OnGUI, because it looks
 * up by name the goal, manager and touch control objects that every later call uses. Game,
 * mission, language and progress state all live on the shared GlobalMgr component, which this
 * class reads and writes directly.
 */
using UnityEngine;

public class GUIMgr : MonoBehaviour {
	#region member
	// other
	Goal 		m_GoalScriptA;
	Goal 		m_GoalScriptB;
	GameObject 	globalMgr;
	GlobalMgr 	globalMgrScript;

	//gui member
	public bool MenuClicked;
	public GUISkin customSkin;
	private float sliderValue = 1f;
	private float maxSliderValue = 10f;

	/// <summary>
	/// HUD boxes are stacked down the left edge at 45 px steps, each 40 px high, which leaves a 5
	/// px gap between them.
	/// </summary>
	private Rect rectMenu  = new Rect(0, 0, 200, 40);
	private Rect rectTime  = new Rect(0, 45, 200, 40);
	private Rect rectScore = new Rect(0, 90, 200, 40);
	/// <summary>
	/// Sized from the screen once, when the component is created. Every popup uses this same rect
	/// and window id 0, and each window call stores the returned rect back, so a dragged position
	/// carries over from one window to the next.
	/// </summary>
	private Rect rectWindow= new Rect(0, 100,Screen.width, Screen.height - 100);
	/// <summary>
	/// Centered panel a third of the screen wide and high, placed a third in and a quarter down; on
	/// a 1200x900 screen that is x 400, y 225, 400 by 300. The wait, result and mission tip boxes
	/// all share it.
	/// </summary>
	private Rect rectInfo  = new Rect(Screen.width / 3, Screen.height / 4, Screen.width / 3, Screen.height / 3);

	/// <summary>
	/// Drag handle in window-local coordinates: only the top 10 px strip of a window can be used to
	/// drag it.
	/// </summary>
	private Rect winRectDrag = new Rect(0, 0, Screen.width, 10); // For Drag View

	//normal view
	public string strTitle = "~~~";
	/// <summary>
	/// Public, but Start replaces each touch control reference with the one found by object name.
	/// </summary>
	public EasyButton m_ETBtnDraw;
	public EasyButton m_ETBtnHitHeavy;
	public EasyButton m_ETBtnHitLight;
	public EasyButton m_ETBtnSpeedup;
	public EasyButton m_ETBtnJump;
	public EasyJoystick m_JoystickLeft;
	public EasyJoystick m_JoystickRight;
	public Texture2D ExpBackground;
	public Texture2D ExpFrontground;

	//show view
	public enum showWinState{
		EnumShowWinState_None,
		EnumShowWinState_Menu,
		EnumShowWinState_SkillSelect,
		EnumShowWinState_SkillConfirm,
		EnumShowWinState_Language,
		EnumShowWinState_Setting,
		EnumShowWinState_Info,
		EnumShowWinState_Tutorial,
		EnumShowWinState_Practice,
	}
	public showWinState m_showWinState;

	/// <summary>
	/// One scroll offset shared by every window's scroll view, so it is kept when switching
	/// windows.
	/// </summary>
	public Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Resource name of the finger icon used on buttons; blinkFinger switches it once per second.
	/// </summary>
	public string strResFingerNow;
	#endregion

	#region Start Until
	// Use this for initialization
	void Start () {
		// GameObject.Find returns null when no object has that name, so a missing object makes
		// these lines throw NullReferenceException and stops the rest of Start.
		m_GoalScriptA 	= GameObject.Find("CubeGoalA").GetComponentInChildren<Goal>();
		m_GoalScriptB 	= GameObject.Find("CubeGoalB").GetComponentInChildren<Goal>();
		globalMgr 		= GameObject.Find("GameObjectGlobalMgr");
		globalMgrScript = GameObject.Find("GameObjectGlobalMgr").GetComponent<GlobalMgr>();

		// Fills strTitle from the saved hit count before the first OnGUI pass.
		GetTitle();

		// LastNormalQuit is cleared to 0 on every start and set to 1 only by the Quit button.
		// Reading 0 therefore means the last session ended some other way, and the next game start
		// time is set as the Quit button would have done. The default of 1 skips this on a first
		// run.
		if(PlayerPrefs.GetInt("LastNormalQuit", 1) == 0)
		{
			globalMgrScript.SetNextGameStartTime();
		}
		PlayerPrefs.SetInt("LastNormalQuit", 0);

		// easytoch member
		m_ETBtnDraw = GameObject.Find("ETBtnDraw").GetComponent<EasyButton>();
		m_ETBtnHitHeavy = GameObject.Find("ETBtnHitHeavy").GetComponent<EasyButton>();
		m_ETBtnHitLight = GameObject.Find("ETBtnHitLight").GetComponent<EasyButton>();
		m_ETBtnSpeedup = GameObject.Find("ETBtnSpeedup").GetComponent<EasyButton>();
		m_ETBtnJump = GameObject.Find("ETBtnJump").GetComponent<EasyButton>();
		m_JoystickLeft = GameObject.Find("JoystickLeft").GetComponent<EasyJoystick>();
		m_JoystickRight = GameObject.Find("JoystickRight").GetComponent<EasyJoystick>();
		// The game opens with no popup, so the first pass shows the HUD and touch controls.
		m_showWinState = showWinState.EnumShowWinState_None;
	}
	#endregion

	#region easyTouch
	/// <summary>
	/// Pushes every touch control 10000 px to the right, off any normal screen, instead of
	/// disabling it. OnGUI calls this on each pass while a window is open.
	/// </summary>
	public void EasyTouchHide()
	{
		m_ETBtnDraw.Offset	 	= new Vector2 (10000f, 0f);
		m_ETBtnHitHeavy.Offset	= new Vector2 (10000f, 0f);
		m_ETBtnHitLight.Offset	= new Vector2 (10000f, 0f);
		m_ETBtnSpeedup.Offset	= new Vector2 (10000f, 0f);
		m_ETBtnJump.Offset		= new Vector2 (10000f, 0f);
		m_JoystickLeft.JoystickPositionOffset = new Vector2 (10000f,0f);
		m_JoystickRight.JoystickPositionOffset = new Vector2 (10000f,0f);
	}

	/// <summary>
	/// Puts all seven touch controls back at their fixed layout offsets.
	/// </summary>
	public void EasyTouchShow()
	{
		EasyTouchShowJoystickRight();
		EasyTouchShowJoystickLeft();
		EasyTouchShowETBtnJump();
		EasyTouchShowETBtnSpeedup();
		EasyTouchShowETBtnHitLight();
		EasyTouchShowETBtnDraw();
		EasyTouchShowBtnHitHeavy();
	}

	/// <summary>
	/// Each show method sets the offset of one control only, so a single control can be brought
	/// back without the others.
	/// </summary>
	public void EasyTouchShowJoystickRight()
	{
		m_JoystickRight.JoystickPositionOffset = new Vector2 (-10f,0f);
	}

	public void EasyTouchShowJoystickLeft()
	{
		m_JoystickLeft.JoystickPositionOffset = new Vector2 (10f,0f);
	}

	public void EasyTouchShowETBtnJump()
	{
		m_ETBtnJump.Offset	 	= new Vector2 (-300f, -50f);
	}

	public void EasyTouchShowETBtnSpeedup()
	{
		m_ETBtnSpeedup.Offset	= new Vector2 (-10f, -420f);
	}

	public void EasyTouchShowETBtnHitLight()
	{
		m_ETBtnHitLight.Offset	= new Vector2 (-10f, -280f);
	}

	public void EasyTouchShowETBtnDraw()
	{
		m_ETBtnDraw.Offset	 	= new Vector2 (10f, -280f);
	}

	public void EasyTouchShowBtnHitHeavy()
	{
		m_ETBtnHitHeavy.Offset	= new Vector2 (-160f, -280f);
	}
	#endregion

	#region GUI Draw
	/// <summary>
	/// Unity may call OnGUI several times a frame, once per GUI event, so a state change made
	/// inside one pass shows up from the next pass. The experience bar and mission tips are drawn
	/// before the popup checks, so they appear under every window too.
	/// </summary>
	void OnGUI () {
		GUI.skin = customSkin;

		blinkFinger();
		ExpBarDraw();
		MissionTips();

		// Depth orders this script among other OnGUI scripts; lower values are drawn on top.
		GUI.depth = 1;
		// Each popup state hides the touch controls, draws only its own window and returns, so the
		// menu button, timer, score and info boxes are skipped while it is open.
		if(m_showWinState == showWinState.EnumShowWinState_SkillConfirm)
		{
			EasyTouchHide();
			ShowWinSkillSelectedInfo();
			return;
		}
		else if(m_showWinState == showWinState.EnumShowWinState_SkillSelect)
		{
			EasyTouchHide();
			ShowWinSkillSelect();
			return;
		}
		else if(m_showWinState == showWinState.EnumShowWinState_Language)
		{
			EasyTouchHide();
			ShowWinLanguage();
			return;
		}
		else if(m_showWinState == showWinState.EnumShowWinState_Setting)
		{
			EasyTouchHide();
			ShowWinSetting();
			return;
		}
		else if(m_showWinState == showWinState.EnumShowWinState_Info)
		{
			EasyTouchHide();
			ShowWinInfo();
			return;
		}
		else if(m_showWinState == showWinState.EnumShowWinState_Tutorial)
		{
			EasyTouchHide();
			ShowWinTutorial();
			return;
		}
		else if(m_showWinState == showWinState.EnumShowWinState_Practice)
		{
			EasyTouchHide();
			ShowWinPractice();
			return;
		}
		//only the mission mode no easytouch button
		if (globalMgrScript.m_GameState != GlobalMgr.EnumGameState.EnumGameState_Start_PRACTICE_MISSION) {
			EasyTouchShow ();
		}

		// While the menu is open the mission is stopped and the controls are hidden again on every
		// pass, overriding the show call just above. Otherwise the Draw and Speedup buttons mirror
		// the manager's activation flags on each pass.
		if (m_showWinState == showWinState.EnumShowWinState_Menu) {
			globalMgrScript.MissionStop ();
			EasyTouchHide();
		} else {
			if (globalMgrScript.m_ETBtnDraw_isActivated) {
				m_ETBtnDraw.isActivated = true;
			} else {
				m_ETBtnDraw.isActivated = false;
			}
			if (globalMgrScript.m_ETBtnSpeedup_isActivated) {
				m_ETBtnSpeedup.isActivated = true;
			} else {
				m_ETBtnSpeedup.isActivated = false;
			}
			if (globalMgrScript.m_GameState != GlobalMgr.EnumGameState.EnumGameState_Start_PRACTICE_MISSION) {
				EasyTouchShow ();
			}
		}

		// GUI.Button returns true only on the pass that handles the click, so MenuClicked is true
		// for a single pass.
		MenuClicked = GUI.Button(rectMenu, globalMgrScript.lanUI_Menu);
		// Time left is the game end time minus now, clamped at zero and shown with two decimals;
		// an end time of 130.5 at time 100.25 shows "30.25", and any time past the end shows
		// "0.00".
		float tmpTimeLeft =  globalMgrScript.thisGameEndTime - Time.time;
		tmpTimeLeft = (tmpTimeLeft > 0)? tmpTimeLeft : 0;
		GUI.Box(rectTime, globalMgrScript.lanUI_Box_Time + string.Format("{0:F2}", tmpTimeLeft ));
		GUI.Box(rectScore, m_GoalScriptA.CntBeHitIn + " : " + m_GoalScriptB.CntBeHitIn);

		// Before the turn starts, a wait box shows the player's rank title and a tip text read
		// from the manager.
		if(!globalMgrScript.turnStart)
		{
			GetTitle();
			// GetTitle both updates strTitle and returns it. The info window works the title out
			// again when drawn, in the language of the moment.
			GUI.Box(rectInfo,globalMgrScript.lanUI_Box_Wait + GetTitle() + "\n" + globalMgrScript.FirebaseRemote_Tips1);
		}

		// During the rest between games the result is EVEN unless one goal count is higher. The
		// countdown uses F0, which rounds, so 4.6 seconds shows as "5".
		if(globalMgrScript.m_GameState == GlobalMgr.EnumGameState.EnumGameState_Stop_AD_TIME)
		{	
			string strEvaluation = globalMgrScript.lanUI_Box_Result_EVEN;
			if(m_GoalScriptA.CntBeHitIn > m_GoalScriptB.CntBeHitIn)
				strEvaluation = globalMgrScript.lanUI_Box_Result_WIN;
			else if(m_GoalScriptA.CntBeHitIn < m_GoalScriptB.CntBeHitIn)
				strEvaluation = globalMgrScript.lanUI_Box_Result_LOST;
			GUI.Box(rectInfo, strEvaluation + globalMgrScript.lanUI_Box_Rest + 
				string.Format("{0:F0}", globalMgrScript.nextGameStartLeftTime));
		}

		// The menu button toggles between Menu and None and stops the mission either way. Popup
		// states return earlier, so the button is only drawn, and the toggle only runs, from None
		// or Menu.
		if (MenuClicked) {
			if (m_showWinState == showWinState.EnumShowWinState_Menu) {
				globalMgrScript.MissionStop ();
				m_showWinState = showWinState.EnumShowWinState_None;
			} else {
				globalMgrScript.MissionStop ();
				m_showWinState = showWinState.EnumShowWinState_Menu;
			}
		}

		// WindowFunction itself chooses the content by game state, so the same window call serves
		// the rest period and normal play.
		if(m_showWinState == showWinState.EnumShowWinState_Menu)
		{
			globalMgrScript.MissionStop ();
			if(globalMgrScript.m_GameState == GlobalMgr.EnumGameState.EnumGameState_Stop_AD_TIME)
			{
				rectWindow = GUI.Window(0, rectWindow, WindowFunction, string.Empty);
			}
			else
			{
				rectWindow = GUI.Window(0, rectWindow, WindowFunction, string.Empty);
			}
		}
	}


	/// <summary>
	/// During the rest period the menu window shows only the countdown, with no buttons and no drag
	/// strip. Otherwise it lists the menu buttons inside a scroll view, and each button logs an
	/// analytics event named after its label field before acting.
	/// </summary>
	void WindowFunction(int windowID)
	{
		if( globalMgrScript.m_GameState == GlobalMgr.EnumGameState.EnumGameState_Stop_AD_TIME)
		{
			GUILayout.Box(globalMgrScript.lanUI_Box_Rest2+ string.Format("{0:F0}", globalMgrScript.nextGameStartLeftTime));
		}
		else
		{
			// DragWindow must be called inside the window function; winRectDrag limits dragging to
			// the top strip.
			GUI.DragWindow(winRectDrag);

			scrollPosition = GUILayout.BeginScrollView(scrollPosition,GUIStyle.none);
			// The icon is loaded again on each pass from strResFingerNow, which is why it blinks
			// between the two finger images.
			if(GUILayout.Button(new GUIContent(globalMgrScript.lanUI_Tutorial,Resources.Load(strResFingerNow) as Texture)))
			{
				firebaseLog("lanUI_Tutorial", "{\"Foo\":\"0\"}");
				m_showWinState = showWinState.EnumShowWinState_Tutorial;
				// Returning right after changing the state skips the rest of the menu for this
				// pass. The scroll view is closed first.
				GUILayout.EndScrollView();
				return;
			}
			// While a game against the AI is running, the menu offers Continue, which just closes
			// the window. Outside it, Match and Practice are offered.
			if (globalMgrScript.m_GameState == GlobalMgr.EnumGameState.EnumGameState_Start_VS_AI) {
				if (GUILayout.Button (new GUIContent (globalMgrScript.lanUI_Continue, Resources.Load (strResFingerNow) as Texture))) {
					firebaseLog ("lanUI_Continue", "{\"Foo\":\"0\"}");
					CloseWin ();
				}
			} else {
				if (GUILayout.Button (new GUIContent (globalMgrScript.lanUI_Match, Resources.Load (strResFingerNow) as Texture))) {
					firebaseLog ("lanUI_Match", "{\"Foo\":\"0\"}");
					if (globalMgrScript.m_GameState != GlobalMgr.EnumGameState.EnumGameState_Stop_AD_TIME && 
						globalMgrScript.m_GameState != GlobalMgr.EnumGameState.EnumGameState_Start_VS_AI) {
						// Starts a new game against the AI: state set, end time moved to now plus
						// one game's length (at time 50 with a 180 s game it ends at 230), both
						// goal counts cleared, popup closed, then newTurnStart is called on the
						// manager.
						globalMgrScript.m_GameState = GlobalMgr.EnumGameState.EnumGameState_Start_VS_AI;
						globalMgrScript.thisGameEndTime = Time.time + globalMgrScript.timeOneGame;
						m_showWinState = showWinState.EnumShowWinState_None;
						m_GoalScriptA.CntBeHitIn = 0;
						m_GoalScriptB.CntBeHitIn = 0;

						globalMgrScript.newTurnStart ();
					} else {
						CloseWin ();
					}
				}
				if (GUILayout.Button (new GUIContent (globalMgrScript.lanUI_Practice, Resources.Load (strResFingerNow) as Texture))) {
					firebaseLog ("lanUI_Practice", "{\"Foo\":\"0\"}");
					m_showWinState = showWinState.EnumShowWinState_Practice;
					GUILayout.EndScrollView ();
					return;
				}
			}
			if (GUILayout.Button (new GUIContent (globalMgrScript.lanUI_Language, Resources.Load (strResFingerNow) as Texture))) {
				firebaseLog ("lanUI_Language", "{\"Foo\":\"0\"}");
				m_showWinState = showWinState.EnumShowWinState_Language;
				GUILayout.EndScrollView ();
				return;
			}
			// Logs the event and re-enters the menu state through ShowMenu, so the menu stays
			// open.
			if (GUILayout.Button (globalMgrScript.lanUI_LAN)) {
				firebaseLog ("lanUI_LAN", "{\"Foo\":\"0\"}");
				ShowMenu ();
			}
			if (GUILayout.Button (globalMgrScript.lanUI_Setting)) {
				firebaseLog ("lanUI_Setting", "{\"Foo\":\"0\"}");
				m_showWinState = showWinState.EnumShowWinState_Setting;
				GUILayout.EndScrollView ();
				return;
			}
			if (GUILayout.Button (globalMgrScript.lanUI_Infomation)) {
				firebaseLog ("lanUI_Infomation", "{\"Foo\":\"0\"}");
				m_showWinState = showWinState.EnumShowWinState_Info;
				GUILayout.EndScrollView ();
				return;
			}
			if (GUILayout.Button (new GUIContent (globalMgrScript.lanUI_Return, Resources.Load ("Wrong") as Texture))) {
				firebaseLog ("lanUI_Return", "{\"Foo\":\"0\"}");
				CloseWin ();
			}
			// Stores LastNormalQuit as 1 before quitting, so the next Start skips its own
			// SetNextGameStartTime call; this button makes that call itself instead.
			if (GUILayout.Button (globalMgrScript.lanUI_Quit)) {
				firebaseLog ("lanUI_Quit", "{\"Foo\":\"0\"}");
				PlayerPrefs.SetInt ("LastNormalQuit", 1);
				globalMgrScript.SetNextGameStartTime ();
				Application.Quit ();
			}
			// Every path that began the scroll view must end it exactly once; the early returns
			// above end it themselves.
			GUILayout.EndScrollView();
		}

	}


	/// <summary>
	/// With the state back at None, the next pass shows the HUD and the touch controls again.
	/// </summary>
	void CloseWin()
	{
		m_showWinState = showWinState.EnumShowWinState_None;
	}

	/// <summary>
	/// Maps the total hit count to a rank title. Thresholds are strict upper bounds, so 10 hits
	/// gives title 2, not title 1. From 1500 on the title is the top one, title 9.
	/// </summary>
	string GetTitle()
	{
		// With 150 hits, each test up to "< 100" fails and "< 200" matches, giving title 5.
		if(globalMgrScript.CntHitIn < 10)
			strTitle = globalMgrScript.lanTitle_1;
		else if(globalMgrScript.CntHitIn < 20)
			strTitle = globalMgrScript.lanTitle_2;
		else if(globalMgrScript.CntHitIn < 40)
			strTitle = globalMgrScript.lanTitle_3;
		else if(globalMgrScript.CntHitIn < 100)
			strTitle = globalMgrScript.lanTitle_4;
		else if(globalMgrScript.CntHitIn < 200)
			strTitle = globalMgrScript.lanTitle_5;
		else if(globalMgrScript.CntHitIn < 400)
			strTitle = globalMgrScript.lanTitle_6;
		else if(globalMgrScript.CntHitIn < 800)
			strTitle = globalMgrScript.lanTitle_7;
		else if(globalMgrScript.CntHitIn < 1500)
			strTitle = globalMgrScript.lanTitle_8;
		else
			strTitle = globalMgrScript.lanTitle_9;
		return strTitle;
	}

	/// <summary>
	/// Draws a 10 px bar along the bottom edge: the background spans the full width and the front
	/// part is scaled by PlayerExp over ExpMax. On a 1000 px screen with 30 of 120 exp it is 250 px
	/// wide. The level and exp text sits in a 40 px label just above the bottom.
	/// </summary>
	void ExpBarDraw()
	{
		GUI.DrawTexture(new Rect(0, Screen.height - 10, Screen.width , 10), ExpBackground); 
		GUI.DrawTexture(new Rect(0, Screen.height - 10, Screen.width * globalMgrScript.PlayerExp / globalMgrScript.ExpMax, 10), ExpFrontground); 
		GUI.Label (new Rect(0, Screen.height - 40, Screen.width , 40), globalMgrScript.lanUI_Level + globalMgrScript.PlayerLevel + "　　　　" + globalMgrScript.lanUI_Exp + globalMgrScript.PlayerExp + "/"+globalMgrScript.ExpMax);
	}

	void ShowWinSkillSelect()
	{
		rectWindow = GUI.Window(0, rectWindow, WindowFunctionSkillSelect, string.Empty);
	}

	/// <summary>
	/// Lays the skill buttons out with absolute GUI rects in a grid of six per row, each a sixth of
	/// the screen wide and a quarter high, starting 45 px down below the heading box. Skills 0 and
	/// 1 are drawn without a level test. From skill 3 on, skill n needs PlayerLevel of at least 5
	/// times (n - 2), so skill 7 needs level 25. On a 1200 px screen the columns start at 0, 200,
	/// 400 and so on.
	/// </summary>
	void WindowFunctionSkillSelect(int windowID)
	{
		GUI.DragWindow(winRectDrag);

		scrollPosition = GUILayout.BeginScrollView (scrollPosition,GUIStyle.none);

		GUILayout.Box(globalMgrScript.lanUI_SelectSkill);
		GUILayout.BeginHorizontal ();
		int DistenceUp 				= 45;
		
 		int skillType 				= 0;
		Rect rectShowSkillButton 	= new Rect(0, DistenceUp, Screen.width / 6, Screen.height / 4);
		// The skill image is drawn first and a button with no text and the finger icon is laid
		// over the same rect, so the whole tile can be clicked. A click only records
		// SkillIdSelected and opens the confirm window.
		GUI.DrawTexture(rectShowSkillButton, Resources.Load("Skill" + skillType) as Texture);
	 	if(GUI.Button(rectShowSkillButton, new GUIContent(string.Empty,Resources.Load(strResFingerNow) as Texture)))
	 	{
	 		firebaseLog("Skill" + skillType, "{\"Foo\":\"0\"}");
			m_showWinState = showWinState.EnumShowWinState_SkillConfirm;
			globalMgrScript.SkillIdSelected = skillType;
	 	}
	 	
	 	skillType 				= 1;
		rectShowSkillButton		= new Rect(Screen.width / 6, DistenceUp, Screen.width / 6, Screen.height / 4);
		GUI.DrawTexture(rectShowSkillButton, Resources.Load("Skill" + skillType) as Texture);
	 	if(GUI.Button(rectShowSkillButton, new GUIContent(string.Empty,Resources.Load(strResFingerNow) as Texture)))
	 	{
	 		firebaseLog("Skill" + skillType, "{\"Foo\":\"0\"}");
			m_showWinState = showWinState.EnumShowWinState_SkillConfirm;
			globalMgrScript.SkillIdSelected = skillType;
	 	}
	
		if(globalMgrScript.PlayerLevel >= 0)
		{
			skillType 					= 2;
			rectShowSkillButton			= new Rect(Screen.width * 2 / 6, DistenceUp, Screen.width / 6, Screen.height / 4);
			GUI.DrawTexture(rectShowSkillButton, Resources.Load("Skill" + skillType) as Texture);
	 		if(GUI.Button(rectShowSkillButton, new GUIContent(string.Empty,Resources.Load(strResFingerNow) as Texture)))
	 		{
	 			firebaseLog("Skill" + skillType, "{\"Foo\":\"0\"}");
				m_showWinState = showWinState.EnumShowWinState_SkillConfirm;
				globalMgrScript.SkillIdSelected = skillType;
	 		}
	 	}

		if(globalMgrScript.PlayerLevel >= 5)
	 	{
	 		skillType 					= 3;
			rectShowSkillButton			= new Rect(Screen.width * 3 / 6, DistenceUp, Screen.width / 6, Screen.height / 4);
			GUI.DrawTexture(rectShowSkillButton, Resources.Load("Skill" + skillType) as Texture);
	 		if(GUI.Button(rectShowSkillButton, new GUIContent(string.Empty,Resources.Load(strResFingerNow) as Texture)))
	 		{
	 			firebaseLog("Skill" + skillType, "{\"Foo\":\"0\"}");
				m_showWinState = showWinState.EnumShowWinState_SkillConfirm;
				globalMgrScript.SkillIdSelected = skillType;
	 		}
	 	}
	 	
	 	if(globalMgrScript.PlayerLevel >= 10)
		{
			skillType 					= 4;
			rectShowSkillButton			= new Rect(Screen.width * 4 / 6, DistenceUp, Screen.width / 6, Screen.height / 4);
			GUI.DrawTexture(rectShowSkillButton, Resources.Load("Skill" + skillType) as Texture);
	 		if(GUI.Button(rectShowSkillButton, new GUIContent(string.Empty,Resources.Load(strResFingerNow) as Texture)))
	 		{
	 			firebaseLog("Skill" + skillType, "{\"Foo\":\"0\"}");
				m_showWinState = showWinState.EnumShowWinState_SkillConfirm;
				globalMgrScript.SkillIdSelected = skillType;
	 		}
	 	}

	 	if(globalMgrScript.PlayerLevel >= 15)
	 	{
	 		skillType 				= 5;
			rectShowSkillButton		= new Rect(Screen.width * 5 / 6, DistenceUp, Screen.width / 6, Screen.height / 4);
			GUI.DrawTexture(rectShowSkillButton, Resources.Load("Skill" + skillType) as Texture);
	 		if(GUI.Button(rectShowSkillButton, new GUIContent(string.Empty,Resources.Load(strResFingerNow) as Texture)))
	 		{
	 			firebaseLog("Skill" + skillType, "{\"Foo\":\"0\"}");
				m_showWinState = showWinState.EnumShowWinState_SkillConfirm;
				globalMgrScript.SkillIdSelected = skillType;
	 		}
	 	}

	 	if(globalMgrScript.PlayerLevel >= 20)
	 	{
	 		skillType 				= 6;
			// Skills 6 to 11 fill a second row a quarter of the screen height further down, again
			// from x 0.
			rectShowSkillButton		= new Rect(0, DistenceUp + Screen.height / 4, Screen.width / 6, Screen.height / 4);
			GUI.DrawTexture(rectShowSkillButton, Resources.Load("Skill" + skillType) as Texture);
	 		if(GUI.Button(rectShowSkillButton, new GUIContent(string.Empty,Resources.Load(strResFingerNow) as Texture)))
	 		{
	 			firebaseLog("Skill" + skillType, "{\"Foo\":\"0\"}");
				m_showWinState = showWinState.EnumShowWinState_SkillConfirm;
				globalMgrScript.SkillIdSelected = skillType;
	 		}
	 	}

	 	if(globalMgrScript.PlayerLevel >= 25)
	 	{
	 		skillType 				= 7;
			rectShowSkillButton		= new Rect(Screen.width / 6, DistenceUp + Screen.height / 4, Screen.width / 6, Screen.height / 4);
			GUI.DrawTexture(rectShowSkillButton, Resources.Load("Skill" + skillType) as Texture);
	 		if(GUI.Button(rectShowSkillButton, new GUIContent(string.Empty,Resources.Load(strResFingerNow) as Texture)))
	 		{
	 			firebaseLog("Skill" + skillType, "{\"Foo\":\"0\"}");
				m_showWinState = showWinState.EnumShowWinState_SkillConfirm;
				globalMgrScript.SkillIdSelected = skillType;
	 		}
	 	}

	 	if(globalMgrScript.PlayerLevel >= 30)
	 	{
	 		skillType 				= 8;
			rectShowSkillButton		= new Rect(Screen.width * 2 / 6, DistenceUp + Screen.height / 4, Screen.width / 6, Screen.height / 4);
			GUI.DrawTexture(rectShowSkillButton, Resources.Load("Skill" + skillType) as Texture);
	 		if(GUI.Button(rectShowSkillButton, new GUIContent(string.Empty,Resources.Load(strResFingerNow) as Texture)))
	 		{
	 			firebaseLog("Skill" + skillType, "{\"Foo\":\"0\"}");
				m_showWinState = showWinState.EnumShowWinState_SkillConfirm;
				globalMgrScript.SkillIdSelected = skillType;
	 		}
	 	}

	 	if(globalMgrScript.PlayerLevel >= 35)
	 	{
	 		skillType 				= 9;
			rectShowSkillButton		= new Rect(Screen.width * 3 / 6, DistenceUp + Screen.height / 4, Screen.width / 6, Screen.height / 4);
			GUI.DrawTexture(rectShowSkillButton, Resources.Load("Skill" + skillType) as Texture);
	 		if(GUI.Button(rectShowSkillButton, new GUIContent(string.Empty,Resources.Load(strResFingerNow) as Texture)))
	 		{
	 			firebaseLog("Skill" + skillType, "{\"Foo\":\"0\"}");
				m_showWinState = showWinState.EnumShowWinState_SkillConfirm;
				globalMgrScript.SkillIdSelected = skillType;
	 		}
	 	}

	 	if(globalMgrScript.PlayerLevel >= 40)
	 	{
	 		skillType 				= 10;
			rectShowSkillButton		= new Rect(Screen.width * 4 / 6, DistenceUp + Screen.height / 4, Screen.width / 6, Screen.height / 4);
			GUI.DrawTexture(rectShowSkillButton, Resources.Load("Skill" + skillType) as Texture);
	 		if(GUI.Button(rectShowSkillButton, new GUIContent(string.Empty,Resources.Load(strResFingerNow) as Texture)))
	 		{
	 			firebaseLog("Skill" + skillType, "{\"Foo\":\"0\"}");
				m_showWinState = showWinState.EnumShowWinState_SkillConfirm;
				globalMgrScript.SkillIdSelected = skillType;
	 		}
	 	}

	 	if(globalMgrScript.PlayerLevel >= 45)
	 	{
	 		skillType 				= 11;
			rectShowSkillButton		= new Rect(Screen.width * 5 / 6, DistenceUp + Screen.height / 4, Screen.width / 6, Screen.height / 4);
			GUI.DrawTexture(rectShowSkillButton, Resources.Load("Skill" + skillType) as Texture);
	 		if(GUI.Button(rectShowSkillButton, new GUIContent(string.Empty,Resources.Load(strResFingerNow) as Texture)))
	 		{
	 			firebaseLog("Skill" + skillType, "{\"Foo\":\"0\"}");
				m_showWinState = showWinState.EnumShowWinState_SkillConfirm;
				globalMgrScript.SkillIdSelected = skillType;
	 		}
	 	}

		GUILayout.EndHorizontal();

		GUILayout.EndScrollView();

	}

	void ShowWinSkillSelectedInfo()
	{
		rectWindow = GUI.Window(0, rectWindow, WindowFunctionSkillSelectedInfo, string.Empty);
	}
	
	/// <summary>
	/// Shows the info text stored for SkillIdSelected. LevelCheck on the manager decides whether
	/// Confirm or the level-up button is offered; both that button and Return lead back to skill
	/// selection.
	/// </summary>
	void WindowFunctionSkillSelectedInfo(int windowID)
	{

		GUI.DragWindow(winRectDrag);

		scrollPosition = GUILayout.BeginScrollView (scrollPosition, GUIStyle.none);

		GUILayout.Box(globalMgrScript.lanUI_SelectSkill);

		string skillSelectedInfo 			= globalMgrScript.dicSkillID2Info[globalMgrScript.SkillIdSelected];
		GUILayout.Box(skillSelectedInfo);

		GUILayout.BeginHorizontal ();
		if(globalMgrScript.LevelCheck())
		{
			if(GUILayout.Button(new GUIContent(globalMgrScript.lanUI_Confirm,Resources.Load(strResFingerNow) as Texture)))
			{
				firebaseLog("lanUI_Confirm", "{\"Foo\":\"0\"}");
				m_showWinState = showWinState.EnumShowWinState_None;
				// Confirming copies the selected id to SkillIdConfirmed, swaps the Draw button
				// image and closes the popup.
				globalMgrScript.SkillIdConfirmed = globalMgrScript.SkillIdSelected;
				ChangeQSkillImg(globalMgrScript.SkillIdConfirmed);
			}
		}
		else
		{
			if(GUILayout.Button(new GUIContent(globalMgrScript.lanUI_ShouldLevelup,Resources.Load( "Wrong" ) as Texture)))
			{
				firebaseLog("lanUI_ShouldLevelup", "{\"Foo\":\"0\"}");
				m_showWinState = showWinState.EnumShowWinState_SkillSelect;
			}
		}
		
		if(GUILayout.Button(new GUIContent(globalMgrScript.lanUI_Return,Resources.Load( "Wrong" ) as Texture)))
		{
			firebaseLog("lanUI_Return", "{\"Foo\":\"0\"}");
			m_showWinState = showWinState.EnumShowWinState_SkillSelect;
		}
		GUILayout.EndHorizontal ();

		GUILayout.EndScrollView();
	}

	/// <summary>
	/// Sets both the normal and the active texture of the Draw button to "Skill" plus the id, so id
	/// 3 loads "Skill3", the same image used on the selection grid.
	/// </summary>
	void ChangeQSkillImg(int SkillID)
	{
		// draw Q skill changed
	 	m_ETBtnDraw.NormalTexture = Resources.Load("Skill" + SkillID) as Texture2D;
	 	m_ETBtnDraw.ActiveTexture = Resources.Load("Skill" + SkillID) as Texture2D;
	}

	/// <summary>
	/// Public entry point for opening skill selection; the window appears from the next OnGUI pass.
	/// </summary>
	public void showSkillSelectWin()
	{
		m_showWinState = showWinState.EnumShowWinState_SkillSelect;
	}

	void ShowWinLanguage()
	{
		rectWindow = GUI.Window(0, rectWindow, WindowFunctionLanguage, string.Empty);
	}
	
	/// <summary>
	/// Language labels are fixed native text rather than translated fields. Picking one calls
	/// lanSet on the manager and goes back to the menu, whose labels are read from the manager's
	/// language fields and so show in the new language on the next pass.
	/// </summary>
	void WindowFunctionLanguage(int windowID)
	{	
		GUI.DragWindow(winRectDrag);

		scrollPosition = GUILayout.BeginScrollView (scrollPosition, GUIStyle.none);

		GUILayout.Box(globalMgrScript.lanUI_Language);
		if (GUILayout.Button("English\n") )
		{
			firebaseLog("ButtonEnglish", "{\"Foo\":\"0\"}");
			globalMgrScript.lanSet("English");
			ShowMenu();
		}
		if (GUILayout.Button("中文(简体)\n") )
		{
			firebaseLog("ButtonChinese", "{\"Foo\":\"0\"}");
			globalMgrScript.lanSet("Chinese");
			ShowMenu();
		}
		if (GUILayout.Button("العربية\n") )
		{
			firebaseLog("ButtonArabic", "{\"Foo\":\"0\"}");
			globalMgrScript.lanSet("Arabic");
			ShowMenu();
		}
		if(GUILayout.Button(new GUIContent(globalMgrScript.lanUI_Return,Resources.Load( "Wrong" ) as Texture)))
		{
			firebaseLog("lanUI_Return", "{\"Foo\":\"0\"}");
			ShowMenu();
		}
		GUILayout.EndScrollView();
	}

	void ShowWinSetting()
	{	

		rectWindow = GUI.Window(0, rectWindow, WindowFunctionSetting, string.Empty);
	}

	/// <summary>
	/// The sliders write straight into the manager fields on every pass: both volumes range from 0
	/// to 1 and steering sensitivity from 50 to 300. Nothing here stores them.
	/// </summary>
	void WindowFunctionSetting(int windowID)
	{
		GUI.DragWindow(winRectDrag);

		scrollPosition = GUILayout.BeginScrollView (scrollPosition, GUIStyle.none);

		GUILayout.Box(globalMgrScript.lanUI_Setting);
		GUILayout.Box(globalMgrScript.lanUI_Setting_Sound);
		globalMgrScript.audioOtherVolume = GUILayout.HorizontalSlider(globalMgrScript.audioOtherVolume, 0f, 1f);
		GUILayout.Box(globalMgrScript.lanUI_Setting_Music);
		globalMgrScript.audioBGMVolume = GUILayout.HorizontalSlider(globalMgrScript.audioBGMVolume, 0f, 1f);
		GUILayout.Box(globalMgrScript.lanUI_Setting_Steering_Sensitivity);
		globalMgrScript.SteeringSensitivity = GUILayout.HorizontalSlider(globalMgrScript.SteeringSensitivity, 50f, 300f);

		if(GUILayout.Button(new GUIContent(globalMgrScript.lanUI_Return,Resources.Load( "Wrong" ) as Texture)))
		{
			firebaseLog("lanUI_Return", "{\"Foo\":\"0\"}");
			ShowMenu();
		}
		GUILayout.EndScrollView();
	}

	void ShowWinInfo()
	{
		rectWindow = GUI.Window(0, rectWindow, WindowFunctionInfo, string.Empty);
	}
	
	/// <summary>
	/// Shows the best and total hit counts and the rank title; the GetTitle call also refreshes
	/// strTitle.
	/// </summary>
	void WindowFunctionInfo(int windowID)
	{
		
		GUI.DragWindow(winRectDrag);

		scrollPosition = GUILayout.BeginScrollView (scrollPosition, GUIStyle.none);

		GUILayout.Box(globalMgrScript.lanUI_Infomation);

		GUILayout.Box(globalMgrScript.lanUI_Achievement_Max + globalMgrScript.CntHitInMax);
		GUILayout.Box(globalMgrScript.lanUI_Achievement_All + globalMgrScript.CntHitIn);
		GUILayout.Box(globalMgrScript.lanUI_Title + GetTitle());

		if(GUILayout.Button(new GUIContent(globalMgrScript.lanUI_Return,Resources.Load( "Wrong" ) as Texture)))
		{
			firebaseLog("lanUI_Return", "{\"Foo\":\"0\"}");
			ShowMenu();
		}
		
		GUILayout.EndScrollView();
	}

	public void ShowMenu()
	{
		globalMgrScript.MissionStop ();
		m_showWinState = showWinState.EnumShowWinState_Menu;
	}

	void ShowWinTutorial()
	{
		rectWindow = GUI.Window(0, rectWindow, WindowFunctionTutorial, string.Empty);
	}

	/// <summary>
	/// The first two buttons open an external page with Application.OpenURL and leave the window
	/// open. The third and the Return button go back to the menu.
	/// </summary>
	void WindowFunctionTutorial(int windowID)
	{
		
		GUI.DragWindow(winRectDrag);

		scrollPosition = GUILayout.BeginScrollView (scrollPosition, GUIStyle.none);

		GUILayout.Box(globalMgrScript.lanUI_Tutorial);
		if(GUILayout.Button(new GUIContent(globalMgrScript.lanUI_Goal_Vedio, Resources.Load( strResFingerNow ) as Texture)))
		{
			firebaseLog("lanUI_Goal_Vedio", "{\"Foo\":\"0\"}");
			Application.OpenURL("https://youtu.be/IwKz4zkc8Fs");
		}
		if(GUILayout.Button(globalMgrScript.lanUI_Tutorial_Vedio))
		{
			firebaseLog("lanUI_Tutorial_Vedio", "{\"Foo\":\"0\"}");
			Application.OpenURL("https://youtu.be/nSQaNELou10");			
		}
		if(GUILayout.Button(globalMgrScript.lanUI_Skills_Vedio))
		{
			firebaseLog("lanUI_Skills_Vedio", "{\"Foo\":\"0\"}");
			ShowMenu();			
		}
		if(GUILayout.Button(new GUIContent(globalMgrScript.lanUI_Return,Resources.Load( "Wrong" ) as Texture)))
		{
			firebaseLog("lanUI_Return", "{\"Foo\":\"0\"}");
			ShowMenu();
		}
		GUILayout.EndScrollView();
	}

	void ShowWinPractice()
	{
		rectWindow = GUI.Window(0, rectWindow, WindowFunctionPractice, string.Empty);
	}
	
	/// <summary>
	/// Both practice modes reset the end time to now plus one game's length, clear the goal counts
	/// and close the popup. In mission practice OnGUI skips EasyTouchShow, so the touch controls
	/// stay hidden.
	/// </summary>
	void WindowFunctionPractice(int windowID)
	{
		
		GUI.DragWindow(winRectDrag);

		scrollPosition = GUILayout.BeginScrollView (scrollPosition, GUIStyle.none);
		
		GUILayout.Box(globalMgrScript.lanUI_Practice);
		GUILayout.Box(globalMgrScript.lanUI_Practice_Tips);
		// Free practice resets the game end time, clears both goal counts and changes state. The
		// mission states are left untouched.
		if(GUILayout.Button(new GUIContent(globalMgrScript.lanUI_Practice_Free, Resources.Load(strResFingerNow) as Texture)))
		{
			firebaseLog("lanUI_Practice_Free", "{\"Foo\":\"0\"}");
			globalMgrScript.thisGameEndTime = Time.time + globalMgrScript.timeOneGame;
			globalMgrScript.m_GameState = GlobalMgr.EnumGameState.EnumGameState_Start_PRACTICE_FREE;
			m_GoalScriptA.CntBeHitIn = 0;
			m_GoalScriptB.CntBeHitIn = 0;
			CloseWin();
		}
		if(GUILayout.Button(globalMgrScript.lanUI_Practice_Mission))
		{
			firebaseLog("lanUI_Practice_Mission", "{\"Foo\":\"0\"}");
			globalMgrScript.thisGameEndTime = Time.time + globalMgrScript.timeOneGame;
			globalMgrScript.m_GameState = GlobalMgr.EnumGameState.EnumGameState_Start_PRACTICE_MISSION;
			m_GoalScriptA.CntBeHitIn = 0;
			m_GoalScriptB.CntBeHitIn = 0;
			CloseWin();
			// Mission practice starts with the mission state and sub-state both set to None.
			globalMgrScript.m_EnumMissionState = GlobalMgr.EnumMissionState.EnumMissionState_None;
			globalMgrScript.m_EnumMissionSubState = GlobalMgr.EnumMissionSubState.EnumMissionSubState_None;
		}

		if(GUILayout.Button(new GUIContent(globalMgrScript.lanUI_Return,Resources.Load( "Wrong" ) as Texture)))
		{
			firebaseLog("lanUI_Return", "{\"Foo\":\"0\"}");
			ShowMenu();
		}
		GUILayout.EndScrollView();
	}

	/// <summary>
	/// For mission states 1 to 7, shows the finished text when the sub-state is Finished, or else
	/// the tips for the mission with the same number. The Finished mission state shows the
	/// completion text, and any other state draws nothing. It runs on every pass, even while a
	/// popup is open.
	/// </summary>
	void MissionTips()
	{
		if(globalMgrScript.m_EnumMissionState == GlobalMgr.EnumMissionState.EnumMissionState_1)
		{
			if(globalMgrScript.m_EnumMissionSubState == GlobalMgr.EnumMissionSubState.EnumMissionSubState_Finished)
			{
				GUI.Box(rectInfo, globalMgrScript.lanUI_Finished);
			}
			else{
				GUI.Box(rectInfo, globalMgrScript.GetMissionTips(1));
			}
		}
		else if(globalMgrScript.m_EnumMissionState == GlobalMgr.EnumMissionState.EnumMissionState_2)
		{
			if(globalMgrScript.m_EnumMissionSubState == GlobalMgr.EnumMissionSubState.EnumMissionSubState_Finished)
			{
				GUI.Box(rectInfo, globalMgrScript.lanUI_Finished);
			}
			else{
				GUI.Box(rectInfo, globalMgrScript.GetMissionTips(2));
			}
		}
		else if(globalMgrScript.m_EnumMissionState == GlobalMgr.EnumMissionState.EnumMissionState_3)
		{
			if(globalMgrScript.m_EnumMissionSubState == GlobalMgr.EnumMissionSubState.EnumMissionSubState_Finished)
			{
				GUI.Box(rectInfo, globalMgrScript.lanUI_Finished);
			}
			else{
				GUI.Box(rectInfo, globalMgrScript.GetMissionTips(3));
			}
		}
		else if(globalMgrScript.m_EnumMissionState == GlobalMgr.EnumMissionState.EnumMissionState_4)
		{
			if(globalMgrScript.m_EnumMissionSubState == GlobalMgr.EnumMissionSubState.EnumMissionSubState_Finished)
			{
				GUI.Box(rectInfo, globalMgrScript.lanUI_Finished);
			}
			else{
				GUI.Box(rectInfo, globalMgrScript.GetMissionTips(4));
			}
		}
		else if(globalMgrScript.m_EnumMissionState == GlobalMgr.EnumMissionState.EnumMissionState_5)
		{
			if(globalMgrScript.m_EnumMissionSubState == GlobalMgr.EnumMissionSubState.EnumMissionSubState_Finished)
			{
				GUI.Box(rectInfo, globalMgrScript.lanUI_Finished);
			}
			else{
				GUI.Box(rectInfo, globalMgrScript.GetMissionTips(5));
			}
		}
		else if(globalMgrScript.m_EnumMissionState == GlobalMgr.EnumMissionState.EnumMissionState_6)
		{
			if(globalMgrScript.m_EnumMissionSubState == GlobalMgr.EnumMissionSubState.EnumMissionSubState_Finished)
			{
				GUI.Box(rectInfo, globalMgrScript.lanUI_Finished);
			}
			else{
				GUI.Box(rectInfo, globalMgrScript.GetMissionTips(6));
			}
		}
		else if(globalMgrScript.m_EnumMissionState == GlobalMgr.EnumMissionState.EnumMissionState_7)
		{
			if(globalMgrScript.m_EnumMissionSubState == GlobalMgr.EnumMissionSubState.EnumMissionSubState_Finished)
			{
				GUI.Box(rectInfo, globalMgrScript.lanUI_Finished);
			}
			else{
				GUI.Box(rectInfo, globalMgrScript.GetMissionTips(7));
			}
		}
		else if(globalMgrScript.m_EnumMissionState == GlobalMgr.EnumMissionState.EnumMissionState_Finished)
		{
			GUI.Box(rectInfo, globalMgrScript.lanUI_Mission_Complete);
		}
	}	
	#endregion

	#region Other
	/// <summary>
	/// Uses whole seconds of game time: 3.7 gives 3, odd, so "finger64"; 4.1 gives 4, even, so
	/// "finger64red". The icon switches once per second.
	/// </summary>
	public void blinkFinger()
	{
		int seconds = (int)Time.time;
		if(seconds % 2 == 1)
		{
			strResFingerNow = "finger64";
		}
		else
		{
			strResFingerNow = "finger64red";
		}
	}


	/// <summary>
	/// Any exception thrown by the analytics call is caught and written to the console, so it does
	/// not interrupt the button handler that logged it. Every caller in this class passes the same
	/// fixed JSON parameter string.
	/// </summary>
	public void firebaseLog(string eventName, string paramsJson)
	{
		try
		{
			google.service.game.FirebaseAnalytic.Instance().logEvent(eventName, paramsJson);
		}catch(System.Exception e)
		{
			Debug.Log(e);
		}
	}
	#endregion
}
