/*
 * Drives a player object in a ball game. Each frame, while a match turn runs, it casts rays from
 * its camera toward the ball and nudges the ball at the point hit. For the object marked isPlayer,
 * held keys or on-screen buttons become light and heavy kicks, a timed speed boost and one
 * selected skill. Skill choice, level, speeds, volume and button readiness flags live on the
 * shared GlobalMgr found in Start, which this component reads and writes every frame. Button
 * presses arrive through static EasyButton events that set the ...Down flags Update polls beside
 * the keyboard, and cooldowns and effect lifetimes are Time.time stamps where 0 means never used.
 */
using UnityEngine;


public class RayCastTest : MonoBehaviour
{
    /// <summary>
    /// Picks, together with party, which of three start spots PosInit uses.
    /// </summary>
    public enum EnumPlayPos
    {
        EnumPlayPosQianFeng,
        EnumPlayPosHouWei,
        EnumPlayPosShouMen,
    }

	public EnumPlayPos PlayPos;

    /// <summary>
    /// Only "A" and "B" select a start spot in PosInit; any other value leaves the object where it
    /// stands.
    /// </summary>
    public string party;

    /// <summary>
    /// Gates the kicks, the fallback ray, the speed boost, the skills and the cleanup; an instance
    /// without it only runs the camera ray and the small nudge.
    /// </summary>
    public bool isPlayer;

    private Camera m_camera;

    private GameObject m_ball;
    private GameObject globalMgr;
    private GlobalMgr globalMgrScript;
    private Skill SkillMgrScript;
    private GameObject m_footpoint;


    /// <summary>
    /// Filled by whichever ray reaches the ball this frame; a zero direction makes every kick
    /// applied this frame add no force.
    /// </summary>
    public Vector3 hitPoint_Player2Ball;
    public Vector3 hitDirection_Player2Ball;
    /// <summary>
    /// Length of the camera ray; the fallback uses it plus 2 as a proximity check and plus 5 as its
    /// own ray length.
    /// </summary>
    float distance_hit = 5f;
    DrawLine m_DrawLine;

    /// <summary>
    /// Mirror the on-screen buttons: the EasyButton handlers set them on press and clear them on
    /// release, and Update reads them as if a key were held.
    /// </summary>
    public bool ETBtnDrawDown;   
    public bool ETBtnHitHeavyDown;
    public bool ETBtnHitLightDown;
    public bool ETBtnSpeedupDown;
    public bool ETBtnJumpDown;

    
    EasyButton m_ETBtnDraw;
    EasyButton m_ETBtnHitHeavy;
    EasyButton m_ETBtnHitLight;
    EasyButton m_ETBtnSpeedup;
    EasyButton m_ETBtnJump;
	public JoyStickLeftSpt m_JoyStickLeftSpt;
    

    /// <summary>
    /// The boost sets speedPlayer to 10 for 5 seconds, and a new boost waits until 10 seconds after
    /// the last one began, so holding the key gives 5 seconds of normal speed between boosts.
    /// </summary>
    float SPEED_UP_VALUE = 10f;
    float SPEED_UP_CD = 10f;
    float SPEED_UP_STATE_TIME = 5f;
    /// <summary>
    /// Time.time stamps for the boost's end, the last boost and the last skill cast; each stays 0
    /// until first set, and the cooldown checks treat 0 as ready.
    /// </summary>
    float PlayerStateEndTimeSpeedUp;
    float PlayerSkillUseTimeSpeedUp;
    float PlayerSkillUseTimeQ;


    /// <summary>
    /// Half-angle in degrees of the cone in front of the player inside which the fallback ray is
    /// tried.
    /// </summary>
    float ANGLE_RANGE = 60f;
    /// <summary>
    /// Draw skill: 3-second cooldown, reaches the ball only within 30 units on the ground plane,
    /// pulls it with an impulse of 120 and shows its effect for 1 second.
    /// </summary>
    float DRAW_CD = 3f;
    float DRAW_DISTANCE_VALUE = 30f;
    float DRAW_FORCE_VALUE = 120f;
    float DRAW_SHOW_Time = 1f;
    //dili particle
    public GameObject prefabSkillShowDraw;
    GameObject insSkillShowDraw;

    /// <summary>
    /// Where the draw effect spawns and the centre it circles, both fixed at cast time.
    /// </summary>
    Vector3 posSkillShowDraw;
    Vector3 posSkillShowDrawAround;

    //q particle
    float Skill1_CD = 5f;
    /// <summary>
    /// Replaces Skill1_CD once PlayerLevel reaches 10; GetCD makes the same swap for each skill at
    /// its own level.
    /// </summary>
    float Skill1_CD_GT10 = 10f;

    float Skill1_DISTANCE_VALUE = 30f;
    float Skill1_SHOW_Time = 1f;
    public GameObject prefabSkillShowSkill1;
    GameObject insSkillShowSkill1;

    Vector3 posSkillShowSkill1;
    Vector3 posSkillShowSkill1Around;

    //gbn wu
    float Skill2_CD = 2f;
    float Skill2_CD_GT15 = 4f;

    float Skill2_Force_VALUE = 5000f;
    float Skill2_SHOW_Time = 1f;

    public GameObject objSkill2;
    GameObject insObjSkill2;

