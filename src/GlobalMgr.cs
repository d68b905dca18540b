/*
 * Runs a Unity football game's central loop. Start restores saved progress from PlayerPrefs,
 * builds the level, skill and text tables, picks a language, and starts ads and remote config.
 * Each frame, Update shows or hides the robots by mode, ends a timed session into an ad break
 * stored as a wall-clock tick count, and opens the menu once that break has passed. It also
 * refreshes the FPS figure and advances the tutorial. PlayerLevel, PlayerExp, ExpMax and listSkill
 * are shared by Start, AddPlayerExp, LevelUp and LevelCheck. The last tutorial mission calls
 * MissionStop, which turns mission practice into a timed AI match through newTurnStart.
 */
using UnityEngine;
using System.Collections;
using System;
using admob;
using google.service.game;
using System.Collections.Generic;

/// <summary>
/// Central game controller: it owns the match/practice state machine, player level and experience,
/// the skill unlock tables, the localized strings, the ad break between matches and the guided
/// tutorial missions. Update drives all of these once per frame.
/// </summary>
public class GlobalMgr : MonoBehaviour
{
    GoogleGame game;
    /// <summary>
    /// Set to DEFALT_SPEED_PLAYER in Start. No method in this class changes it after that.
    /// </summary>
    public float speedPlayer;
    /// <summary>
    /// Update treats the four Start_ values as a running session that can time out through
    /// thisGameEndTime. Of the two Stop_ values, only Stop_AD_TIME moves on by itself, to
    /// Stop_CanStart once the stored break end has passed.
    /// </summary>
    public enum EnumGameState
    {
        EnumGameState_Stop_AD_TIME,
        EnumGameState_Stop_CanStart,
        EnumGameState_Start_VS_AI,
        EnumGameState_Start_LAN,
        EnumGameState_Start_PRACTICE_MISSION,
        EnumGameState_Start_PRACTICE_FREE
    }

    /// <summary>
    /// MissionMgr reads this value only while the game state is Start_PRACTICE_MISSION. None is the
    /// entry value, which MissionMgr turns into 1. Finished has no branch there, so once Mission7
    /// sets it, no mission method runs again.
    /// </summary>
    public enum EnumMissionState
    {
        EnumMissionState_None=0,
        EnumMissionState_1,
        EnumMissionState_2,
        EnumMissionState_3,
        EnumMissionState_4,
        EnumMissionState_5,
        EnumMissionState_6,
        EnumMissionState_7,
        EnumMissionState_Finished
    }
    /// <summary>
    /// The mission methods here only use None, Init, 1 and Finished. Each mission starts again from
    /// None, because the Finished branch resets the sub-state when it switches the mission.
    /// </summary>
    public enum EnumMissionSubState
    {
        EnumMissionSubState_None=0,
        EnumMissionSubState_Init,
        EnumMissionSubState_1,
        EnumMissionSubState_2,
        EnumMissionSubState_3,
        EnumMissionSubState_4,
        EnumMissionSubState_5,
        EnumMissionSubState_6,
        EnumMissionSubState_7,
        EnumMissionSubState_8,
        EnumMissionSubState_9,
        EnumMissionSubState_10,
        EnumMissionSubState_Finished
    }


    /// <summary>
    /// The absolute end of the ad break, in DateTime file-time ticks. Update reads it back from
    /// PlayerPrefs every frame, so assigning this field without also storing it has no lasting
    /// effect.
    /// </summary>
    public long nextGameStartTime;
    /// <summary>
    /// Whole seconds left in the ad break. Update works it out each frame and sets it to 0 once the
    /// break end has passed.
    /// </summary>
    public float nextGameStartLeftTime;
    /// <summary>
    /// A Time.time value in seconds, where 0 means no deadline. Update ends a running session only
    /// when this is non-zero and has been passed. MissionStop sets it to the current time plus
    /// timeOneGame.
    /// </summary>
    public float thisGameEndTime;
    /// <summary>
    /// Found by the "ball" tag in Start. newTurnStart and each mission's Init step move it and zero
    /// its velocity.
    /// </summary>
    private GameObject m_ball;
    /// <summary>
    /// Looked up under the CubeGoalA and CubeGoalB objects in Start. Mission7 reads their
    /// CntBeHitIn counts, and MissionStop sets both back to 0.
    /// </summary>
    public Goal m_GoalScriptA;
    public Goal m_GoalScriptB;
    /// <summary>
    /// Both counts are loaded from PlayerPrefs in Start, with 0 as the default. SetCntHitIn and
    /// SetCntHitInMax write them back.
    /// </summary>
    public int CntHitIn;
    public int CntHitInMax;


    //FPS STAT
    private float m_UpdateShowDeltaTime = 0.01f;
    /// <summary>
    /// The real-time stamp at which the current FPS sample began. FrameUpdateShowStart sets it
    /// first, and each recomputation moves it forward.
    /// </summary>
    private float m_LastUpdateShowTime;  
    /// <summary>
    /// Frames counted since m_LastUpdateShowTime. It is cleared each time a new FPS value is
    /// computed.
    /// </summary>
    private int m_FrameUpdate;          
    /// <summary>
    /// The last computed frame rate, drawn as a label by FrameUpdateShowOnGUI.
    /// </summary>
    private float m_FPS;               


    /// <summary>
    /// Assigned to GUI.skin at the start of every OnGUI call, so it styles the FPS label drawn
    /// there.
    /// </summary>
    public GUISkin customSkin;
    /// <summary>
    /// Upper bound that AddPlayerExp checks before it calls LevelUp. LevelUp itself does not check
    /// it.
    /// </summary>
    public int LevelMax = 35;                                 
    /// <summary>
    /// Experience inside the current level only, not a lifetime total, because LevelUp resets it to
    /// 0.
    /// </summary>
    public int PlayerExp;
    public int PlayerLevel;
    /// <summary>
    /// Experience threshold for the current level. Start and LevelUp read it from dicLevel2ExpMax
    /// for PlayerLevel.
    /// </summary>
    public int ExpMax;
    /// <summary>
    /// Skill ids the player may pick. Start fills it from dicLevel2SkillID and LevelUp extends it.
    /// Start appends without creating or clearing the list first, so it depends on Unity having
    /// created the serialized public list.
    /// </summary>
    public List<int> listSkill;

    /// <summary>
    /// Scene objects resolved by name in Start. Update calls SetActive on the six robots every
    /// frame without a null check, so each named object must exist in the scene.
    /// </summary>
    public GameObject objPlayerA;
    public GameObject objRobotA1;
    public GameObject objRobotA2;
    public GameObject objRobotA3;
    public GameObject objRobotB1;
    public GameObject objRobotB2;
    public GameObject objRobotB3;
    public GameObject objSoundMgr;
    /// <summary>
    /// The skill id that LevelCheck tests against the player's level.
    /// </summary>
    public int SkillIdSelected;
    public int SkillIdConfirmed;
    /// <summary>
    /// Found by name in Start. Its GUIMgr component is fetched with GetComponent at each use rather
    /// than cached.
    /// </summary>
    public GameObject m_GameObjectGUIMgr;
    /// <summary>
    /// The current mode. Start chooses the first value, Update moves it between the Stop states,
    /// and MissionStop switches mission practice to a match.
    /// </summary>
    public EnumGameState m_GameState;
    /// <summary>
    /// Tutorial progress for the current mission practice. It is held only in memory; Mission7
    /// writes the MissionFinished key to PlayerPrefs when the tutorial ends.
    /// </summary>
    public EnumMissionState m_EnumMissionState;
    public EnumMissionSubState m_EnumMissionSubState;
    /// <summary>
    /// The Time.time at which the current mission's goal was met. Each Finished branch waits until
    /// MissionInterval seconds after it before moving on.
    /// </summary>
    private float MissionFinishedTime;
    private float MissionInterval = 3f;

    /// <summary>
    /// Default movement speeds. DEFALT_SPEED_PLAYER is copied into speedPlayer in Start.
    /// </summary>
    public float DEFALT_SPEED = 4f;
    public float DEFALT_SPEED_PLAYER = 5f;
    public float adjustHitPosY = 2f;
    public float jumpSpeedPlayer = 10f;
    public float gravityPlayer = 10f;
    public ArrayList aryBallInBlock = new ArrayList();
    public float audioBGMVolume = 0.3f;
    public float audioBGMVolumeDefault = 0.3f;
    public float audioOtherVolume = 0.8f;
    public float audioOtherVolumeDefault = 0.8f;
    public float SteeringSensitivity = 100f;
    public float SteeringSensitivityDefault = 100f;
    /// <summary>
    /// newTurnStartPlayer sets this once every player found by name is back at its start position.
    /// </summary>
    public bool turnStart = true;
    /// <summary>
    /// Match length in seconds, which MissionStop uses to set thisGameEndTime.
    /// </summary>
    public float timeOneGame = 180f;
    /// <summary>
    /// Length of the ad break in file-time ticks. Update and SetNextGameStartTime add it to the
    /// current time.
    /// </summary>
    public long intervalOneGame = 30000000L;
    /// <summary>
    /// Applied to Application.targetFrameRate in Start.
    /// </summary>
    private int m_targetFrameRate = 30;
    public bool m_ETBtnDraw_isActivated = true;
    public bool m_ETBtnSpeedup_isActivated = true;

