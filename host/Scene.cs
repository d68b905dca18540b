/*
 * Build wipes the engine, then creates the whole scene in one pass. Each GameObject joins Engine's
 * object list when it is constructed, so creation order is list order. A MonoBehaviour wakes
 * inside AddComponent, so its Awake and OnEnable run before the lines that follow fill its
 * inspector fields; those values are in place only for calls that come later. GameObject.Find is
 * used to reach objects made inside loops, and it returns the first active object of that name.
 */
using UnityEngine;

/// <summary>
/// The game's scene, built in code: every object, name, tag and component the scripts look up,
/// with the inspector values they need. Side A attacks CubeGoalA (z = -50) and defends CubeGoalB
/// (z = 50); the field is cut into six trigger blocks that the robots' control zones share.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The index of each name fixes its block's position in Build. The robots' zones also refer to
    /// blocks by these indices, so reordering this array moves both.
    /// </summary>
    static readonly string[] Blocks = { "BlockALeft", "BlockARight", "BlockMidLeft", "BlockMidRight", "BlockBLeft", "BlockBRight" };

    public static void Build()
    {
        // Reset must come first: every later constructor appends to the engine's object list.
        Engine.Reset();
        // The touch controls come first, so a held stick reports before the player moves in a frame.
        foreach (var name in new[] { "ETBtnDraw", "ETBtnHitHeavy", "ETBtnHitLight", "ETBtnSpeedup", "ETBtnJump" })
            new GameObject(name).AddComponent<EasyButton>();
        // Only ETBtnDraw and JoystickLeft get the template scripts; the other controls carry just
        // their EasyButton or EasyJoystick.
        GameObject.Find("ETBtnDraw").AddComponent<J_EasyButtonTemplate>();
        new GameObject("JoystickLeft").AddComponent<EasyJoystick>();
        new GameObject("JoystickRight").AddComponent<EasyJoystick>();
        GameObject.Find("JoystickLeft").AddComponent<J_EasyJoystickTemplate>();
        new GameObject("EasyTouch").AddComponent<J_EasyTouchTemplate>();

        new GameObject("GameObjectGlobalMgr").AddComponent<GlobalMgr>();
        var gui = new GameObject("GameObjectGUIMgr").AddComponent<GUIMgr>();
        gui.ExpBackground = new Texture2D { name = "ExpBackground" };
        gui.ExpFrontground = new Texture2D { name = "ExpFrontground" };
        var soundMgr = new GameObject("GameObjectSoundMgr");
        var sound = soundMgr.AddComponent<SoundMgr>();
        sound.m_AudioSourceBGM = soundMgr.AddComponent<AudioSource>();
        sound.m_AudioSourceOther = soundMgr.AddComponent<AudioSource>();
        sound.m_AudioClipBGM = Clip("Music");
        sound.m_AudioClipLevelUp = Clip("LevelUp");
        new GameObject("GameObjectSkillMgr").AddComponent<Skill>();

        // The ball starts 10 units above the centre, so it falls from its Rigidbody at the start.
        var ball = Make("Ball", new Vector3(0, 10, 0));
        ball.tag = "ball";
        ball.layer = 8;
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<SphereCollider>().radius = 2;

        var goalA = Goal("CubeGoalA", "A", -50);
        var goalB = Goal("CubeGoalB", "B", 50);
        // The walls stand at x -30 and x 30; the negative one is WallLeft.
        foreach (var x in new[] { -30, 30 })
        {
            var wall = Make(x < 0 ? "WallLeft" : "WallRight", new Vector3(x, 0, 0));
            wall.tag = "wall";
            wall.AddComponent<BoxCollider>();
        }
        for (int i = 0; i < Blocks.Length; i++)
        {
            // Even indices go to x -15 and odd ones to x 15. z is (i / 2 - 1) * 33: indices 0 and
            // 1 sit at -33, next to CubeGoalA; 2 and 3 at 0; 4 and 5 at 33, next to CubeGoalB.
            var block = Make(Blocks[i], new Vector3(i % 2 == 0 ? -15 : 15, 0, (i / 2 - 1) * 33));
            block.AddComponent<BoxCollider>();
            block.AddComponent<CubeTriggerBlockScript>();
        }

        // Skill effects that RayCastTest copies: the tails by name, the rest as its inspector fields.
        foreach (var name in new[] { "TailYellow", "TailBlue", "FireBomb", "SmartWall", "Bullet", "Cage" })
            Make(name, new Vector3(0, -100, 0));
        GameObject.Find("FireBomb").AddComponent<Rigidbody>();
        GameObject.Find("Bullet").AddComponent<Rigidbody>();

        // Player1 starts at (-20, 1, 10), the same spot as RobotA1.
        var player = Make("Player1", new Vector3(-20, 1, 10));
        player.AddComponent<CharacterController>();
        player.AddComponent<AudioSource>();
        // Make sets the parent before the local position, so the camera sits 2.5 above the player,
        // at world (-20, 3.5, 10). The robots also get children named Camera, but only this one is
        // tagged MainCamera.
        var camera = Make("Camera", new Vector3(0, 2.5f, 0), player);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<DrawLine>().c1 = Color.green;
        Make("footpoint", Vector3.zero, player);
        // RayCastTest has already woken by the next line, so isPlayer, party, the clips and the
        // skill objects are unset during its Awake and OnEnable.
        var shooter = player.AddComponent<RayCastTest>();
        shooter.isPlayer = true;
        shooter.party = "A";
        shooter.m_AudioClipHitLight = Clip("HitLight");
        shooter.m_AudioClipHitHeavy = Clip("HitHeavy");
        shooter.m_AudioClipSkillDraw = Clip("SkillDraw");
        shooter.m_AudioClipSkillSpeedUp = Clip("SkillSpeedUp");
        shooter.m_AudioClipEye = Clip("Eye");
        shooter.m_AudioLevelUp = Clip("PlayerLevelUp");
        shooter.m_AudioClipGun = Clip("Gun");
        shooter.objSkill2 = GameObject.Find("FireBomb");
        shooter.objSkill3 = GameObject.Find("SmartWall");
        shooter.objSkill6 = GameObject.Find("Bullet");
        shooter.objSkill7 = GameObject.Find("Cage");
        player.AddComponent<JoyStickLeftSpt>();
        player.AddComponent<JoyStickRightSpt>();
        player.AddComponent<KeyLook>();
        player.AddComponent<JsGetCsVar>();
        player.AddComponent<CollisionCheck>();

        // Each robot: side, position, its zone's blocks and best waiting position.
        Robot("RobotA1", "A", 0, new Vector3(-20, 1, 10), new[] { 0, 1, 2 }, new Vector3(-10, 1, -20), goalB, goalA);
        Robot("RobotA2", "A", 1, new Vector3(20, 1, 20), new[] { 2, 3 }, new Vector3(10, 1, 10), goalB, goalA);
        Robot("RobotA3", "A", 2, new Vector3(0, 1, 40), new[] { 4, 5 }, new Vector3(0, 1, 45), goalB, goalA);
        Robot("RobotB1", "B", 0, new Vector3(20, 1, -10), new[] { 4, 5, 3 }, new Vector3(10, 1, 20), goalA, goalB);
        Robot("RobotB2", "B", 1, new Vector3(-20, 1, -20), new[] { 2, 3 }, new Vector3(-10, 1, -10), goalA, goalB);
        Robot("RobotB3", "B", 2, new Vector3(0, 1, -40), new[] { 0, 1 }, new Vector3(0, 1, -45), goalA, goalB);
        // Each side gets one AiTeam, on its first robot.
        GameObject.Find("RobotA1").AddComponent<AiTeam>();
        GameObject.Find("RobotB1").AddComponent<AiTeam>();

        // The two bord objects differ only in type.
        Make("BordLeft", Vector3.zero).AddComponent<bord>().type = 1;
        Make("BordRight", Vector3.zero).AddComponent<bord>().type = 2;
        var walker = Make("Walker", new Vector3(0, 0, 60));
        walker.AddComponent<Animator>();
        walker.AddComponent<walk>();
    }

    /// <summary>
    /// Every clip is a fresh object with a length of 1.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name, length = 1 };

    /// <summary>
    /// A null parent makes the local position the world position.
    /// </summary>
    static GameObject Make(string name, Vector3 position, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent ? parent.transform : null;
        go.transform.localPosition = position;
        return go;
    }

    static GameObject Goal(string name, string party, float z)
    {
        var go = Make(name, new Vector3(0, 0, z));
        go.AddComponent<BoxCollider>();
        go.AddComponent<AudioSource>();
        var goal = go.AddComponent<Goal>();
        goal.strParty = party;
        goal.m_AudioClipGoal = Clip("Goal");
        return go;
    }

    static void Robot(string name, string party, int playPos, Vector3 position, int[] blocks, Vector3 best, GameObject mine, GameObject enemy)
    {
        var zone = Make("Zone" + name, Vector3.zero);
        var zoneScript = zone.AddComponent<CtlZoneScript>();
        // Block names are resolved here, so the blocks must already exist and be active.
        zoneScript.aryCubeTriggerBlock = System.Array.ConvertAll(blocks, i => GameObject.Find(Blocks[i]));
        zoneScript.objBestWaitingPos = Make("Best" + name, best, zone);

        var robot = Make(name, position);
        robot.AddComponent<Rigidbody>();
        robot.AddComponent<BoxCollider>();
        robot.AddComponent<AudioSource>();
        Make("Camera", new Vector3(0, 2.5f, 0), robot).AddComponent<Camera>();
        var body = Make("Body", Vector3.zero, robot);
        body.AddComponent<Animator>();
        body.AddComponent<run>();
        body.AddComponent<run2>();
        var ai = robot.AddComponent<AiPerson>();
        // The same integer is cast into both AiPerson's and RayCastTest's EnumPlayPos, so 0 to 2
        // must be valid in both enums.
        ai.PlayPos = (AiPerson.EnumPlayPos)playPos;
        ai.m_goalMine = mine;
        ai.m_goalEnermy = enemy;
        ai.myCtlZone = zone;
        var shooter = robot.AddComponent<RayCastTest>();
        shooter.party = party;
        shooter.PlayPos = (RayCastTest.EnumPlayPos)playPos;
    }
}