    public GameObject prefabSkillShowSkill2;
    GameObject insSkillShowSkill2;

 
    //pichi wu
    float Skill3_CD = 5f;
    float Skill3_CD_GT20 = 10f;

    float Skill3_Force_VALUE = 2000f;
    /// <summary>
    /// Lifetime in seconds of the spawned object; a new cast destroys the previous one first, so
    /// only one is tracked.
    /// </summary>
    float Skill3_SHOW_Time = 120f;
    public GameObject objSkill3;
    GameObject insObjSkill3;

    public GameObject prefabSkillShowSkill3;
    GameObject insSkillShowSkill3;

   

    //e particle
    float Skill4_CD = 5f;
    float Skill4_CD_GT30 = 10f;

    float Skill4_DISTANCE_VALUE = 30f;
    /// <summary>
    /// Skill 5 runs Skill 4's code and effect and differs only in this reach.
    /// </summary>
    float Skill5_DISTANCE_VALUE = 300f;
    float Skill4_SHOW_Time = 1f;
    public GameObject prefabSkillShowSkill4;
    GameObject insSkillShowSkill4;

    Vector3 posSkillShowSkill4;
    Vector3 posSkillShowSkill4Around;

    //rifle zhandan wu
    float Skill6_CD = 10f;
    float Skill6_CD_GT35 = 15f;

    float Skill6_Force_VALUE = 10000f;
    /// <summary>
    /// Each bullet lives 0.5 seconds, and the next bullet of a burst fires once this much time has
    /// passed since the last.
    /// </summary>
    float Skill6_SHOW_Time = 0.5f;
    public GameObject objSkill6;
    GameObject insObjSkill6;
    /// <summary>
    /// Burst state: bullets fired so far in the current burst, the burst size, and the time of the
    /// last bullet, which paces the next.
    /// </summary>
    int Skill6_BulletCnt = 0;
    int Skill6_BulletCntMax = 20;
    float Skill6_BulletLastTime = 0;
    public GameObject prefabSkillShowSkill6;
    GameObject insSkillShowSkill6;

    // r BAO qi wu
    float Skill7_CD = 5f;
    float Skill7_CD_GT40 = 10f;

    /// <summary>
    /// Lifetime in seconds of the skill 7 object, which, like skill 3, replaces any earlier one.
    /// </summary>
    float Skill7_SHOW_Time = 10f;
    public GameObject objSkill7;
    GameObject insObjSkill7;
    public GameObject prefabSkillShowSkill7;
    GameObject insSkillShowSkill7;

    public AudioClip m_AudioClipHitLight;
    public AudioClip m_AudioClipHitHeavy;

    public AudioClip m_AudioClipSkillDraw;
    public AudioClip m_AudioClipSkillSpeedUp;
    public AudioClip m_AudioClipEye;
    public AudioClip m_AudioLevelUp;

    public AudioClip m_AudioClipGun;

    void Start()
    {
      
        // Each lookup here must find its object, or the chained GetComponent calls throw; m_ball
        // must be set before PosInit runs at the end.
        m_ball = GameObject.FindGameObjectWithTag("ball");

        // The child camera's position and facing set where both rays start and where skills 2 and
        // 6 fire.
        m_camera = GetComponentInChildren<Camera>();
        globalMgr = GameObject.Find("GameObjectGlobalMgr");
        globalMgrScript = GameObject.Find("GameObjectGlobalMgr").GetComponent<GlobalMgr>();
        SkillMgrScript = GameObject.Find("GameObjectSkillMgr").GetComponent<Skill>();

        
        // Iterating a Transform visits only direct children, so a deeper object named footpoint is
        // not found.
        foreach (Transform child in transform)
        {
            if (child.gameObject.name == "footpoint")
            {
                m_footpoint = child.gameObject;
            }

        }
        m_DrawLine = gameObject.GetComponentInChildren<DrawLine>();

        //UI
        m_ETBtnDraw = GameObject.Find("ETBtnDraw").GetComponent<EasyButton>();
        m_ETBtnHitHeavy = GameObject.Find("ETBtnHitHeavy").GetComponent<EasyButton>();
        m_ETBtnHitLight = GameObject.Find("ETBtnHitLight").GetComponent<EasyButton>();
        m_ETBtnSpeedup = GameObject.Find("ETBtnSpeedup").GetComponent<EasyButton>();
        m_ETBtnJump = GameObject.Find("ETBtnJump").GetComponent<EasyButton>();
		

        // These replace whatever the inspector assigned with scene objects found by name; skills
        // 1, 4 and 5 then clone the same object.
        prefabSkillShowDraw = GameObject.Find("TailYellow");
        prefabSkillShowSkill1 = GameObject.Find("TailBlue");
        prefabSkillShowSkill4 = GameObject.Find("TailBlue");


		m_JoyStickLeftSpt= gameObject.GetComponentInChildren<JoyStickLeftSpt>();

        // Run last, since it turns the object toward m_ball.
        PosInit();
    }