    /// <summary>
    /// Maps each level to its experience threshold. dicLevel2ExpMaxInit fills it once; its Add
    /// calls would throw if run a second time.
    /// </summary>
    public Dictionary<int, int> dicLevel2ExpMax = new Dictionary<int, int>();
    /// <summary>
    /// Maps an unlock level to a skill id. Start, LevelUp and LevelCheck read it.
    /// </summary>
    public Dictionary<int, int> dicLevel2SkillID = new Dictionary<int, int>();
    /// <summary>
    /// Maps a skill id to that skill's text in the current language. dicSkillID2InfoInit rebuilds
    /// it from the lanSkill fields.
    /// </summary>
    public Dictionary<int, string> dicSkillID2Info = new Dictionary<int, string>();
    /// <summary>
    /// Maps mission numbers 1 to 7 to their tips in the current language. dicMissionID2TipsInit
    /// rebuilds it, and GetMissionTips reads it.
    /// </summary>
    public Dictionary<int, string> dicMissionID2Tips = new Dictionary<int, string>();

    public string m_language = "English";
    /// <summary>
    /// Tip text from remote config, set only by onConfigEvent. It is empty until a load succeeds
    /// and is emptied again when a load fails.
    /// </summary>
    public string FirebaseRemote_Tips1 = string.Empty;

    /// <summary>
    /// Text for skill ids 0 to 18. dicSkillID2InfoInit copies field n to key n, so the tables must
    /// be rebuilt after these change.
    /// </summary>
    public string lanSkill0 = string.Empty;
    public string lanSkill1 = string.Empty;
    public string lanSkill2 = string.Empty;
    public string lanSkill3 = string.Empty;
    public string lanSkill4 = string.Empty;
    public string lanSkill5 = string.Empty;
    public string lanSkill6 = string.Empty;
    public string lanSkill7 = string.Empty;
    public string lanSkill8 = string.Empty;
    public string lanSkill9 = string.Empty;
    public string lanSkill10 = string.Empty;
    public string lanSkill11 = string.Empty;
    public string lanSkill12 = string.Empty;
    public string lanSkill13 = string.Empty;
    public string lanSkill14 = string.Empty;
    public string lanSkill15 = string.Empty;
    public string lanSkill16 = string.Empty;
    public string lanSkill17 = string.Empty;
    public string lanSkill18 = string.Empty;
    /// <summary>
    /// Tutorial prompts. dicMissionID2TipsInit copies field n to mission key n.
    /// </summary>
    public string lanMission1 = string.Empty;
    public string lanMission2 = string.Empty;
    public string lanMission3 = string.Empty;
    public string lanMission4 = string.Empty;
    public string lanMission5 = string.Empty;
    public string lanMission6 = string.Empty;
    public string lanMission7 = string.Empty;
    /// <summary>
    /// Interface labels. Each changeLan method rewrites every one of them.
    /// </summary>
    public string lanUI_Menu = string.Empty;
    public string lanUI_Box_Time = string.Empty;
    public string lanUI_Box_Wait = string.Empty;
    public string lanUI_Box_Result_EVEN = string.Empty;
    public string lanUI_Box_Result_WIN = string.Empty;
    public string lanUI_Box_Result_LOST = string.Empty;
    public string lanUI_Box_Rest = string.Empty;
    public string lanUI_Box_Rest2 = string.Empty;
    public string lanUI_Continue = string.Empty;
    public string lanUI_Practice = string.Empty;
    public string lanUI_Practice_Tips = string.Empty;
    public string lanUI_Practice_Free = string.Empty;
    public string lanUI_Practice_Mission = string.Empty;
    public string lanUI_Match = string.Empty;
    public string lanUI_Tutorial = string.Empty;
    public string lanUI_Goal_Vedio = string.Empty;
    public string lanUI_Tutorial_Vedio = string.Empty;
    public string lanUI_Skills_Vedio = string.Empty;
    public string lanUI_LAN = string.Empty;
    public string lanUI_Language = string.Empty;
    public string lanUI_Setting = string.Empty;
    public string lanUI_Setting_Sound = string.Empty;
    public string lanUI_Setting_Music = string.Empty;
    public string lanUI_Setting_Steering_Sensitivity = string.Empty;
    public string lanUI_Infomation = string.Empty;
    public string lanUI_Achievement_Max = string.Empty;
    public string lanUI_Achievement_All = string.Empty;
    public string lanUI_Title = string.Empty;
    public string lanUI_Finished = string.Empty;
    public string lanUI_Mission_Complete = string.Empty;
    public string lanUI_Return = string.Empty;
    public string lanUI_Quit = string.Empty;
    public string lanUI_Level = string.Empty;
    public string lanUI_Exp = string.Empty;
    public string lanUI_SelectSkill = string.Empty;
    public string lanUI_Confirm = string.Empty;
    public string lanUI_ShouldLevelup = string.Empty;
    /// <summary>
    /// Title strings. Each changeLan method rewrites them, like the labels above.
    /// </summary>
    public string lanTitle_1 = string.Empty;
    public string lanTitle_2 = string.Empty;
    public string lanTitle_3 = string.Empty;
    public string lanTitle_4 = string.Empty;
    public string lanTitle_5 = string.Empty;
    public string lanTitle_6 = string.Empty;
    public string lanTitle_7 = string.Empty;
    public string lanTitle_8 = string.Empty;
    public string lanTitle_9 = string.Empty;
  