    /// <summary>
    /// Zeroes the hit point and direction so a kick this frame has a direction only if a ray below
    /// reaches the ball.
    /// </summary>
    public void ResetBallHitInfo()
    {
        hitDirection_Player2Ball = new Vector3(0.0f, 0.0f, 0.0f);
        hitPoint_Player2Ball = new Vector3(0.0f, 0.0f, 0.0f);
    }
    void CanHit()
    {
    }
    void CanNotHit()
    {
    }
    // Update is called once per frame
    void Update()
    {
        CanNotHit();

		// Outside these four started states, and between turns, nothing here runs, so no input,
		// cooldown, burst or cleanup advances.
		if (        globalMgrScript.m_GameState !=GlobalMgr.EnumGameState.EnumGameState_Start_VS_AI
		    &&  globalMgrScript.m_GameState !=GlobalMgr.EnumGameState.EnumGameState_Start_PRACTICE_MISSION 
		    &&  globalMgrScript.m_GameState !=GlobalMgr.EnumGameState.EnumGameState_Start_PRACTICE_FREE
		    &&  globalMgrScript.m_GameState !=GlobalMgr.EnumGameState.EnumGameState_Start_LAN)
        {
            return;
        }

		if(!globalMgrScript.turnStart)
		{
			return;
		}

        ResetBallHitInfo();

        // Camera forward scaled to the 5-unit ray length, so Debug.DrawRay shows the same segment
        // the raycast tests.
        Vector3 forward = m_camera.transform.TransformDirection(Vector3.forward) * distance_hit;
        Vector3 pos1 = m_camera.transform.position;

        // The start is lowered by the shared adjustHitPosY and pushed 0.5 units along the player's
        // facing; the fallback ray uses the lowered point without the push.
        Vector3 cameraPosition = new Vector3(pos1.x, pos1.y - globalMgrScript.adjustHitPosY, pos1.z);
        cameraPosition += transform.forward * 0.5f;

        Debug.DrawRay(cameraPosition, forward, Color.green);

       
        // The line is cleared every frame and redrawn only when a ray reaches the ball: green for
        // the camera ray, red for the fallback.
        if (m_DrawLine)
        {
            m_DrawLine.pos1 = new Vector3(0, 0, 0);
            m_DrawLine.pos2 = new Vector3(0, 0, 0);
        }
        ///---ball

        RaycastHit hit;
        // The mask 1 << 8 lets only colliders on layer 8 be hit, so objects on other layers
        // neither count nor block; the tag check then requires that collider to be the ball.
        bool isHitBall_Player2Ball_Camera = Physics.Raycast(cameraPosition, forward, out hit, distance_hit, (1 << 8));
        bool isHitSth = false;
        if (isHitBall_Player2Ball_Camera && hit.collider.gameObject.tag == "ball")
        {
            hitPoint_Player2Ball = hit.point;
            hitDirection_Player2Ball = forward;
            isHitSth = true;
            if (m_DrawLine)
            {
                m_DrawLine.pos1 = cameraPosition;
                m_DrawLine.pos2 = cameraPosition + forward;
                m_DrawLine.SetColorGreen();
            }
            CanHit();
        }


        //if not hit ball
		if (isPlayer && !isHitBall_Player2Ball_Camera && Vector3.Distance(transform.position, m_ball.transform.position) < distance_hit + 2f)
        {
            // Fallback, for the player only: tried when the camera ray hit nothing on layer 8 and
            // the ball is closer than 7 units; if that ray hit some other layer-8 collider, this
            // is skipped.
            Vector3 vActionTo = m_ball.transform.position - transform.position;
            Vector3 vForward = transform.forward;
            // Vector3.Angle returns 0 to 180 degrees, so this keeps balls within 60 degrees either
            // side of the player's facing, in any plane.
            float fAngle = Vector3.Angle(vActionTo, vForward);
            if (Mathf.Abs(fAngle) < ANGLE_RANGE)
            {
                Vector3 cameraPosition2 = new Vector3(pos1.x, pos1.y - globalMgrScript.adjustHitPosY, pos1.z);
                Vector3 ballpos = m_ball.transform.position;
                // Random.Range with int arguments excludes the maximum, so each axis shifts by -1
                // or 0, and the aim point varies between frames.
                ballpos.x += Random.Range(-1, 1);
                ballpos.y += Random.Range(-1, 1);
                ballpos.z += Random.Range(-1, 1);

                Vector3 forwardRunner2Ball = ballpos - cameraPosition2;
                Debug.DrawRay(cameraPosition2, forwardRunner2Ball, Color.red);
                RaycastHit outHit;
                // The 10-unit reach exceeds the 7-unit proximity check, so a ball that passed it
                // is within range if nothing on layer 8 is in the way.
                bool isLooked = Physics.Raycast(cameraPosition2, forwardRunner2Ball, out outHit, distance_hit + 5f, (1 << 8));
                if (isLooked && outHit.collider.gameObject.tag == "ball")
                {
                    hitPoint_Player2Ball = outHit.point;
                    hitDirection_Player2Ball = forwardRunner2Ball;
                    isHitSth = true;
                    if (m_DrawLine)
                    {
                        m_DrawLine.pos1 = cameraPosition2;
                        m_DrawLine.pos2 = cameraPosition2 + forwardRunner2Ball;
                        m_DrawLine.SetColorRed();
                    }
                    CanHit();
                }


            }

        }

        ///---
        if (isHitSth)
        {
            // A force of 1 every frame a ray touches the ball, a light push on contact separate
            // from the kicks.
            int force = 1;
            m_ball.GetComponent<Rigidbody>().AddForceAtPosition(hitDirection_Player2Ball.normalized * force, hitPoint_Player2Ball);

        }

        if (isPlayer)
        {
            // The light kick wins: with both U and O held only it applies. Force 300 at the hit
            // point is added every frame the input is held, and none if no ray reached the ball.
            if (Input.GetKey(KeyCode.U) || ETBtnHitLightDown)
            {
              

                // While the key is held, the clip is started again only once it has ended.
                if (GetComponent<AudioSource>().clip != m_AudioClipHitLight || !GetComponent<AudioSource>().isPlaying)
                {
                    GetComponent<AudioSource>().volume = globalMgrScript.audioOtherVolume;
                    GetComponent<AudioSource>().clip = m_AudioClipHitLight;
                    GetComponent<AudioSource>().Play();
                }

                int force = 300;
                m_ball.GetComponent<Rigidbody>().AddForceAtPosition(hitDirection_Player2Ball.normalized * force, hitPoint_Player2Ball);

            }
            else if (Input.GetKey(KeyCode.O) || ETBtnHitHeavyDown)
            {
             

                // Same restart rule as the light kick, applied to the heavy clip.
                if (GetComponent<AudioSource>().clip != m_AudioClipHitHeavy || !GetComponent<AudioSource>().isPlaying)
                {
                    GetComponent<AudioSource>().volume = globalMgrScript.audioOtherVolume;
                    GetComponent<AudioSource>().clip = m_AudioClipHitHeavy;
                    GetComponent<AudioSource>().Play();
                }

                // Four times the light kick, likewise added every frame the input is held.
                int force = 1200;
                m_ball.GetComponent<Rigidbody>().AddForceAtPosition(hitDirection_Player2Ball.normalized * force, hitPoint_Player2Ball);
            }
        }

        //---speelUp

        if (isPlayer)
        {
            // Sets the shared readiness flag whenever the boost was never used or its cooldown has
            // passed; nothing here clears it, only On_ButtonUp does.
            if (PlayerSkillUseTimeSpeedUp > 0 && PlayerSkillUseTimeSpeedUp + SPEED_UP_CD > Time.time)
            {
            }
            else
            {
                globalMgrScript.m_ETBtnSpeedup_isActivated = true;
            }

        }

        if (isPlayer)
        {
            if (Input.GetKey(KeyCode.E) || ETBtnSpeedupDown)
            {
                // Example: a boost at Time.time 12 blocks further boosts until 22; holding E keeps
                // retrying and fires again on the first frame after 22.
                if (PlayerSkillUseTimeSpeedUp > 0 && PlayerSkillUseTimeSpeedUp + SPEED_UP_CD > Time.time)
                {
                }
                else
                {
                    Debug.Log("加速成功");
                    globalMgrScript.speedPlayer = SPEED_UP_VALUE;
                    // End and use times are stamped apart: in the example the boost ends at 17
                    // while its cooldown runs to 22.
                    PlayerStateEndTimeSpeedUp = Time.time + SPEED_UP_STATE_TIME;

                    PlayerSkillUseTimeSpeedUp = Time.time;


                    GetComponent<AudioSource>().volume = globalMgrScript.audioOtherVolume;
                    GetComponent<AudioSource>().clip = m_AudioClipSkillSpeedUp;
                    GetComponent<AudioSource>().Play();
                }

            }
        }

        // Restores the default speed once the end time passes, and zeroes the stamp so this runs
        // once per boost.
        if (isPlayer && PlayerStateEndTimeSpeedUp > 0 && PlayerStateEndTimeSpeedUp < Time.time)
        {
            Debug.Log("加速状态结束");
            PlayerStateEndTimeSpeedUp = 0f;
            globalMgrScript.speedPlayer = globalMgrScript.DEFALT_SPEED_PLAYER;
        }


        if (isPlayer)
        {
            // Same readiness report for the skill button, using the cooldown of the skill selected
            // now.
            if (PlayerSkillUseTimeQ > 0 && PlayerSkillUseTimeQ + GetCD() > Time.time)
            {
            }
            else
            {
                globalMgrScript.m_ETBtnDraw_isActivated = true;
            }

        }

        if (isPlayer)
        {
            if (Input.GetKey(KeyCode.Q) || ETBtnDrawDown)
            {
                // GetCD reads the current selection, so switching skills during a cooldown judges
                // the remaining wait by the new skill's cooldown.
                if (PlayerSkillUseTimeQ > 0 && PlayerSkillUseTimeQ + GetCD() > Time.time)
                {
                    Debug.Log("Q CD中");
                }
                else
                {
                    Debug.Log("Q成功");
                    // Every branch stamps PlayerSkillUseTimeQ, so the cooldown starts even when
                    // the ball was out of reach.
                    if (globalMgrScript.SkillIdConfirmed == 0)
                    {
                        // Distance is measured on the ground plane by zeroing y, so the ball's
                        // height does not change the reach.
                        Vector3 ballPos = new Vector3(m_ball.transform.position.x, 0, m_ball.transform.position.z);
                        Vector3 playerPos = new Vector3(this.gameObject.transform.position.x, 0, this.gameObject.transform.position.z);

                        if (Vector3.Distance(ballPos, playerPos) < DRAW_DISTANCE_VALUE)
                        {
                            // The pull direction runs in full 3D from ball to player, so a ball
                            // above the player is also drawn downward.
                            Vector3 moveDirection = Vector3.Normalize(transform.position - m_ball.transform.position);
                            m_ball.GetComponent<Rigidbody>().AddForce(moveDirection * DRAW_FORCE_VALUE, ForceMode.Impulse);
                        }



                        PlayerSkillUseTimeQ = Time.time;

                        // The effect starts 30 units along world x from the player at height 1;
                        // the cleanup below spins it around the player's cast position until it
                        // expires.
                        posSkillShowDraw = transform.position;
                        posSkillShowDraw.x += DRAW_DISTANCE_VALUE;
                        posSkillShowDraw.y = 1f;

                        posSkillShowDrawAround = transform.position;
                        posSkillShowDrawAround.y = 1f;

                        insSkillShowDraw = (GameObject)Instantiate(prefabSkillShowDraw, posSkillShowDraw, Quaternion.identity);
                        Destroy(insSkillShowDraw, DRAW_SHOW_Time);

                        GetComponent<AudioSource>().volume = globalMgrScript.audioOtherVolume;
                        GetComponent<AudioSource>().clip = m_AudioClipSkillDraw;
                        GetComponent<AudioSource>().Play();

                    }
                    else if (globalMgrScript.SkillIdConfirmed == 1)
                    {
                        //1
                        Vector3 ballPos = new Vector3(m_ball.transform.position.x, 0, m_ball.transform.position.z);
                        Vector3 playerPos = new Vector3(this.gameObject.transform.position.x, 0, this.gameObject.transform.position.z);

                        if (Vector3.Distance(ballPos, playerPos) < Skill1_DISTANCE_VALUE)
                        {
                            // Moves the player to height 3, 3 units behind the ball along world z,
                            // then turns it toward the ball on the horizontal plane.
                            transform.position = new Vector3(m_ball.transform.position.x, 3, m_ball.transform.position.z - 3);
                            this.gameObject.transform.LookAt(new Vector3(m_ball.transform.position.x, this.gameObject.transform.position.y, m_ball.transform.position.z), Vector3.up);

                        }

                        PlayerSkillUseTimeQ = Time.time;

                        // Taken after the possible move, so the effect circles the player's new
                        // position.
                        posSkillShowSkill1 = transform.position;
                        posSkillShowSkill1.x += Skill1_DISTANCE_VALUE;
                        posSkillShowSkill1.y = 1f;

                        posSkillShowSkill1Around = transform.position;
                        posSkillShowSkill1Around.y = 1f;

                        insSkillShowSkill1 = (GameObject)Instantiate(prefabSkillShowSkill1, posSkillShowSkill1, Quaternion.identity);
                        Destroy(insSkillShowSkill1, Skill1_SHOW_Time);

                        GetComponent<AudioSource>().volume = globalMgrScript.audioOtherVolume;
                        GetComponent<AudioSource>().clip = m_AudioClipEye;
                        GetComponent<AudioSource>().Play();
                    }
                    else if (globalMgrScript.SkillIdConfirmed == 2)
                    {
                        //2
                        insObjSkill2 = (GameObject)Instantiate(objSkill2, transform.position, this.m_camera.transform.rotation);
                        // The projectile starts at the player with the camera's rotation, gets one
                        // push of 5000 along the camera's forward and is destroyed after 1 second.
                        Vector3 cameraForward = m_camera.transform.TransformDirection(Vector3.forward);
                        insObjSkill2.GetComponent<Rigidbody>().AddForce(cameraForward * Skill2_Force_VALUE);
                        Destroy(insObjSkill2, Skill2_SHOW_Time);

                        PlayerSkillUseTimeQ = Time.time;

                        GetComponent<AudioSource>().volume = globalMgrScript.audioOtherVolume;
                        GetComponent<AudioSource>().clip = m_AudioClipSkillSpeedUp;
                        GetComponent<AudioSource>().Play();

                    }
                    else if (globalMgrScript.SkillIdConfirmed == 3)
                    {
                        //3
                        if (insObjSkill3)
                        {
                            // Only one such object is kept: an earlier one is destroyed before the
                            // next spawns.
                            Destroy(insObjSkill3);
                            insObjSkill3 = null;
                        }

                        // Taken from the player's transform, not the camera; the object appears 15
                        // units ahead of the player with the camera's rotation and lasts 120
                        // seconds.
                        Vector3 cameraForward = transform.TransformDirection(Vector3.forward);

                        insObjSkill3 = (GameObject)Instantiate(objSkill3, transform.position + cameraForward * 15, this.m_camera.transform.rotation);

                        PlayerSkillUseTimeQ = Time.time;

                        GetComponent<AudioSource>().volume = globalMgrScript.audioOtherVolume;
                        GetComponent<AudioSource>().clip = m_AudioClipSkillDraw;
                        GetComponent<AudioSource>().Play();

                        Destroy(insObjSkill3, Skill3_SHOW_Time);
                    }
                    else if (globalMgrScript.SkillIdConfirmed == 4 || globalMgrScript.SkillIdConfirmed == 5)
                    {
                        //4 or5
                        Vector3 ballPos = new Vector3(m_ball.transform.position.x, 0, m_ball.transform.position.z);
                        Vector3 playerPos = new Vector3(this.gameObject.transform.position.x, 0, this.gameObject.transform.position.z);

                        // Example: with the ball at (4, 0.5, 10) the player goes to (4, 2.5, 7),
                        // faces world +z, and the ball receives an impulse of 100 along +z plus
                        // 100 downward.
                        if ((globalMgrScript.SkillIdConfirmed == 4 && Vector3.Distance(ballPos, playerPos) < Skill4_DISTANCE_VALUE) ||
                                    (globalMgrScript.SkillIdConfirmed == 5 && Vector3.Distance(ballPos, playerPos) < Skill5_DISTANCE_VALUE)
                        )
                        {
                            transform.position = new Vector3(m_ball.transform.position.x, m_ball.transform.position.y + 2f, m_ball.transform.position.z - 3);
                            this.gameObject.transform.LookAt(new Vector3(m_ball.transform.position.x, this.gameObject.transform.position.y, m_ball.transform.position.z), Vector3.up);
                            Vector3 moveDirection = transform.TransformDirection(Vector3.forward);
                            int force = 100;
                            m_ball.GetComponent<Rigidbody>().AddForce(moveDirection.normalized * force, ForceMode.Impulse);
                            m_ball.GetComponent<Rigidbody>().AddForce(Vector3.down * force, ForceMode.Impulse);

                        }

                        PlayerSkillUseTimeQ = Time.time;

                        // The effect's offset along x equals the skill's reach: 30 for skill 4,
                        // 300 for skill 5.
                        float value = 0;
                        if (globalMgrScript.SkillIdConfirmed == 4)
                        {
                            value = Skill4_DISTANCE_VALUE;
                        }
                        else if (globalMgrScript.SkillIdConfirmed == 5)
                        {
                            value = Skill5_DISTANCE_VALUE;
                        }
                        posSkillShowSkill4 = transform.position;
                        posSkillShowSkill4.x += value;
                        posSkillShowSkill4.y = 1f;

                        posSkillShowSkill4Around = transform.position;
                        posSkillShowSkill4Around.y = 1f;

                        insSkillShowSkill4 = (GameObject)Instantiate(prefabSkillShowSkill4, posSkillShowSkill4, Quaternion.identity);
                        Destroy(insSkillShowSkill4, Skill4_SHOW_Time);

                        GetComponent<AudioSource>().volume = globalMgrScript.audioOtherVolume;
                        GetComponent<AudioSource>().clip = m_AudioClipEye;
                        GetComponent<AudioSource>().Play();
                    }
                    else if (globalMgrScript.SkillIdConfirmed == 6)
                    {
                        //6
                        Skill6_BulletCnt = 0;

                        // Starts a burst: the count is reset and the first bullet fires here; the
                        // cleanup block below fires the rest, one each time 0.5 seconds pass, up
                        // to 20.
                        Skill6OneBullet();

                        PlayerSkillUseTimeQ = Time.time;
                        Skill6_BulletLastTime = Time.time;

                        GetComponent<AudioSource>().volume = globalMgrScript.audioOtherVolume;
                        GetComponent<AudioSource>().clip = m_AudioClipGun;
                        GetComponent<AudioSource>().Play();

                    }
                    else if (globalMgrScript.SkillIdConfirmed == 7)
                    {
                        //7
                        if (insObjSkill7)
                        {
                            // Works as skill 3 does: one object 15 units ahead of the player,
                            // replaced on each cast, lasting 10 seconds.
                            Destroy(insObjSkill7);
                            insObjSkill7 = null;
                        }

                        Vector3 cameraForward = transform.TransformDirection(Vector3.forward);

                        insObjSkill7 = (GameObject)Instantiate(objSkill7, transform.position + cameraForward * 15, this.m_camera.transform.rotation);

                        PlayerSkillUseTimeQ = Time.time;

                        GetComponent<AudioSource>().volume = globalMgrScript.audioOtherVolume;
                        GetComponent<AudioSource>().clip = m_AudioClipSkillDraw;
                        GetComponent<AudioSource>().Play();

                        Destroy(insObjSkill7, Skill7_SHOW_Time);
                    }
                }
            }
        }



        // The cleanup below follows the skill selected now, not the skill last used, and times out
        // against PlayerSkillUseTimeQ. Each effect is also set to go after its show time when
        // spawned, so one left by a change of skill does not stay.
        if (globalMgrScript.SkillIdConfirmed == 0)
        {
            // Expiry counts from the cast time; until then the effect spins each frame around the
            // point saved at the cast.
            if (isPlayer && PlayerSkillUseTimeQ > 0 && PlayerSkillUseTimeQ + DRAW_SHOW_Time < Time.time)
            {
                Destroy(insSkillShowDraw);
                insSkillShowDraw = null;
            }
            else if (isPlayer && insSkillShowDraw != null)
            {
                // 1000 degrees per second about the vertical axis, about 2.8 turns per second.
                insSkillShowDraw.transform.RotateAround(posSkillShowDrawAround, Vector3.up, 1000 * Time.deltaTime);
            }
        }
        else if (globalMgrScript.SkillIdConfirmed == 1)
        {
            if (isPlayer && PlayerSkillUseTimeQ > 0 && PlayerSkillUseTimeQ + Skill1_SHOW_Time < Time.time)
            {
                Destroy(insSkillShowSkill1);
                insSkillShowSkill1 = null;
            }
            else if (isPlayer && insSkillShowSkill1 != null)
            {
                insSkillShowSkill1.transform.RotateAround(posSkillShowSkill1Around, Vector3.up, 1000 * Time.deltaTime);
            }
        }
        else if (globalMgrScript.SkillIdConfirmed == 2)
        {
            // Clears the projectile reference after its 1-second life; it is never spun.
            if (isPlayer && PlayerSkillUseTimeQ > 0 && PlayerSkillUseTimeQ + Skill2_SHOW_Time < Time.time)
            {
                Destroy(insObjSkill2);
                insObjSkill2 = null;
            }
        }
        else if (globalMgrScript.SkillIdConfirmed == 4 || globalMgrScript.SkillIdConfirmed == 5)
        {
            if (isPlayer && PlayerSkillUseTimeQ > 0 && PlayerSkillUseTimeQ + Skill4_SHOW_Time < Time.time)
            {
                Destroy(insSkillShowSkill4);
                insSkillShowSkill4 = null;
            }
            else if (isPlayer && insSkillShowSkill4 != null)
            {
                insSkillShowSkill4.transform.RotateAround(posSkillShowSkill4Around, Vector3.up, 1000 * Time.deltaTime);
            }
        }
        else if (globalMgrScript.SkillIdConfirmed == 6)
        {
            //6
            if (isPlayer && Skill6_BulletLastTime > 0 && Skill6_BulletLastTime + Skill6_SHOW_Time < Time.time)
            {
                // Reached once 0.5 seconds have passed since the last bullet; with the stamp at 0
                // before any cast, nothing fires. Example: a cast at 20.0 fires near 20.5, 21.0
                // and so on, and the twentieth bullet comes about 9.5 seconds in, while the
                // cooldown runs to 30.
                if (insObjSkill6)
                {
                    Destroy(insObjSkill6);
                    insObjSkill6 = null;
                }

                if (Skill6_BulletCnt < Skill6_BulletCntMax)
                {
                    // Stops the current clip so the gun sound starts again for each bullet.
                    GetComponent<AudioSource>().Stop();
                    Skill6OneBullet();
                }
            }
        }
    }