    /// <summary>
    /// Sets English first so every string has a value even when the language name matches none of
    /// the cases below. Any unknown name therefore falls back to English.
    /// </summary>
    public void lanSet(string lan) {
        changeLanEnglish();
        
        // The names compared here are English words. They match the names Start gets from the
        // Android locale or from SystemLanguage.
        if (lan == "Chinese")
        {
            // The analytics call has its own try block, so an exception from it is only logged and
            // the text below still switches.
            try
            {
                FirebaseAnalytic.Instance().logEvent("lanSetChinese", "{\"Foo\":\"0\"}");
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
            // Overwrites the English text that was set at the top of lanSet.
            changeLanChinese();
        }
        else if (lan == "Arabic")
        {
            // Same pattern as the Chinese branch: log the event, then overwrite the English
            // defaults.
            try
            {
                FirebaseAnalytic.Instance().logEvent("lanSetArabic", "{\"Foo\":\"0\"}");
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
            changeLanArabic();
        }else if (lan == "English")
        {
            // The English branch still logs its own event, so analytics records an English choice
            // even though the text is already set.
            try
            {
                FirebaseAnalytic.Instance().logEvent("lanSetEnglish", "{\"Foo\":\"0\"}");
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
            //english is first set,no need reset
            changeLanEnglish();
        }
        // The two tables hold the string values captured when they were built, so they must be
        // rebuilt after every language change or they keep the old text.
        dicSkillID2InfoInit();
        dicMissionID2TipsInit();

    }
    /// <summary>
    /// Assigns the English text to each lan field. lanSet runs this before any other language, so
    /// these strings are also the fallback values.
    /// </summary>
    void changeLanEnglish()
    {
        
        // Each skill text joins a name, a level line and a description with newlines. The level
        // printed here is written into the string, not taken from dicLevel2SkillID, so changing an
        // unlock level there does not change this text.
        lanSkill0 = "Power of Draw\n" +
                    "Level Condition:0\n" +
                    "Draw football to me.(Range:30m.)";
        lanSkill1 = "Ground Transport\n" +
                    "Level Condition:0\n" +
                    "Transport to the position of football.(Range:30m.)";

        lanSkill2 =                  "Power of Fire\n" +
                                    "Level Condition:5\n" +
                                    "Emit a straight line fire bomb.";
        lanSkill3 =                    "Smart Wall\n" +
                                    "Level Condition:10\n" +
                                    "Summon a wall which push football to goal.";
        lanSkill4 =
                                    "Shot in Sky 1\n" +
                                    "Level Condition:15\n" +
                                    "Transport to the position of football and hit it \nwhen football is higher than 5m.\n(Range:30m.)";
        lanSkill5 =
                                    "Shot in Sky 2\n" +
            "Level Condition:20\n" +
                                    "Transport to the position of football and hit it \nwhen football is higher than 5m.\n(Range:300m.)";
        lanSkill6 =                  "Gatling Gun\n" +
                                    "Level Condition:25\n" +
                                    "Emit the rain of bullet.";
        lanSkill7 =                  "Cage\n" +
                                    "Level Condition:30\n" +
                                    "Build a Cage.";
        // The later skills carry only a name and a level line, with no description.
        lanSkill8 =                  "Developing\n" +
            "Level Condition:35";
        lanSkill9 =                  "Developing\n" +
            "Level Condition:40";
        lanSkill10 =                  "Developing\n" +
            "Level Condition:45";
        lanSkill11 =                  "Developing\n" +
            "Level Condition:50";
        lanSkill12 =                  "Developing\n" +
            "Level Condition:55";
        lanSkill13 =                  "Developing\n" +
            "Level Condition:60";
        lanSkill14 =                  "Developing\n" +
            "Level Condition:65";
        lanSkill15 =                  "Developing\n" +
            "Level Condition:70";
        lanSkill16 =                  "Developing\n" +
            "Level Condition:75";
        lanSkill17 =                  "Developing\n" +
            "Level Condition:80";
        lanSkill18 =                  "Developing\n" +
            "Level Condition:85";
        // Mission prompts are indexed 1 to 7 by dicMissionID2TipsInit, in step with
        // EnumMissionState_1 to EnumMissionState_7.
        lanMission1 =                   "Mission:\nHit the ball lightly \nBy Clicked the Button Right.";
        lanMission2 =                   "Mission:\nHit the ball heavily \nBy Clicked the Button Right.";
        lanMission3 =                   "Mission:\nDraw the ball to you \nBy Clicked the Button Left.";
        lanMission4 =                   "Mission:\nJump and Look At the ball\nBy Clicked the Button Right.";
        lanMission5 =                   "Mission:\nRun to the ball\nBy the Joystick.";
        lanMission6 =                   "Mission:\nSpeed Up\nBy Clicked the Button Right.\nThen Run to the ball.";
        lanMission7 =                   "Mission:\nHit the ball Into the Gate.";



        lanUI_Menu=                    "Menu";
        lanUI_Box_Time =               "Time:";
        lanUI_Box_Wait =               "Waiting\nTitle:";
        lanUI_Box_Result_EVEN =        "PLAY EVEN";
        lanUI_Box_Result_WIN  =        "WIN";
        lanUI_Box_Result_LOST =        "LOST";
        lanUI_Box_Rest =               "\nFootballers Are \nHaving a Rest ^_^\n";
        lanUI_Box_Rest2 =               "Footballers Are Watching Cheering Aquad^_^\n";


        lanUI_Continue =               "Continue Game\n";
        lanUI_Practice =               "Practice\n";
        lanUI_Practice_Tips =          "Do Practice Can Not Get Experience.";
       
        lanUI_Practice_Free =          "Free\n";
        lanUI_Practice_Mission =          "Mission\n";
        lanUI_Match =                  "Match\n";
        lanUI_Tutorial =               "Tutorial\n";
        lanUI_Goal_Vedio =                      "Goal Vedio\n";
        lanUI_Tutorial_Vedio =          "Tutorial Vedio\n";
        lanUI_Skills_Vedio =            "Skills Vedio\nDeveloping";
        lanUI_LAN =                    "Local Area Network Battle\n(Now In Developing...)";
        lanUI_Language =                "Language\n";

        lanUI_Setting =                "Setting\n";
        lanUI_Setting_Sound =          "Volume - Sound Effect";
        lanUI_Setting_Music =        "Volume - Music";
        lanUI_Setting_Steering_Sensitivity = "Steering Sensitivity";
        lanUI_Infomation =              "Infomation\n";

        // The achievement labels end in a space after the colon, so a number can follow directly.
        lanUI_Achievement_Max =          "Achievement : Goal Max : ";
        lanUI_Achievement_All =          "Achievement : Goal ALL : ";
        lanUI_Title =                            "Title : ";

        lanUI_Finished =                            "Finished";

        lanUI_Mission_Complete =            "Mission Complete!\nYou can Start Game with Footballers now!\nGoal!Goal!Goal!";

        lanUI_Return =                  "Return\n";

        lanUI_Quit =                    "Quit\n";

        lanUI_Level =                " Level:";
        lanUI_Exp =                          "Exp:";
        lanUI_SelectSkill=                "Select Skill For Next Turn";
        lanUI_Confirm =               "Confirm\n";
        lanUI_ShouldLevelup =        "You Need to Level Up \nto Use This Skill.";
    

        lanTitle_1 = "Young Fish~~~";
        lanTitle_2 = "Main Force!";
        lanTitle_3 = "Pele!";
        lanTitle_4 = "Machine Gun!";
        lanTitle_5 = "Cannon!";
        lanTitle_6 = "Supper Star!";
        lanTitle_7 = "Magician On \nThe Football Field!";
        lanTitle_8 = "I'm Tired...";
        lanTitle_9 = "Legendary Sword \nThat Kills Freely! \nAsura!";
    }
    /// <summary>
    /// Chinese text for the same fields. lanSet calls this after changeLanEnglish, so any field
    /// left out here would keep its English value.
    /// </summary>
    void changeLanChinese()
    {
        
        lanSkill0 = "吸星大法\n" +
                    "等级要求:0\n" +
                    "把球拉到自己身边.(范围:30m.)";
        lanSkill1 = "地面传送\n" +
                    "等级要求:0\n" +
                    "瞬间移动到球位.(范围:30m.)";
       
        lanSkill2 =                  "火之力量\n" +
                                    "等级要求:5\n" +
                                    "释放一枚直线行进的火球";
        lanSkill3 =                    "智能墙体\n" +
                                    "等级要求:10\n" +
                                    "召唤一面墙,此墙对球施加朝向球门的力量";
        lanSkill4 =                  "空中打击1\n" +
                                    "等级要求:15\n" +
                                    "移动到球位并立即踢球 \n当球高于 5m.\n(范围:30m.)";
        lanSkill5 =
                                    "空中打击2\n" +
                                    "等级要求:20\n" +
                                    "移动到球位并立即踢球 \n当球高于 5m.\n(范围:300m.)";
        lanSkill6 =                  "加特林机枪\n" +
                                    "等级要求:25\n" +
                                    "释放枪林弹雨.";
        lanSkill7 =                  "牢笼\n" +
                                    "等级要求:30\n"+
                                    "建造一个笼子";
        lanSkill8 =                  "开发中\n等级要求:35";
        lanSkill9 =                  "开发中\n等级要求:40";
        lanSkill10 =                  "开发中\n等级要求:45";
        lanSkill11 =                  "开发中\n等级要求:50";
        lanSkill12 =                  "开发中\n等级要求:55";
        lanSkill13 =                  "开发中\n等级要求:60";
        lanSkill14 =                  "开发中\n等级要求:65";
        lanSkill15 =                  "开发中\n等级要求:70";
        lanSkill16 =                  "开发中\n等级要求:75";
        lanSkill17 =                  "开发中\n等级要求:80";
        lanSkill18 =                  "开发中\n等级要求:85";
        lanMission1 =                   "任务:\n轻击球 \n通过点击右边按钮.";
        lanMission2 =                   "任务:\n重击球 \n通过点击右边按钮.";
        lanMission3 =                   "任务:\n把球拉到自己身边 \n通过点击左边按钮.";
        lanMission4 =                   "任务:\n跳起并找到球的位置\n通过点击右边按钮.";
        lanMission5 =                   "任务:\n跑到球的附近\n通过操作方向盘.";
        lanMission6 =                   "任务:\n加速\n通过点击右边按钮.\n然后跑到球的附近.";
        lanMission7 =                   "任务:\n踢球入门";


        lanUI_Menu =                    "菜单";
        lanUI_Box_Time =               "时间:";
        lanUI_Box_Wait =               "稍等\n称号:";
        lanUI_Box_Result_EVEN =        "平局";
        lanUI_Box_Result_WIN =         "胜利";
        lanUI_Box_Result_LOST =        "失败";
        lanUI_Box_Rest =               "\n球员正在 \n休息 ^_^\n";
        lanUI_Box_Rest2 =               "球员正在看啦啦队表演^_^\n";


        lanUI_Continue =               "继续游戏\n";
        lanUI_Practice =               "练习\n";
        lanUI_Practice_Tips =        "练习无法获取经验.";
        lanUI_Practice_Free =         "自由模式\n";
        lanUI_Practice_Mission =       "任务模式\n";
        lanUI_Match =                  "比赛\n";
        lanUI_Tutorial =               "教程\n";
        lanUI_Goal_Vedio =                      "进球 视频\n";
        lanUI_Tutorial_Vedio =                  "教程 视频\n";
        lanUI_Skills_Vedio =                    "技能 视频\n开发中";
        lanUI_LAN =                    "局域网对战\n(开发中...)";
        lanUI_Language =               "语言\n";

        lanUI_Setting =                "设置\n";
        lanUI_Setting_Sound =          "音量 - 音效";
        lanUI_Setting_Music =           "音量 - 音乐";
        lanUI_Setting_Steering_Sensitivity = "转向灵敏度";
        lanUI_Infomation =              "信息\n";
        lanUI_Achievement_Max =          "成就 : 进球 最大数 : ";
        lanUI_Achievement_All =          "成就 : 进球 总数 : ";

        lanUI_Title =                            "称号 : ";
        lanUI_Finished =                            "完成";
        lanUI_Mission_Complete =            "任务全部完成!\n你可以跟球员们一起踢球了!\nGoal!Goal!Goal!";

        lanUI_Return =                  "返回\n";

        lanUI_Quit =                    "退出\n";

        lanUI_Level =                " 等级:";
        lanUI_Exp =                          "经验:";
        lanUI_SelectSkill =             "选择下一局要用的技能";
        lanUI_Confirm =                 "确定\n";
        lanUI_ShouldLevelup =           "你必须升级 \n才能使用这个技能.";

        lanTitle_1 = "新手~~~";
        lanTitle_2 = "主力!";
        lanTitle_3 = "贝利!";
        lanTitle_4 = "机枪!";
        lanTitle_5 = "加农炮!";
        lanTitle_6 = "超级巨星!";
        lanTitle_7 = "魔法师在 \n绿茵场上!";
        lanTitle_8 = "我累了...";
        lanTitle_9 = "传说之剑 \n斩杀一切! \n阿修罗!";
    }
    /// <summary>
    /// Arabic text for the same fields, applied the same way on top of the English defaults. The
    /// skill strings keep the English order of name, level and description.
    /// </summary>
    void changeLanArabic()
    {
        
        lanSkill0 = "استوعب\n" +
                    "الصف :0\n" +
                    "سحب الكرة بالنسبة لي.\n(المدى: 30 متر)";
        lanSkill1 = "تسليم الأرضية\n" +
                    "الصف :0\n" +
                    "انتقال فوري للموقف الكرة\n(المدى: 30 متر)";

        lanSkill2 =                  "قوة النار\n" +
                                    "الصف :5\n" +
                                    "الإفراج نارية تسير في خط مستقيم";
        lanSkill3 =                    "جدار الذكية\n" +
                                    "الصف :10\n" +
                                    "بناء الجدار. الجدار احتراق الكرة";
        lanSkill4 =                  "1 الغارات الجوية\n" +
                                    "الصف :15\n" +
                                    "لتحريك الموقف الكرة واللعب على الفور \nعندما تكون الكرة أعلى من 5 م\n(المدى: 30 متر)";
        lanSkill5 =
                                    "2 الغارات الجوية\n" +
                                    "الصف :20\n" +
                                    "لتحريك الموقف الكرة واللعب على الفور \nعندما تكون الكرة أعلى من 5 م\n(المدى: 300 متر)";
        lanSkill6 =                  "بندقية جاتلينج\n" +
                                    "الصف :25\n" +
                                    "الرصاص اطلاق النار مستمر";
        lanSkill7 =                  "قفص\n" +
                                    "الصف :30\n"+
                                    "بناء قفص";
        lanSkill8 =                  "في تطوير \n" +
            "الصف :35";
        lanSkill9 =                  "في تطوير \n" +
            "الصف :40";
        lanSkill10 =                  "في تطوير \n" +
            "الصف :45";
        lanSkill11 =                  "في تطوير \n" +
            "الصف :50";
        lanSkill12 =                  "في تطوير \n" +
            "الصف :55";
        lanSkill13 =                  "في تطوير \n" +
            "الصف :60";
        lanSkill14 =                  "في تطوير \n" +
            "الصف :65";
        lanSkill15 =                  "في تطوير \n" +
            "الصف :70";
        lanSkill16 =                  "في تطوير \n" +
            "الصف :75";
        lanSkill17 =                  "في تطوير \n" +
            "الصف :80";
        lanSkill18 =                  "في تطوير \n" +
            "الصف :85";
        lanMission1 =                   "المهمة:\nقوة صغيرة \nبالضغط على الزر الأيمن";
        lanMission2 =                   "المهمة:\nعالية الطاقة \nبالضغط على الزر الأيمن";
        lanMission3 =                   "المهمة:\nسحب الكرة لي \nبالضغط على الزر الأيسر";
        lanMission4 =                   "المهمة:\nالقفز والعثور على موقف للكرة\nبالضغط على الزر الأيمن";
        lanMission5 =                   "المهمة:\n跑到球的附近\n通过操作方向盘.";
        lanMission6 =                   "المهمة:\nتسارع\nبالضغط على الزر الأيمن\nثم ذهبت الكرة قرب";
        lanMission7 =                   "المهمة:\nالأهداف";


        lanUI_Menu =                     "قائمة الطعام";
        lanUI_Box_Time =                "وقت:";
        lanUI_Box_Wait =                "انتظر\nلقب:";
        lanUI_Box_Result_EVEN =         "رسم";
        lanUI_Box_Result_WIN  =         "فوز";
        lanUI_Box_Result_LOST =         "فشل";
        lanUI_Box_Rest =                "\nلاعبين \nبقية ^_^\n";
        lanUI_Box_Rest2 =                "اللاعبين يراقبون التشجيع^_^\n";

        lanUI_Continue =                "استمر\n";
        lanUI_Practice =                "ممارسة\n";
        lanUI_Practice_Tips =           "ممارسة لا يمكن اكتساب الخبرة";

        lanUI_Practice_Free =           "وضع الخطوط\n";
        lanUI_Practice_Mission =        "وضع مهمة\n";
        lanUI_Match =                   "منافسة\n";
        lanUI_Tutorial =                "مسار\n";
        lanUI_Goal_Vedio =                      "الأهداف فيديو\n";
        lanUI_Tutorial_Vedio =                  "فيديو تعليمي\n";
        lanUI_Skills_Vedio =                    "المهارات فيديو\nفي تطوير ";
        lanUI_LAN =                     "LAN معركة\n(في تطوير ...)";
        lanUI_Language =                "لغة\n";

        lanUI_Setting =                 "نصب\n";
        lanUI_Setting_Sound =           "حجم - الصوت";
        lanUI_Setting_Music =           "حجم - موسيقى";
        lanUI_Setting_Steering_Sensitivity = "حساسية التوجيه";
        lanUI_Infomation =              "معلومات\n";
        lanUI_Achievement_Max =          "الإنجازات: الحد الأقصى لعدد الأهداف:";
        lanUI_Achievement_All =          "الإنجازات: مجموع النقاط:";

        lanUI_Title =                            "لقب : ";
        lanUI_Finished =                      "كامل";
        lanUI_Mission_Complete =            "أنجزت المهمة!\nمع اللاعبين يلعبون معا!\nGoal!Goal!Goal!";

        lanUI_Return =                  "عودة\n";

        lanUI_Quit =                    "استقال\n";

        lanUI_Level =                " تصنيف:";
        lanUI_Exp =                         "تجربة:";
        lanUI_SelectSkill =            "حدد المباراة القادمة لاستخدام المهارات";
        lanUI_Confirm =                 "حدد\n";
        lanUI_ShouldLevelup =           "يجب الترقية \nمن أجل استخدام هذه المهارة";


        lanTitle_1 = "ومن ناحية جديدة~~~";
        lanTitle_2 = "الرئيسية!";
        lanTitle_3 = "بيلي!";
        lanTitle_4 = "مدفع رشاش!";
        lanTitle_5 = "مدفع!";
        lanTitle_6 = "نجم!";
        lanTitle_7 = "ساحر!";
        lanTitle_8 = "أنا متعب.";
        lanTitle_9 = "أسطورة السيف!";
    }


    /// <summary>
    /// Requests an interstitial at startup, so that one may already be loaded when the first break
    /// calls adShow.
    /// </summary>
    private void adStartLoad()
    {
        admob.Admob.Instance().loadInterstitial();
    }


    /// <summary>
    /// The short delay lets the frame that changed the state finish first. If no interstitial is
    /// ready, it only requests one, so this break passes without an ad and the next break can show
    /// it.
    /// </summary>
    private IEnumerator adShow()
    {
        yield return new WaitForSeconds(0.2f);

        if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
        }
        else
        {
            admob.Admob.Instance().loadInterstitial();
        }
    }

    /// <summary>
    /// Order matters here. The tables are filled before ExpMax and listSkill are derived, and the
    /// scene objects are found before Update first runs. The text tables first built at 644 hold
    /// the lan fields' initial values; lanSet later rebuilds them with the chosen language.
    /// </summary>
    void Start()
    {
        game = GoogleGame.Instance();

        // Initializes the ad SDK with a banner unit id and an interstitial unit id. It then shows
        // a standard banner centred at the top of the screen with an offset of 0.
        admob.Admob.Instance().initAdmob(
             "YOUR_ADMOB_BANNER_ID",
             "YOUR_ADMOB_INTERSTITIAL_ID");
        admob.Admob.Instance().showBannerRelative(AdSize.Banner,
                                                AdPosition.TOP_CENTER, 0,
                                                "defaultBanner");
        // FindGameObjectWithTag returns null when no object has the tag, and every later use of
        // m_ball would then throw.
        m_ball = GameObject.FindGameObjectWithTag("ball");
        // Each goal script is searched for on the named object and its children, and the first
        // Goal found is used.
        m_GoalScriptA = GameObject.Find("CubeGoalA").GetComponentInChildren<Goal>();
        m_GoalScriptB = GameObject.Find("CubeGoalB").GetComponentInChildren<Goal>();
        // On a first run neither key exists yet, so both counts start at 0.
        CntHitIn = PlayerPrefs.GetInt("CntHitIn", 0);
        CntHitInMax = PlayerPrefs.GetInt("CntHitInMax", 0);
        // Caps rendering at m_targetFrameRate, which is 30 by default.
        Application.targetFrameRate = m_targetFrameRate;
        // Starts the first FPS sample from the current real time, so the first measurement does
        // not span the whole startup.
        FrameUpdateShowStart();

        // Movement speed starts at the default on every launch; it is not loaded from PlayerPrefs.
        speedPlayer = DEFALT_SPEED_PLAYER;
        // Requests the first interstitial before any break can call adShow.
        adStartLoad();

        // Progress from the last session. Both values default to 0 on a first run, and the
        // tutorial check further down depends on that.
        PlayerExp = PlayerPrefs.GetInt("PlayerExp",0);
        PlayerLevel = PlayerPrefs.GetInt("PlayerLevel", 0);


        // These tables must be filled before ExpMax and listSkill are read below.
        dicLevel2ExpMaxInit();
        dicLevel2SkillIDInit();
        dicSkillID2InfoInit();
        dicMissionID2TipsInit();


        // Throws if the stored level has no entry in dicLevel2ExpMax. The table covers levels 0 to
        // 89, and AddPlayerExp stops levelling at LevelMax.
        ExpMax = dicLevel2ExpMax[PlayerLevel];

        // Collects every skill whose unlock level is at or below the current level. The key -1
        // makes skill 0 available at any level, and level 0 adds skill 1.
        foreach(KeyValuePair<int,int> pair in dicLevel2SkillID)
        {
            // With PlayerLevel 12, the keys -1, 0, 5 and 10 qualify, giving skills 0, 1, 2 and 3.
            if (pair.Key <= PlayerLevel)
            {
                listSkill.Add(pair.Value);
            }
        }


        // Later code calls methods on these objects without null checks, so each named object must
        // be present in the scene.
        objPlayerA = GameObject.Find("Player1");
        objRobotA1 = GameObject.Find("RobotA1");
        objRobotA2 = GameObject.Find("RobotA2");
        objRobotA3 = GameObject.Find("RobotA3");

        objRobotB1 = GameObject.Find("RobotB1");
        objRobotB2 = GameObject.Find("RobotB2");
        objRobotB3 = GameObject.Find("RobotB3");

        // LevelUp plays its sound through a SoundMgr found on this object or its children.
        objSoundMgr = GameObject.Find("GameObjectSoundMgr");

        // Update, the missions and newTurnStartPlayer all reach the GUIMgr through this object.
        m_GameObjectGUIMgr = GameObject.Find("GameObjectGUIMgr");

        // A brand-new player (level 0, under 3 experience) goes straight into free practice.
        // Everyone else starts in the ad-break state and waits for the stored break to expire.
        if (PlayerLevel == 0 && PlayerExp < 3)
        {
            m_GameState = EnumGameState.EnumGameState_Start_PRACTICE_FREE;
        }
        else
        {

        m_GameState = EnumGameState.EnumGameState_Stop_AD_TIME;

        }


        string appLanguage;
        // On Android, the language comes from the Java default locale, read through JNI.
        if (Application.platform == RuntimePlatform.Android)
        {
             // With Locale.US as the argument, getDisplayLanguage returns the language name in
             // English, such as "Chinese" or "Arabic", which is the form lanSet compares against.
             AndroidJavaClass cls = new AndroidJavaClass("java/util/Locale");
             AndroidJavaObject locale = cls.CallStatic<AndroidJavaObject>("getDefault");
             AndroidJavaObject localeUS = cls.GetStatic<AndroidJavaObject>("US");
            appLanguage = locale.Call<string>(
                "getDisplayLanguage",localeUS);

        }
        else
        {
            // On other platforms the SystemLanguage enum name is used, which gives the same
            // English names for these three languages.
            appLanguage = Application.systemLanguage.ToString();
        }
        Debug.Log(appLanguage);
        // Switching language here also rebuilds dicSkillID2Info and dicMissionID2Tips with the
        // chosen text.
        lanSet(appLanguage);


        // Until the remote config event arrives, FirebaseRemote_Tips1 stays empty.
        FirebaseServiceRemoteLoadConfig();
        try
        {
            // Tags the analytics user with the restored level; LevelUp updates the same property
            // later.
            FirebaseAnalytic.Instance().setUserProperty("level", PlayerLevel.ToString());
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
    }

    private void FirebaseServiceRemoteLoadConfig()
    {
        try
        {
            // Starts the remote config load and subscribes onConfigEvent, which receives the
            // success or failure event. Any exception is logged and leaves FirebaseRemote_Tips1
            // empty.
            FirebaseService.Instance().loadConfig();
            FirebaseService.Instance().eventHandler += new FirebaseService.FirebaseEventHandler(onConfigEvent);
        }
        catch(Exception e)
        {
            Debug.Log(e);
        }
    }
    /// <summary>
    /// A failed load clears the remote tip, so callers only ever see a loaded value or an empty
    /// string.
    /// </summary>
    void onConfigEvent(int result, string eventName, string msg)
    {
        Debug.Log("handler onAdmobEvent---" + eventName + "   " + msg);
        // Any event name other than the two checked here is ignored and leaves the tip unchanged.
        if (eventName == "onConfigLoadSuccess")
        {
            FirebaseRemote_Tips1 = FirebaseService.Instance().getStringFromConfig("FirebaseRemote_Tips1");
        }
        else if(eventName=="onConfigLoadFail")
        {
            FirebaseRemote_Tips1 = string.Empty;
        }
    }
    /// <summary>
    /// Each frame runs in this order: robot visibility, session timeout, reading back the stored
    /// break end, leaving the break, the seconds-left countdown, the FPS sample and the tutorial.
    /// The timeout comes before the read-back, so a break set this frame already applies to the
    /// checks that follow.
    /// </summary>
    void Update()
    {
        // Both practice modes clear the field of robots so that only the player and the ball
        // remain.
        if (m_GameState == EnumGameState.EnumGameState_Start_PRACTICE_FREE || m_GameState == EnumGameState.EnumGameState_Start_PRACTICE_MISSION)
        {
           
            // SetActive is called every frame whether or not the mode changed. Only the six robots
            // are affected, never the player object.
            objRobotA1.SetActive(false);
            objRobotA2.SetActive(false);
            objRobotA3.SetActive(false);

            objRobotB1.SetActive(false);
            objRobotB2.SetActive(false);
            objRobotB3.SetActive(false);
        }
        else
        {
            objRobotA1.SetActive(true);
            objRobotA2.SetActive(true);
            objRobotA3.SetActive(true);

            objRobotB1.SetActive(true);
            objRobotB2.SetActive(true);
            objRobotB3.SetActive(true);
        }
         // ToFileTimeUtc counts 100-nanosecond ticks, so intervalOneGame of 30000000 is 3 seconds
         // and dividing by TimeSpan.TicksPerSecond turns ticks into seconds.
         long curTimeLong = System.DateTime.Now.ToFileTimeUtc();
        // All four Start_ states share the same timeout, so a practice session also ends in an ad
        // break once thisGameEndTime is set and has passed.
        if (m_GameState == EnumGameState.EnumGameState_Start_VS_AI || m_GameState == EnumGameState.EnumGameState_Start_LAN || m_GameState == EnumGameState.EnumGameState_Start_PRACTICE_MISSION|| m_GameState == EnumGameState.EnumGameState_Start_PRACTICE_FREE)
        {
            //GAME TIME
            
          
            if (thisGameEndTime != 0 && Time.time > thisGameEndTime)
            {
                // thisGameEndTime is left unchanged here, so any later session must set a new
                // deadline or the check above ends it on its first frame.
                m_GameState = EnumGameState.EnumGameState_Stop_AD_TIME;
               
                // The break end is stored as an absolute wall-clock tick count, so the wait still
                // holds if the app is closed and reopened during the break.
                nextGameStartTime = curTimeLong + intervalOneGame;
                // PlayerPrefs has no 64-bit integer setter, so the tick count is stored as a
                // string and parsed back below.
                PlayerPrefs.SetString("nextGameStartTime", nextGameStartTime.ToString());
                // The ad coroutine runs on this component and is started only on the frame the
                // session ends.
                StartCoroutine(adShow());
            }
        }

       // Read back every frame so the break end set here and the one set by SetNextGameStartTime
       // are handled the same way. The default "0" lies in the past, so a fresh install can start
       // at once.
       string nextGameStartTimeString=PlayerPrefs.GetString("nextGameStartTime","0");
        // Int64.Parse throws a FormatException if the stored text is not a whole number. The value
        // written above and the one written by SetNextGameStartTime come from long.ToString, so
        // both parse.
        nextGameStartTime = Int64.Parse(nextGameStartTimeString);

        // Only the ad-break state moves to CanStart. A running match or practice is never
        // interrupted by this check.
        if (m_GameState == EnumGameState.EnumGameState_Stop_AD_TIME && curTimeLong > nextGameStartTime)
        {

            // The state leaves Stop_AD_TIME here, so the check no longer matches and ShowMenu is
            // called on this frame only.
            m_GameState = EnumGameState.EnumGameState_Stop_CanStart;
             m_GameObjectGUIMgr.GetComponent<GUIMgr>().ShowMenu();
        }
        if (curTimeLong < nextGameStartTime)
        {
                // Both operands are long, so the seconds are truncated: 25000000 ticks left gives
                // 2, not 2.5.
                nextGameStartLeftTime = (nextGameStartTime - curTimeLong) / TimeSpan.TicksPerSecond;
        }
        else
        {
            
            // When there is no break or the break has expired, the count shows 0 rather than going
            // negative.
            nextGameStartLeftTime = 0; 
        }




        // Counts this frame toward the current FPS sample.
        FrameUpdateShowUpdate();

        // MissionMgr returns at once unless mission practice is running, so it is safe to call
        // every frame.
        MissionMgr();
    }
    void OnGUI()
    {

         GUI.skin = customSkin;

        // OnGUI can run several times per frame, so the FPS label is drawn on each GUI event.
        FrameUpdateShowOnGUI();
    }
    /// <summary>
    /// The ball is reset at once, while the players are repositioned later by newTurnStartPlayer.
    /// </summary>
    public void newTurnStart()
    {
        // Places the ball at (0, 10, 0), the same spot the first two missions use.
        m_ball.transform.position = new Vector3(0, 10, 0);
        // Zeroing the velocity makes the ball fall from rest instead of keeping its earlier
        // motion.
        m_ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);

        // The coroutine runs on this component. Calling newTurnStart again before it finishes
        // starts a second one alongside the first.
        StartCoroutine(newTurnStartPlayer());
    }
    /// <summary>
    /// The sequence is a 3-second pause, then the skill selection window, then 3 more seconds
    /// before every player found by name is returned to its start position. Objects that cannot be
    /// found are skipped.
    /// </summary>
    IEnumerator newTurnStartPlayer()
    {
        yield return new WaitForSeconds(3);


        // The skill selection window opens 3 seconds after the turn starts, 3 seconds before the
        // positions are reset.
        m_GameObjectGUIMgr.GetComponent<GUIMgr>().showSkillSelectWin();
        yield return new WaitForSeconds(3);


            GameObject go = GameObject.Find("Player1");
            if (go)
            {
                // PosInit is called on the first RayCastTest in the object or its children. If
                // there is none, GetComponentInChildren returns null and this line throws.
                go.GetComponentInChildren<RayCastTest>().PosInit();
            }
            go = GameObject.Find("RobotA1");
            if (go)
            {
                go.GetComponentInChildren<RayCastTest>().PosInit();
            }
            go = GameObject.Find("RobotA2");
            if (go)
            {
                go.GetComponentInChildren<RayCastTest>().PosInit();
            }
            go = GameObject.Find("RobotA3");
            if (go)
            {
                go.GetComponentInChildren<RayCastTest>().PosInit();
            }

            go = GameObject.Find("RobotB1");
            if (go)
            {
                go.GetComponentInChildren<RayCastTest>().PosInit();
            }
            go = GameObject.Find("RobotB2");
            if (go)
            {
                go.GetComponentInChildren<RayCastTest>().PosInit();
            }
            go = GameObject.Find("RobotB3");
            if (go)
            {
                go.GetComponentInChildren<RayCastTest>().PosInit();
            }

            // turnStart is raised only after all positions are reset.
            turnStart = true;
      
    }
    /// <summary>
    /// Persists the count and logs it. The extra FirstHitIn3 event fires each time the value passed
    /// in is exactly 3.
    /// </summary>
    public void SetCntHitIn(int v)
    {
        CntHitIn = v;
        PlayerPrefs.SetInt("CntHitIn", v);
        try
        {
            // For example, v = 5 logs SetCntHitIn with the parameter text {"CntHitIn":"5"}.
            FirebaseAnalytic.Instance().logEvent("SetCntHitIn", "{\"CntHitIn\":\"" + v + "\"}");
            if (v == 3)
            {
                FirebaseAnalytic.Instance().logEvent("FirstHitIn3", "{\"FirstHitIn3\":\"" + v + "\"}");
            }
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }

    }
    /// <summary>
    /// The field and the stored best are only overwritten by a higher value, so the best never
    /// decreases.
    /// </summary>
    public void SetCntHitInMax(int v)
    {
        // Compares against the stored best, not the field. With 4 stored, v = 4 changes nothing,
        // while v = 6 sets both the field and the stored value to 6.
        int savedMax = PlayerPrefs.GetInt("CntHitInMax", 0);
        if (v > savedMax)
        {
            CntHitInMax = v;
            PlayerPrefs.SetInt("CntHitInMax", v);
        }
    }


    /// <summary>
    /// Every call persists the new total immediately.
    /// </summary>
    public void AddPlayerExp(int v)
    {
        // The sign of v is not checked, so a negative v lowers PlayerExp and is saved as it is.
        PlayerExp += v;
        PlayerPrefs.SetInt("PlayerExp", PlayerExp);
       

        // The comparison is strict, so with ExpMax 10 the level-up happens when experience reaches
        // 11, not 10.
        if (PlayerLevel < LevelMax && PlayerExp > ExpMax)
        {
            // One call levels up at most once, so a gain of 30 at ExpMax 10 still yields a single
            // level.
            LevelUp();
        }
    }
    /// <summary>
    /// Public, so callers can level up directly. It does not check LevelMax, and dicLevel2ExpMax
    /// has no key past 89, so the lookup below throws beyond that level.
    /// </summary>
    public void LevelUp()
    {


        // Experience restarts at 0, and any amount above ExpMax is dropped, so a gain from 9 to 14
        // still leaves 0 after the level-up.
        PlayerLevel++;
        // Looked up after the increment, so ExpMax becomes the threshold of the new level. Going
        // from level 23 to 24 raises it from 10 to 15.
        ExpMax = dicLevel2ExpMax[PlayerLevel];
        PlayerExp = 0;
        PlayerPrefs.SetInt("PlayerExp", PlayerExp);
        PlayerPrefs.SetInt("PlayerLevel", PlayerLevel);
        objSoundMgr.GetComponentInChildren<SoundMgr>().PlayerLevelUp();
        // Only levels that are keys in dicLevel2SkillID add a skill. Reaching level 5 adds skill
        // 2, while reaching level 6 adds nothing.
        if (dicLevel2SkillID.ContainsKey(PlayerLevel))
        {
            listSkill.Add(dicLevel2SkillID[PlayerLevel]);
        }
        // Passes the level-up on to the RayCastTest on the player or its children.
        objPlayerA.GetComponentInChildren<RayCastTest>().LevelUp();
        try
        {
            // Logs the new level and updates the user property inside one try block, so a failure
            // in the first call skips the second.
            FirebaseAnalytic.Instance().logEvent("levelup", "{\"PlayerLevel\":\"" + PlayerLevel + "\"}");
            FirebaseAnalytic.Instance().setUserProperty("level", PlayerLevel.ToString());
        }
        catch(Exception e)
        {
            Debug.Log(e);
        }
        

    }

    /// <summary>
    /// Same break scheduling as the end-of-match path in Update, for callers that end a session
    /// themselves.
    /// </summary>
    public void SetNextGameStartTime()
    {

        // Uses the same tick clock and interval as Update. It does not change m_GameState, so the
        // wait only counts when the state is Stop_AD_TIME.
        long curTimeLong = System.DateTime.Now.ToFileTimeUtc();
       
        nextGameStartTime = curTimeLong + intervalOneGame;
        PlayerPrefs.SetString("nextGameStartTime", nextGameStartTime.ToString());





    }

    void FrameUpdateShowStart()
    {
        // Uses real time rather than Time.time, so a changed time scale does not skew the figure.
        m_LastUpdateShowTime=Time.realtimeSinceStartup;
    }
    void FrameUpdateShowUpdate()
    {
        m_FrameUpdate++;
        // Recomputes the frame rate about every 0.01 s of real time. For example, 1 frame over
        // 0.0333 s gives 30.
        if (Time.realtimeSinceStartup - m_LastUpdateShowTime >= m_UpdateShowDeltaTime)
        {
            // Frames divided by elapsed real seconds; the counter and the timestamp then start a
            // new sample.
            m_FPS=m_FrameUpdate / (Time.realtimeSinceStartup - m_LastUpdateShowTime);
            m_FrameUpdate = 0;
            m_LastUpdateShowTime = Time.realtimeSinceStartup;
        }
    }
    
    void FrameUpdateShowOnGUI()
    {
        // A 200 by 40 label in the top-right corner, placed from Screen.width so it follows the
        // current screen size.
        Rect rectLabelFPS = new Rect(Screen.width - 200 , 0, 200,40);
        GUI.Label(rectLabelFPS, "FPS: " + m_FPS);
    }
    /// <summary>
    /// Experience needed to leave each level: 10 for levels 0–23, 15 for 24–49, 20 for 50–69 and 25
    /// for 70–89.
    /// </summary>
    void dicLevel2ExpMaxInit()
    {
        // Levels 0 to 89 each get an entry. Add throws on a key that is already present, so this
        // runs only once, in Start.
        dicLevel2ExpMax.Add(0, 10);
        dicLevel2ExpMax.Add(1, 10);
        dicLevel2ExpMax.Add(2, 10);
        dicLevel2ExpMax.Add(3, 10);
        dicLevel2ExpMax.Add(4, 10);
        dicLevel2ExpMax.Add(5, 10);
        dicLevel2ExpMax.Add(6, 10);
        dicLevel2ExpMax.Add(7, 10);
        dicLevel2ExpMax.Add(8, 10);
        dicLevel2ExpMax.Add(9, 10);

        dicLevel2ExpMax.Add(10, 10);
        dicLevel2ExpMax.Add(11, 10);
        dicLevel2ExpMax.Add(12, 10);
        dicLevel2ExpMax.Add(13, 10);
        dicLevel2ExpMax.Add(14, 10);
        dicLevel2ExpMax.Add(15, 10);
        dicLevel2ExpMax.Add(16, 10);
        dicLevel2ExpMax.Add(17, 10);
        dicLevel2ExpMax.Add(18, 10);
        dicLevel2ExpMax.Add(19, 10);

        dicLevel2ExpMax.Add(20, 10);
        dicLevel2ExpMax.Add(21, 10);
        dicLevel2ExpMax.Add(22, 10);
        dicLevel2ExpMax.Add(23, 10);
        dicLevel2ExpMax.Add(24, 15);
        dicLevel2ExpMax.Add(25, 15);
        dicLevel2ExpMax.Add(26, 15);
        dicLevel2ExpMax.Add(27, 15);
        dicLevel2ExpMax.Add(28, 15);
        dicLevel2ExpMax.Add(29, 15);


        dicLevel2ExpMax.Add(30, 15);
        dicLevel2ExpMax.Add(31, 15);
        dicLevel2ExpMax.Add(32, 15);
        dicLevel2ExpMax.Add(33, 15);
        dicLevel2ExpMax.Add(34, 15);
        dicLevel2ExpMax.Add(35, 15);
        dicLevel2ExpMax.Add(36, 15);
        dicLevel2ExpMax.Add(37, 15);
        dicLevel2ExpMax.Add(38, 15);
        dicLevel2ExpMax.Add(39, 15);
        dicLevel2ExpMax.Add(40, 15);

        dicLevel2ExpMax.Add(41, 15);
        dicLevel2ExpMax.Add(42, 15);
        dicLevel2ExpMax.Add(43, 15);
        dicLevel2ExpMax.Add(44, 15);
        dicLevel2ExpMax.Add(45, 15);
        dicLevel2ExpMax.Add(46, 15);
        dicLevel2ExpMax.Add(47, 15);
        dicLevel2ExpMax.Add(48, 15);
        dicLevel2ExpMax.Add(49, 15);
        dicLevel2ExpMax.Add(50, 20);

        dicLevel2ExpMax.Add(51, 20);
        dicLevel2ExpMax.Add(52, 20);
        dicLevel2ExpMax.Add(53, 20);
        dicLevel2ExpMax.Add(54, 20);
        dicLevel2ExpMax.Add(55, 20);
        dicLevel2ExpMax.Add(56, 20);
        dicLevel2ExpMax.Add(57, 20);
        dicLevel2ExpMax.Add(58, 20);
        dicLevel2ExpMax.Add(59, 20);

        dicLevel2ExpMax.Add(60, 20);
        dicLevel2ExpMax.Add(61, 20);
        dicLevel2ExpMax.Add(62, 20);
        dicLevel2ExpMax.Add(63, 20);
        dicLevel2ExpMax.Add(64, 20);
        dicLevel2ExpMax.Add(65, 20);
        dicLevel2ExpMax.Add(66, 20);
        dicLevel2ExpMax.Add(67, 20);
        dicLevel2ExpMax.Add(68, 20);
        dicLevel2ExpMax.Add(69, 20);

        dicLevel2ExpMax.Add(70, 25);
        dicLevel2ExpMax.Add(71, 25);
        dicLevel2ExpMax.Add(72, 25);
        dicLevel2ExpMax.Add(73, 25);
        dicLevel2ExpMax.Add(74, 25);
        dicLevel2ExpMax.Add(75, 25);
        dicLevel2ExpMax.Add(76, 25);
        dicLevel2ExpMax.Add(77, 25);
        dicLevel2ExpMax.Add(78, 25);
        dicLevel2ExpMax.Add(79, 25);

        dicLevel2ExpMax.Add(80, 25);
        dicLevel2ExpMax.Add(81, 25);
        dicLevel2ExpMax.Add(82, 25);
        dicLevel2ExpMax.Add(83, 25);
        dicLevel2ExpMax.Add(84, 25);
        dicLevel2ExpMax.Add(85, 25);
        dicLevel2ExpMax.Add(86, 25);
        dicLevel2ExpMax.Add(87, 25);
        dicLevel2ExpMax.Add(88, 25);
        dicLevel2ExpMax.Add(89, 25);
    }
    /// <summary>
    /// Maps unlock level to skill id. Level 45 has no entry, so skill 10 unlocks at level 50.
    /// </summary>
    void dicLevel2SkillIDInit()
    {
        // Key -1 holds skill 0, so the check pair.Key <= PlayerLevel in Start is true at every
        // level from 0 up.
        dicLevel2SkillID.Add(-1, 0);
        dicLevel2SkillID.Add(0, 1);
        dicLevel2SkillID.Add(5, 2);
        dicLevel2SkillID.Add(10, 3);
        dicLevel2SkillID.Add(15, 4);
        dicLevel2SkillID.Add(20, 5);
        dicLevel2SkillID.Add(25, 6);
        dicLevel2SkillID.Add(30, 7);
        dicLevel2SkillID.Add(35, 8);
        dicLevel2SkillID.Add(40, 9);

        dicLevel2SkillID.Add(50, 10);
        dicLevel2SkillID.Add(55, 11);
        dicLevel2SkillID.Add(60, 12);
        dicLevel2SkillID.Add(65, 13);
        dicLevel2SkillID.Add(70, 14);
        dicLevel2SkillID.Add(75, 15);
        dicLevel2SkillID.Add(80, 16);
        dicLevel2SkillID.Add(85, 17);
        dicLevel2SkillID.Add(90, 18);
    }
    void dicSkillID2InfoInit()
    {
        // Clear is needed because lanSet calls this again, and Dictionary.Add throws on a
        // duplicate key.
        dicSkillID2Info.Clear();
        // Keys 0 to 18 follow lanSkill0 to lanSkill18 in order.
        dicSkillID2Info.Add(0, lanSkill0);
        dicSkillID2Info.Add(1, lanSkill1);
        dicSkillID2Info.Add(2, lanSkill2);
        dicSkillID2Info.Add(3, lanSkill3);
        dicSkillID2Info.Add(4, lanSkill4);
        dicSkillID2Info.Add(5, lanSkill5);
        dicSkillID2Info.Add(6, lanSkill6);
        dicSkillID2Info.Add(7, lanSkill7);
        dicSkillID2Info.Add(8, lanSkill8);
        dicSkillID2Info.Add(9, lanSkill9);

        dicSkillID2Info.Add(10, lanSkill10);
        dicSkillID2Info.Add(11, lanSkill11);
        dicSkillID2Info.Add(12, lanSkill12);
        dicSkillID2Info.Add(13, lanSkill13);
        dicSkillID2Info.Add(14, lanSkill14);
        dicSkillID2Info.Add(15, lanSkill15);
        dicSkillID2Info.Add(16, lanSkill16);
        dicSkillID2Info.Add(17, lanSkill17);
        dicSkillID2Info.Add(18, lanSkill18);
    }

    /// <summary>
    /// Uses the first table entry whose skill id matches. A selected id that is not in the table
    /// counts as locked.
    /// </summary>
    public bool LevelCheck()
    {
        // For example, skill 3 sits at key 10, so level 9 returns false and level 10 returns true.
        // Skill 0, at key -1, passes at any level from 0 up.
        foreach(KeyValuePair<int,int> pair in dicLevel2SkillID)
        {
            if (pair.Value == SkillIdSelected)
            {
                if (PlayerLevel < pair.Key)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        return false;
    }
    void dicMissionID2TipsInit()
    {
        // Cleared first for the same reason as dicSkillID2Info: lanSet rebuilds this table after
        // every language change.
        dicMissionID2Tips.Clear();
        dicMissionID2Tips.Add(1, lanMission1);
        dicMissionID2Tips.Add(2, lanMission2);
        dicMissionID2Tips.Add(3, lanMission3);
        dicMissionID2Tips.Add(4, lanMission4);
        dicMissionID2Tips.Add(5, lanMission5);
        dicMissionID2Tips.Add(6, lanMission6);
        dicMissionID2Tips.Add(7, lanMission7);
        
    }
    /// <summary>
    /// Throws for any id outside 1–7.
    /// </summary>
    public string GetMissionTips(int missionID)
    {
        return dicMissionID2Tips[missionID];
    }
    /// <summary>
    /// Advances the tutorial only while mission practice is active. From None it takes one frame to
    /// move to mission 1, and the missions then run in the order 1, 2, 3, 4, 6, 7.
    /// </summary>
    public void MissionMgr()
    {
        // Outside mission practice the tutorial state is left untouched, so it resumes where it
        // stopped if mission practice starts again.
        if (m_GameState != EnumGameState.EnumGameState_Start_PRACTICE_MISSION)
        {
            return;
        }
        if (m_EnumMissionState == EnumMissionState.EnumMissionState_None)
        {
            // Only the mission number changes this frame. Its sub-state moves from None to Init on
            // the next frame.
            m_EnumMissionState = EnumMissionState.EnumMissionState_1;
        }
        else if (m_EnumMissionState == EnumMissionState.EnumMissionState_1)
        {
            Mission1();
        }
        else if (m_EnumMissionState == EnumMissionState.EnumMissionState_2)
        {
            Mission2();
        }
        else if (m_EnumMissionState == EnumMissionState.EnumMissionState_3)
        {
            Mission3();
        }
        else if (m_EnumMissionState == EnumMissionState.EnumMissionState_4)
        {
            Mission4();
        }
        else if (m_EnumMissionState == EnumMissionState.EnumMissionState_6)
        {
            Mission6();
        }
        else if (m_EnumMissionState == EnumMissionState.EnumMissionState_7)
        {
            Mission7();
        }

    }

    /// <summary>
    /// Every mission steps through its sub-states as None → Init (place ball and player, show only
    /// the needed control) → 1 (wait for the action) → Finished (wait MissionInterval, 3 s, then
    /// advance).
    /// </summary>
    public void Mission1()//touch light
    {
        if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_None)
        {
            m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_Init;
        }
        else if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_Init)
        {
            // The velocity is zeroed before the move, so the ball drops from the new position
            // instead of carrying its old speed.
            m_ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            m_ball.transform.position = new Vector3(0, 10, 0);
            // The player starts at (3, 3, 3), about 4.2 units from the ball horizontally.
            objPlayerA.transform.position = new Vector3(3, 3, 3);
            // Looking at a point at the player's own height turns the player only around the
            // vertical axis, so the player does not tilt toward the raised ball.
            objPlayerA.transform.LookAt(new Vector3(m_ball.transform.position.x, objPlayerA.transform.position.y, m_ball.transform.position.z), Vector3.up);
            // Hides every touch control first, so only the light-hit button is visible for this
            // mission.
            m_GameObjectGUIMgr.GetComponent<GUIMgr>().EasyTouchHide();
            m_GameObjectGUIMgr.GetComponent<GUIMgr>().EasyTouchShowETBtnHitLight();


            m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_1;
        }
        else if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_1)
        {
            // ETBtnHitLightDown is a flag on the player's RayCastTest. Holding the U key completes
            // the mission too.
            if (objPlayerA.GetComponent<RayCastTest>().ETBtnHitLightDown ||Input.GetKey(KeyCode.U))//for debug
            {
                m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_Finished;
                // Records the completion time that the Finished branch waits from.
                MissionFinishedTime = Time.time;
                // The controls stay hidden during the finished pause, so no other button can be
                // pressed before the next mission's Init.
                m_GameObjectGUIMgr.GetComponent<GUIMgr>().EasyTouchHide();
            }
        }
        else if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_Finished)
        {
            // With MissionInterval 3, a mission finished at Time.time 12 advances on the first
            // frame at or after 15.
            if (Time.time < MissionFinishedTime + MissionInterval)
            {
                return;
            }
            m_EnumMissionState = EnumMissionState.EnumMissionState_2;
            m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_None;
            // The button flag is cleared only after the wait, so it is still true for the whole
            // finished pause.
            objPlayerA.GetComponent<RayCastTest>().ETBtnHitLightDown = false;
        }


    }