    /// <summary>
    /// Fires one bullet like skill 2 but with force 10000 and a 0.5-second life, counts it and
    /// stamps its time so the cleanup block can pace the next.
    /// </summary>
    void Skill6OneBullet()
    {
        Skill6_BulletCnt += 1;



        insObjSkill6 = (GameObject)Instantiate(objSkill6, transform.position, this.m_camera.transform.rotation);
        Vector3 cameraForward = m_camera.transform.TransformDirection(Vector3.forward);
        insObjSkill6.GetComponent<Rigidbody>().AddForce(cameraForward * Skill6_Force_VALUE);
        Destroy(insObjSkill6, Skill6_SHOW_Time);

        Skill6_BulletLastTime = Time.time;

        GetComponent<AudioSource>().volume = globalMgrScript.audioOtherVolume;
        GetComponent<AudioSource>().clip = m_AudioClipGun;
        GetComponent<AudioSource>().Play();


    }

    /// <summary>
    /// EasyButton's events are static, so every enabled instance receives each press and release;
    /// removing the handlers in OnDisable keeps disabled objects from reacting.
    /// </summary>
    void OnEnable()
    {
        EasyButton.On_ButtonUp += On_ButtonUp;
        EasyButton.On_ButtonDown += On_ButtonDown;
    }
    void OnDisable()
    {
        EasyButton.On_ButtonUp -= On_ButtonUp;
        EasyButton.On_ButtonDown -= On_ButtonDown;
    }

    /// <summary>
    /// Removing a handler that is not subscribed has no effect, so this does no harm after
    /// OnDisable has already run.
    /// </summary>
    void OnDestroy()
    {
        EasyButton.On_ButtonUp -= On_ButtonUp;
        EasyButton.On_ButtonDown -= On_ButtonDown;
    }

    /// <summary>
    /// Release clears the matching flag; for draw and speed-up it also clears the shared readiness
    /// flag, which Update sets again on a later frame if the action is ready.
    /// </summary>
    void On_ButtonUp(string buttonName)
    {

        if (buttonName == "ETBtnDraw")
        {
            ETBtnDrawDown = false;
            globalMgrScript.m_ETBtnDraw_isActivated = false;
        }
        else if (buttonName == "ETBtnHitHeavy")
        {
            ETBtnHitHeavyDown = false;
        }
        else if (buttonName == "ETBtnHitLight")
        {
            ETBtnHitLightDown = false;
        }
        else if (buttonName == "ETBtnSpeedup")
        {
            ETBtnSpeedupDown = false;
            globalMgrScript.m_ETBtnSpeedup_isActivated = false;
        }
        else if (buttonName == "ETBtnJump")
        {
            ETBtnJumpDown = false;

			// The joystick is optional; without one the jump only sets ETBtnJumpDown.
			if(m_JoyStickLeftSpt)
			{
				m_JoyStickLeftSpt.isJump=false;
			}
			
        }

        
    }