    /// <summary>
    /// Follows the Mission1 pattern, using the heavy-hit button and the O key as its action, then
    /// moves on to mission 3.
    /// </summary>
    public void Mission2()//touch heavy
    {
        if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_None)
        {
            m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_Init;
        }
        else if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_Init)
        {
           
            // Clearing the flag before the prompt appears means an earlier press cannot complete
            // this mission immediately.
            objPlayerA.GetComponent<RayCastTest>().ETBtnHitHeavyDown = false;

            m_ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            m_ball.transform.position = new Vector3(0, 10, 0);
            objPlayerA.transform.position = new Vector3(3, 3, 3);
            objPlayerA.transform.LookAt(new Vector3(m_ball.transform.position.x,objPlayerA.transform.position.y, m_ball.transform.position.z), Vector3.up);
            m_GameObjectGUIMgr.GetComponent<GUIMgr>().EasyTouchHide();
            m_GameObjectGUIMgr.GetComponent<GUIMgr>().EasyTouchShowBtnHitHeavy();

            m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_1;
        }
        else if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_1)
        {
            // Holding the O key also completes the mission.
            if (objPlayerA.GetComponent<RayCastTest>().ETBtnHitHeavyDown || Input.GetKey(KeyCode.O))//for debug
            {
                m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_Finished;
                MissionFinishedTime = Time.time;
                m_GameObjectGUIMgr.GetComponent<GUIMgr>().EasyTouchHide();
            }
        }
        else if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_Finished)
        {
            if (Time.time < MissionFinishedTime + MissionInterval)
            {
                return;
            }
            // Mission 3 starts from None on the next frame, and the heavy-hit flag is cleared
            // after the pause.
            m_EnumMissionState = EnumMissionState.EnumMissionState_3;
            m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_None;
            objPlayerA.GetComponent<RayCastTest>().ETBtnHitHeavyDown= false;
        }

    }

    /// <summary>
    /// Follows the Mission1 pattern with the draw button, with the ball lowered to height 5 and the
    /// player placed farther out.
    /// </summary>
    public void Mission3()//touch draw
    {
        if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_None)
        {
            m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_Init;
        }
        else if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_Init)
        {

            m_ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            // The ball is at height 5, with the player at (10, 5, 10), about 14.1 units away
            // horizontally.
            m_ball.transform.position = new Vector3(0, 5, 0);
            objPlayerA.transform.position = new Vector3(10, 5, 10);
            objPlayerA.transform.LookAt(new Vector3(m_ball.transform.position.x, objPlayerA.transform.position.y, m_ball.transform.position.z), Vector3.up);
            m_GameObjectGUIMgr.GetComponent<GUIMgr>().EasyTouchHide();
            // Only the draw button is shown for this mission.
            m_GameObjectGUIMgr.GetComponent<GUIMgr>().EasyTouchShowETBtnDraw();


            m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_1;
        }
        else if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_1)
        {
            // Holding the Q key also completes the mission.
            if (objPlayerA.GetComponent<RayCastTest>().ETBtnDrawDown || Input.GetKey(KeyCode.Q))// for debug
            {
                m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_Finished;
                MissionFinishedTime = Time.time;
                m_GameObjectGUIMgr.GetComponent<GUIMgr>().EasyTouchHide();
            }
        }
        else if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_Finished)
        {
            if (Time.time < MissionFinishedTime + MissionInterval)
            {
                return;
            }
            m_EnumMissionState = EnumMissionState.EnumMissionState_4;
            m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_None;
            // The draw flag is cleared only after the pause, as in Mission1.
            objPlayerA.GetComponent<RayCastTest>().ETBtnDrawDown= false;
        }

    }
    /// <summary>
    /// Follows the Mission1 pattern, except that the ball orbits the player while the mission waits
    /// and the controls stay visible when it completes.
    /// </summary>
    public void Mission4()//touch skill-jump
    {
        if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_None)
        {
            m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_Init;
        }
        else if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_Init)
        {
            m_ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            // The ball and player are placed as in Mission3, so the turn-and-jump starts from a
            // familiar view.
            m_ball.transform.position = new Vector3(0, 5, 0);
            objPlayerA.transform.position = new Vector3(10, 5, 10);
            objPlayerA.transform.LookAt(new Vector3(m_ball.transform.position.x, objPlayerA.transform.position.y, m_ball.transform.position.z), Vector3.up);
            m_GameObjectGUIMgr.GetComponent<GUIMgr>().EasyTouchHide();
            // Only the jump button is shown for this mission.
            m_GameObjectGUIMgr.GetComponent<GUIMgr>().EasyTouchShowETBtnJump();


            m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_1;
        }
        else if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_1)
        {

            // Orbits the ball around the player at 10 degrees per second, so the player has to
            // jump and turn to find it.
            m_ball.transform.RotateAround(objPlayerA.transform.position, Vector3.up, Time.deltaTime*10);

            // Holding the Space key also completes the mission. The controls are not hidden here;
            // Mission6's Init hides them.
            if (objPlayerA.GetComponent<RayCastTest>().ETBtnJumpDown || Input.GetKey(KeyCode.Space))// for debug
            {
                m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_Finished;
                MissionFinishedTime = Time.time;
            }
        }
        else if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_Finished)
        {
            // The jump flag is cleared on every frame of the finished pause, not just once.
            objPlayerA.GetComponent<RayCastTest>().ETBtnJumpDown = false;

            if (Time.time < MissionFinishedTime + MissionInterval)
            {
                return;
            }
            // Goes straight to EnumMissionState_6, with the sub-state back at None.
            m_EnumMissionState = EnumMissionState.EnumMissionState_6;
            m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_None;
        }

    }
    /// <summary>
    /// Completion depends on distance rather than a button flag, so the player has to actually
    /// reach the ball.
    /// </summary>
    public void Mission6()//touch skill-speedup
    {
        if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_None)
        {
            m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_Init;
        }
        else if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_Init)
        {
            m_ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            m_ball.transform.position = new Vector3(0, 5, 0);
            // The player starts at (30, 5, 30), about 42.4 units from the ball, so it must cover
            // about 36 units to get inside the 6-unit radius.
            objPlayerA.transform.position = new Vector3(30, 5, 30);
            objPlayerA.transform.LookAt(new Vector3(m_ball.transform.position.x, objPlayerA.transform.position.y, m_ball.transform.position.z), Vector3.up);
            m_GameObjectGUIMgr.GetComponent<GUIMgr>().EasyTouchHide();
            // Shows the speed-up button and both joysticks, after hiding everything else.
            m_GameObjectGUIMgr.GetComponent<GUIMgr>().EasyTouchShowETBtnSpeedup();
            m_GameObjectGUIMgr.GetComponent<GUIMgr>().EasyTouchShowJoystickLeft();
            m_GameObjectGUIMgr.GetComponent<GUIMgr>().EasyTouchShowJoystickRight();
            m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_1;
        }
        else if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_1)
        {

            // Completes when the player gets within 6 units of the ball, starting 30 units away on
            // both x and z.
            if (Vector3.Distance(m_ball.transform.position, objPlayerA.transform.position) < 6)
            {
                m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_Finished;
                // No button flag is cleared when this mission ends. MissionStop clears
                // ETBtnSpeedupDown later.
                MissionFinishedTime = Time.time;
            }
        }
        else if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_Finished)
        {
            if (Time.time < MissionFinishedTime + MissionInterval)
            {
                return;
            }
            // Mission 7 is the last mission with a body in MissionMgr.
            m_EnumMissionState = EnumMissionState.EnumMissionState_7;
            m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_None;
        }
    }
    /// <summary>
    /// The final mission, which completes on any goal and hands over to MissionStop.
    /// </summary>
    public void Mission7()//touch hit
    {
        if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_None)
        {
            m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_Init;
        }
        else if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_Init)
        {
            m_ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            m_ball.transform.position = new Vector3(0, 5, 0);
            // The player starts at (20, 5, 20), about 28.3 units from the ball.
            objPlayerA.transform.position = new Vector3(20, 5, 20);
            objPlayerA.transform.LookAt(new Vector3(m_ball.transform.position.x, objPlayerA.transform.position.y, m_ball.transform.position.z), Vector3.up);
            // Shows the touch controls through EasyTouchShow, with no EasyTouchHide before it as
            // in the earlier missions.
            m_GameObjectGUIMgr.GetComponent<GUIMgr>().EasyTouchShow();
            m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_1;
        }
        else if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_1)
        {
            // A goal in either net counts. MissionStop resets both counters afterwards.
            if (m_GoalScriptA.CntBeHitIn>0 || m_GoalScriptB.CntBeHitIn>0)
            {
                m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_Finished;
                MissionFinishedTime = Time.time;
            }
        }
        else if (m_EnumMissionSubState == EnumMissionSubState.EnumMissionSubState_Finished)
        {
            if (Time.time < MissionFinishedTime + MissionInterval)
            {
                return;
            }
            // MissionStop clears the mission state, so it runs first and Finished stays for the
            // "Mission Complete" tip.
            MissionStop();
            // After MissionStop the game state is Start_VS_AI, so MissionMgr stops running and
            // this Finished value stays.
            m_EnumMissionState=EnumMissionState.EnumMissionState_Finished;
            m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_None;
            // Stored so the completed tutorial survives restarts.
            PlayerPrefs.SetInt("MissionFinished", 1);
        }
    }

    /// <summary>
    /// Acts only during mission practice. It clears the mission state and every button flag, then
    /// switches straight into a timed match against the AI that lasts timeOneGame (180 s by
    /// default).
    /// </summary>
    public void MissionStop()
    {
        if (m_GameState == EnumGameState.EnumGameState_Start_PRACTICE_MISSION)
        {
            // Resetting to None means the next mission practice starts again from mission 1.
            m_EnumMissionState = EnumMissionState.EnumMissionState_None;
            m_EnumMissionSubState = EnumMissionSubState.EnumMissionSubState_None;

            // All five button flags are cleared, so a press made during the tutorial cannot carry
            // into the match.
            objPlayerA.GetComponent<RayCastTest>().ETBtnHitHeavyDown = false;
            objPlayerA.GetComponent<RayCastTest>().ETBtnHitLightDown = false;
            objPlayerA.GetComponent<RayCastTest>().ETBtnDrawDown = false;
            objPlayerA.GetComponent<RayCastTest>().ETBtnSpeedupDown = false;
            objPlayerA.GetComponent<RayCastTest>().ETBtnJumpDown = false;
            m_GameState = EnumGameState.EnumGameState_Start_VS_AI;
            // For example, Time.time 100 with timeOneGame 180 gives an end at 280, after which
            // Update starts the ad break.
            thisGameEndTime = Time.time + timeOneGame;
            // Resets the GUI's win display to None for the new match.
            m_GameObjectGUIMgr.GetComponent<GUIMgr>().m_showWinState = GUIMgr.showWinState.EnumShowWinState_None;
            // The goal counts are cleared, so the tutorial goal does not carry into the match.
            m_GoalScriptA.CntBeHitIn = 0;
            m_GoalScriptB.CntBeHitIn = 0;
            // Resets the ball at once. Through newTurnStartPlayer, it then opens skill selection
            // and resets the players' positions.
            newTurnStart();
        }
    }
}