    /// <summary>
    /// A press only sets flags for Update to act on, except jump, which acts at once.
    /// </summary>
    void On_ButtonDown(string buttonName)
    {

        if (buttonName == "ETBtnDraw")
        {
            ETBtnDrawDown = true;
        }
        else if (buttonName == "ETBtnHitHeavy")
        {
            ETBtnHitHeavyDown = true;
        }
        else if (buttonName == "ETBtnHitLight")
        {
            ETBtnHitLightDown = true;
        }
        else if (buttonName == "ETBtnSpeedup")
        {
            ETBtnSpeedupDown = true;
        }
        else if (buttonName == "ETBtnJump")
        {
            ETBtnJumpDown = true;

			if(m_JoyStickLeftSpt)
			{
				m_JoyStickLeftSpt.isJump=true;
			}
			// Runs on every instance that got the event, so each turns toward the ball; only the
			// player plays the sound.
			JumpEffect();
        }
    }

    /// <summary>
    /// Places the object at one of six fixed spots by position and party, B's spot being A's with x
    /// and z negated (for example A at (-20, 1, 10), B at (20, 1, -10)), then faces the ball. An
    /// unknown party keeps the position but still turns; m_ball must already be set.
    /// </summary>
    public void PosInit()
    {
        if (PlayPos == EnumPlayPos.EnumPlayPosQianFeng)
        {
            if (party == "A")
            {
                this.transform.position = new Vector3(-20, 1, 10);
            }
            else if(party == "B")
            {
                this.transform.position = new Vector3(20, 1, -10);
            }
        }
        else if (PlayPos == EnumPlayPos.EnumPlayPosHouWei)
        {
            if (party == "A")
            {
                this.transform.position = new Vector3(20, 1, 20);
            }
            else if (party == "B")
            {
                this.transform.position = new Vector3(-20, 1, -20);
            }
        }
        else if (PlayPos == EnumPlayPos.EnumPlayPosShouMen)
        {
            if (party == "A")
            {
                this.transform.position = new Vector3(0, 1, 40);
            }
            else if (party == "B")
            {
                this.transform.position = new Vector3(0, 1, -40);
            }
        }

        // The look target uses the object's own height, so only the heading changes.
        this.transform.LookAt(new Vector3(m_ball.transform.position.x, transform.position.y, m_ball.transform.position.z));
    }

    /// <summary>
    /// Faces the ball horizontally; the clip plays only for the player and replaces whatever this
    /// AudioSource was playing.
    /// </summary>
    public void JumpEffect()
    {
        this.transform.LookAt(new Vector3(m_ball.transform.position.x, transform.position.y, m_ball.transform.position.z));

        if (isPlayer)
        {
            GetComponent<AudioSource>().volume = globalMgrScript.audioOtherVolume;
            GetComponent<AudioSource>().clip = m_AudioClipEye;
            GetComponent<AudioSource>().Play();
        }


    }

    /// <summary>
    /// Plays the level-up clip at the shared volume, replacing any clip playing on this
    /// AudioSource.
    /// </summary>
    public void LevelUp()
    {
        GetComponent<AudioSource>().volume = globalMgrScript.audioOtherVolume;
        GetComponent<AudioSource>().clip = m_AudioLevelUp;
        GetComponent<AudioSource>().Play();

    }

    /// <summary>
    /// Returns the cooldown in seconds of the skill selected now: draw is always 3, and the others
    /// use their base value below a level threshold and a longer one at or above it. Example: skill
    /// 2 gives 2 at level 14 and 4 at level 15. An id with no branch keeps the default 5.
    /// </summary>
    float GetCD()
    {

        float value = 5;
        if (globalMgrScript.SkillIdConfirmed == 0)
        {
            value = DRAW_CD;
        }
        else if (globalMgrScript.SkillIdConfirmed == 1)
        {

            if (globalMgrScript.PlayerLevel < 10)
            {
                value = Skill1_CD;
            }
            else
            {
                value = Skill1_CD_GT10;
            }

        }
        else if (globalMgrScript.SkillIdConfirmed == 2)
        {

            if (globalMgrScript.PlayerLevel < 15)
            {
                value = Skill2_CD;
            }
            else
            {
                value = Skill2_CD_GT15;
            }

        }
        else if (globalMgrScript.SkillIdConfirmed == 3)
        {
            if (globalMgrScript.PlayerLevel < 20)
            {
                value = Skill3_CD;
            }
            else
            {
                value = Skill3_CD_GT20;
            }

        }
        else if (globalMgrScript.SkillIdConfirmed == 4 || globalMgrScript.SkillIdConfirmed == 5)
        {
            if (globalMgrScript.PlayerLevel < 30)
            {
                value = Skill4_CD;
            }
            else
            {
                value = Skill4_CD_GT30;
            }

        }
        else if (globalMgrScript.SkillIdConfirmed == 6)
        {
            if (globalMgrScript.PlayerLevel < 35)
            {
                value = Skill6_CD;
            }
            else
            {
                value = Skill6_CD_GT35;
            }


        }
        else if (globalMgrScript.SkillIdConfirmed == 7)
        {
            if (globalMgrScript.PlayerLevel < 40)
            {
                value = Skill7_CD;
            }
            else
            {
                value = Skill7_CD_GT40;
            }

        }

        return value;
    }

}
