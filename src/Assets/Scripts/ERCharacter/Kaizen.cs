/*
 * Defines one fighter on top of CharacterBase. Start seeds the per-fighter state and calls the
 * stat, frame and attack setup methods. FixedUpdate applies horizontal movement for the current
 * state, the up-special lift, any pending jump launch and a clamp on upward velocity.
 * SetPlayerState reshapes the box collider for each pose and refuses attacks the element gauge
 * cannot cover. The four special-state methods share one timeline measured from m_fPrevStateFrame
 * (start-up, active frames that spawn a projectile or particles and run an area hit test, then
 * recovery), and pay their element cost on the first active frame rather than on entry.
 */
using System.Collections.Generic;
using ProjectileBase;
using ProjectileBase.Kaizen_Stand;
using ProjectileBase.Kaizen_Down;
using ProjectileBase.Kaizen_Up;
using ProjectileBase.Kaizen_Jump;
using UnityEngine;

namespace ERCharacter {
    public class Kaizen : CharacterBase
    {
        /// <summary>
        /// Up-special timing in the same frame units as m_fCurrentFrame: the first lift particle
        /// waits 8 frames past the end of start-up, and later ones follow every 4 frames.
        /// </summary>
        private const float c_fUpSpecialStartUpDelay = 8f;
        private const float c_fUpSpecialInstatiateFrameIncrement = 4f;
        /// <summary>
        /// Upward forces added on every physics step of the up special: warm-up during start-up,
        /// push during the active window, calm after it. With the setup values (start-up 16, active
        /// 39) and entry at frame 100, frames below 116 warm up, frames 116 through 155 push, and
        /// later frames use the calm force.
        /// </summary>
        private const float c_fUpSpecialUpVelocityWarmUp = 2250;
        private const float c_fUpSpecialUpVelocityPush = 2750;
        private const float c_fUpSpecialUpVelocityCalm = 670;
        /// <summary>
        /// Multiplied by the object's local y scale to give the height above the character's
        /// position at which each lift particle spawns, so the offset grows with the scale.
        /// </summary>
        private const float c_fUpSpecialHeightUpwardAdjust = 0.33333334f;

        /// <summary>
        /// Each prefab is cloned by its matching special state, and the clone's Projectile_Kaizen_*
        /// component is fetched and initialized at once, so each prefab must carry the component of
        /// the matching type.
        /// </summary>
        public GameObject m_pFStandSpecial;
        public GameObject m_pFDownSpecial;
        public GameObject m_pFUpSpecial;
        public GameObject m_pFJumpSpecial;

        /// <summary>
        /// Played when the up special is entered; SetPlayerState stops whatever the audio source
        /// was playing before swapping this clip in.
        /// </summary>
        public AudioClip m_SFXUpSpecial;

        /// <summary>
        /// Frame of the last up-special particle spawn. A value earlier than the current
        /// activation's active start means no particle has spawned yet for this use, which is how
        /// ProcessUpSpecialState chooses the delayed first spawn over the regular interval.
        /// </summary>
        private float m_fPrevUpParticleFrame;

		// Use this for initialization
		void Start () {
            // Set first because SetPlayerState reads the box collider through Instance.
            Instance = this;

            m_lstInjuredIDs = new List<int>();

            m_Animator = GetComponent<Animator>();
            // Loads by path from a Resources folder; the explicit cast throws if the asset found
            // there is not a Font.
            m_GSHealthFont.font = (Font) Resources.Load("Fonts/pricedown bl");

            m_InputStyle = ePlayerInputStyle.ePSStandard;
            m_PlayState = eCharacterState.ePSIdle;
            m_fCurrentFrame = 0;
            m_fPrevStateFrame = 0;
            m_fAilmentBeginTick = 0f;
            m_fPrevElementalAttackFrame = 0;
            m_fFaintBeginFrame = 0;
            m_fElementGauge = 0;
            m_fDizzyValue = 0;
            m_bFaceRight = true;
            m_bLaunchJump = false;

            // The owner ID is assigned after Initialize, so whatever Initialize leaves in that
            // field is replaced by m_iInputID.
            m_sDamageData.Initialize();
            m_sDamageData.i_sDOwnerID = m_iInputID;
            m_AilmentStatus = eAilment.eAilNA;

            // Zero lies before any activation's active start, so the first up special takes the
            // delayed first-spawn path.
            m_fPrevUpParticleFrame = 0f;

            // Stats, frame counts and costs are filled in before any state change, so the timing
            // and gauge checks read set values.
            CharacterStatSetup();
            FrameDataSetup();
            AttackDataSetup();

            m_InputStyle = ePlayerInputStyle.ePSStandard;

            // m_PlayState is already idle at this point, so this call takes the unchanged-state
            // path: it returns true without resizing the collider or restamping m_fPrevStateFrame.
            SetPlayerState(eCharacterState.ePSIdle);
		}

        /// <summary>
        /// Runs on each physics step. It refreshes the grounded flag and animator parameters, picks
        /// the horizontal velocity model for the current state, then either launches a pending jump
        /// or zeroes upward velocity.
        /// </summary>
        void FixedUpdate()
        {
            // Grounded means some collider on the m_LMGroundDefine layers overlaps a circle of
            // radius c_fGroundCheckRadius centred on the ground-check transform.
            m_bGrounded = Physics2D.OverlapCircle(m_TGroundCheck.position, c_fGroundCheckRadius, m_LMGroundDefine);
            m_Animator.SetBool("Grounded", m_bGrounded);
            m_Animator.SetFloat("Vertical Direction", m_fYAxisInput);

            switch (m_PlayState)
            {
                case eCharacterState.ePSIdle:
                    CalculateGroundedHaltingHorizontalVelocity();
                    break;
                case eCharacterState.ePSWalk:
                    CalculateGroundedHorizontalVelocity();
                    break;
                case eCharacterState.ePSGuard:
                    CalculateGroundedHaltingHorizontalVelocity();
                    break;
                case eCharacterState.ePSDuck:
                    CalculateGroundedHaltingHorizontalVelocity();
                    break;
                case eCharacterState.ePSJumpPrep:
                    // Jump preparation leaves velocity untouched and only reports the absolute
                    // horizontal speed to the animator.
                    m_Animator.SetFloat("Horizontal Speed", Mathf.Abs(rigidbody2D.velocity.x));
                    break;
                case eCharacterState.ePSJump:
                    // Airborne states use the air acceleration model, while grounded and attacking
                    // states mostly use the halting model.
                    CalculateAirHorizontalVelocity();
                    break;
                case eCharacterState.ePSInjured:
                    CalculateInjuredHorizontalVelocity();
                    break;
                case eCharacterState.ePSStandAttack:
                    CalculateGroundedHaltingHorizontalVelocity();
                    break;
                case eCharacterState.ePSDuckAttack:
                    CalculateGroundedHaltingHorizontalVelocity();
                    break;
                case eCharacterState.ePSUpAttack:
                    CalculateGroundedHaltingHorizontalVelocity();
                    break;
                case eCharacterState.ePSJumpAttack:
                    CalculateAirHorizontalVelocity();
                    break;
                case eCharacterState.ePSStandSpecial:
                    CalculateGroundedHaltingHorizontalVelocity();
                    break;
                case eCharacterState.ePSDuckSpecial:
                    CalculateGroundedHaltingHorizontalVelocity();
                    break;
                case eCharacterState.ePSUpSpecial:
                    // Horizontal motion is halted while one of three upward forces is added each
                    // step. The windows match ProcessUpSpecialState: start-up ends on the first
                    // frame at or past its length, and the active window ends on the first frame
                    // strictly past start-up plus active.
                    CalculateGroundedHaltingHorizontalVelocity();
                    if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp)
                    {
                        if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + m_fFrameCountUpSpecialActive)
                        {
                            rigidbody2D.AddForce(transform.up*c_fUpSpecialUpVelocityCalm);
                        }
                        else
                        {
                            rigidbody2D.AddForce(transform.up*c_fUpSpecialUpVelocityPush);
                        }
                    }
                    else
                        rigidbody2D.AddForce(transform.up*c_fUpSpecialUpVelocityWarmUp);
                    break;
                case eCharacterState.ePSJumpSpecial:
                    CalculateAirHorizontalVelocity();
                    break;
                case eCharacterState.ePSFaint:
                    // For c_fFaintingProcessFrameCount frames after the faint starts (stamped by
                    // SetPlayerState), the character moves with injured physics; after that it is
                    // halted like a grounded character.
                    if (m_fCurrentFrame >= m_fFaintBeginFrame + c_fFaintingProcessFrameCount)
                    {
                        CalculateGroundedHaltingHorizontalVelocity();
                    }
                    else
                    {
                        CalculateInjuredHorizontalVelocity();
                    }
                    break;
                case eCharacterState.ePSLanding:
                    CalculateGroundedHaltingHorizontalVelocity();
                    break;
            }

            // m_bLaunchJump is consumed here on the physics step and cleared at the end, so each
            // request launches exactly one jump.
            if (m_bLaunchJump)
            {
                // If a pre-jump rate has been declared and the player is inputting along the y-axis...
                if (m_fYMaxJumpRatePreJump >= c_fDirectionInputDeadZone)
                {
                    // The pre-jump rate scales the full jumping force: a rate of 0.5 with the
                    // 62500 setup value gives 31250 before the ailment multiplier. The x part of
                    // this force is the current horizontal velocity value.
                    rigidbody2D.AddForce(new Vector2(rigidbody2D.velocity.x,
                                                     (m_fMaxJumpingForce*m_fYMaxJumpRatePreJump)*getJumpAilmentMultiplier()));
                }
                else
                {
                    // Below the dead zone the full force, times the ailment multiplier, is applied
                    // straight up.
                    rigidbody2D.AddForce(new Vector2(0, m_fMaxJumpingForce*getJumpAilmentMultiplier()));
                }

                // Cleared so that the next jump starts with no pre-jump rate.
                m_fYMaxJumpRatePreJump = 0;

                SetPlayerState(eCharacterState.ePSJump);
                // Forced false at once and pushed to the animator; the next FixedUpdate recomputes
                // it from the overlap test.
                m_bGrounded = false;
                m_Animator.SetBool("Grounded", false);
                m_bLaunchJump = false;
            }
                // Prevent the player from ascending in the air.
            else if (m_PlayState != eCharacterState.ePSInjured && m_PlayState != eCharacterState.ePSJumpPrep && m_PlayState != eCharacterState.ePSJump && m_PlayState != eCharacterState.ePSUpSpecial)
            {
                // In every state except injured, jump prep, jump and up special, any upward
                // velocity is zeroed each step. For example, entering a jump attack or jump
                // special while still rising stops the climb on the next physics step.
                if (rigidbody2D.velocity.y > 0.0f)
                {
                    rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0.0f);
                }
            }
        }

        /// <summary>
        /// Acts only when the requested state differs from the current one; asking for the current
        /// state returns true with no side effects. A new state resizes the BoxCollider2D for its
        /// pose. The eight attack and special states first require m_fElementGauge to be at least
        /// their cost; otherwise EnergyFailAttackAttempt runs and the method returns false, leaving
        /// state, collider and start frame unchanged. On success it records the state, stamps
        /// m_fPrevStateFrame (the origin of every Process timeline) and turns hit detection off.
        /// </summary>
        protected override bool SetPlayerState(eCharacterState a_State)
        {
            if (m_PlayState != a_State)
            {
                switch (a_State)
                {
                case eCharacterState.ePSIdle:
                {
                    // Each case sets the collider centre and size in local units by plain
                    // assignment, so the box always reflects the last state entered.
                    BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                    BCTemp.center = new Vector2(0.0625f, 0.125f);
                    BCTemp.size = new Vector2(0.5625f, 1f);
                    break;
                }
                case eCharacterState.ePSWalk:
                {
                    // Footstep timing restarts from the frame on which walking begins.
                    m_fPrevFootSFXFrame = m_fCurrentFrame;
                    BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                    BCTemp.center = new Vector2(0.0625f, 0.125f);
                    BCTemp.size = new Vector2(0.59375f, 1f);
                    break;
                }
                case eCharacterState.ePSGuard:
                {
                    BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                    BCTemp.center = new Vector2(0.125f, 0.125f);
                    BCTemp.size = new Vector2(0.625f, 1f);
                    break;
                }
                case eCharacterState.ePSDuck:
                {
                    BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                    BCTemp.center = new Vector2(0.0625f, 0f);
                    BCTemp.size = new Vector2(0.5625f, 0.625f);
                    break;
                }
                case eCharacterState.ePSJumpPrep:
                {
                    BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                    BCTemp.center = new Vector2(0.125f, 0.125f);
                    BCTemp.size = new Vector2(0.875f, 0.75f);
                    break;
                }
                case eCharacterState.ePSJump:
                {
                    BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                    BCTemp.center = new Vector2(0f, 0.125f);
                    BCTemp.size = new Vector2(0.5f, 1f);
                    break;
                }
                case eCharacterState.ePSInjured:
                {
                    BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                    BCTemp.center = new Vector2(0f, 0.125f);
                    BCTemp.size = new Vector2(0.875f, 1f);
                    break;
                }
                case eCharacterState.ePSStandAttack:
                {
                    // Basic attacks cost 0 in AttackDataSetup, so this check and the three like it
                    // fail only if the gauge has gone below zero.
                    if (m_fElementGauge < m_fEleCostStandAttack)
                    {
                        EnergyFailAttackAttempt();
                        return false;
                    }

                    BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                    BCTemp.center = new Vector2(0.0625f, 0.0625f);
                    BCTemp.size = new Vector2(0.625f, 0.875f);
                    m_Animator.SetTrigger("Standard Attack");
                    break;
                }
                case eCharacterState.ePSDuckAttack:
                {
                    if (m_fElementGauge < m_fEleCostDuckAttack)
                    {
                        EnergyFailAttackAttempt();
                        return false;
                    }

                    BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                    BCTemp.center = new Vector2(0f, 0f);
                    BCTemp.size = new Vector2(0.625f, 0.5625f);
                    m_Animator.SetTrigger("Standard Attack");
                    break;
                }
                case eCharacterState.ePSUpAttack:
                {
                    if (m_fElementGauge < m_fEleCostUpAttack)
                    {
                        EnergyFailAttackAttempt();
                        return false;
                    }

                    BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                    BCTemp.center = new Vector2(0.0625f, 0f);
                    BCTemp.size = new Vector2(1.0625f, 0.5625f);
                    m_Animator.SetTrigger("Standard Attack");
                    break;
                }
                case eCharacterState.ePSJumpAttack:
                {
                    if (m_fElementGauge < m_fEleCostJumpAttack)
                    {
                        EnergyFailAttackAttempt();
                        return false;
                    }

                    BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                    BCTemp.center = new Vector2(0f, -0.0625f);
                    BCTemp.size = new Vector2(0.625f, 1.3125f);
                    m_Animator.SetTrigger("Standard Attack");
                    break;
                }
                case eCharacterState.ePSStandSpecial:
                {
                    // Specials cost 10 each. The cost is checked here but deducted later, on the
                    // first active frame of the matching Process method, so a special cancelled
                    // during start-up spends nothing.
                    if (m_fElementGauge < m_fEleCostStandSpecial)
                    {
                        EnergyFailAttackAttempt();
                        return false;
                    }

                    BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                    BCTemp.center = new Vector2(0f, 0.0625f);
                    BCTemp.size = new Vector2(0.625f, 1f);
                    m_Animator.SetTrigger("Special Attack");
                    break;
                }
                case eCharacterState.ePSDuckSpecial:
                {
                    if (m_fElementGauge < m_fEleCostDuckSpecial)
                    {
                        EnergyFailAttackAttempt();
                        return false;
                    }

                    BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                    BCTemp.center = new Vector2(0.0625f, 0f);
                    BCTemp.size = new Vector2(0.5625f, 0.5f);
                    m_Animator.SetTrigger("Special Attack");
                    break;
                }
                case eCharacterState.ePSUpSpecial:
                {
                    if (m_fElementGauge < m_fEleCostUpSpecial)
                    {
                        EnergyFailAttackAttempt();
                        return false;
                    }

                    BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                    BCTemp.center = new Vector2(0f, 0.0625f);
                    BCTemp.size = new Vector2(0.5625f, 1f);

                    // Stopping first makes the clip restart from the beginning even if it was
                    // already playing.
                    audio.Stop();
                    audio.clip = m_SFXUpSpecial;
                    audio.Play();

                    m_Animator.SetTrigger("Special Attack");
                    break;
                }
                case eCharacterState.ePSJumpSpecial:
                {
                    if (m_fElementGauge < m_fEleCostJumpSpecial)
                    {
                        EnergyFailAttackAttempt();
                        return false;
                    }

                    BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                    BCTemp.center = new Vector2(0.0625f, 0.125f);
                    BCTemp.size = new Vector2(0.625f, 1f);
                    m_Animator.SetTrigger("Special Attack");
                    break;
                }
                case eCharacterState.ePSLanding:
                {
                    BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                    BCTemp.center = new Vector2(0.0625f, 0f);
                    BCTemp.size = new Vector2(0.5625f, 0.5f);
                    break;
                }
                case eCharacterState.ePSFaint:
                {
                    // Starts the timer FixedUpdate uses to switch faint movement from injured to
                    // halting; the box becomes wide and low, 1.25 by 0.5625.
                    m_fFaintBeginFrame = m_fCurrentFrame;
                    BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                    BCTemp.center = new Vector2(0.0625f, -0.125f);
                    BCTemp.size = new Vector2(1.25f, 0.5625f);
                    break;
                }
                // Any state without a case keeps the current collider but is still recorded below.
                default:
                    break;
            }
            // State and start frame are written after the switch, so every case above still sees
            // the previous state in m_PlayState.
            m_PlayState = a_State;
            m_fPrevStateFrame = m_fCurrentFrame;
            TurnOffHitDetection();
        }

            // Reached both after a change and when the requested state equals the current one.
            return true;
        }

        /// <summary>
        /// Runs the stand special on the ground. After start-up, the first active frame spawns the
        /// stand projectile beside the character and pays the cost; every active frame queries the
        /// hit area; after recovery control returns to walk or idle. Leaving the ground at any
        /// phase calls BeginFalling instead. With the setup values (3, 6, 4), entry at frame 0 and
        /// whole-frame steps, the spawn is on frame 3, hit queries run through frame 9, hit
        /// detection turns off from frame 10, and control returns at frame 14.
        /// </summary>
        protected override void ProcessStandSpecialState()
        {
            if (m_bGrounded)
            {
                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp)
                {
                    if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp + m_fFrameCountStandSpecialActive)
                    {
                        TurnOffHitDetection();
                        // Recovery ends on the first frame strictly past start-up plus active plus
                        // recovery.
                        if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp + m_fFrameCountStandSpecialActive + m_fFrameCountStandSpecialRecovery)
                        {
                            // CheckDirectionFacing's result picks walk over idle, and
                            // ReadGroundedInput then runs in the same frame and may move to yet
                            // another state.
                            if (CheckDirectionFacing())
                            {
                                SetPlayerState(eCharacterState.ePSWalk);
                            }
                            else
                                SetPlayerState(eCharacterState.ePSIdle);

                            ReadGroundedInput();
                        }
                    }
                    else
                    {
                        // m_bAttackEnabled gates this block, so loading damage data, spawning and
                        // paying the cost happen once while the flag stays set.
                        if (!m_bAttackEnabled)
                        {
                            // Damage data is copied in before the hit area below is built from its
                            // box size; for the stand special that box is 0 by 0.
                            m_sDamageData = m_sDStandSpecial;
                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;
                            if (m_bFaceRight)
                            {
                                // Spawns 0.625 units ahead on the facing side. Power is elemental
                                // attack power times the ailment multiplier, for example 100 with
                                // the setup value and a multiplier of 1.
                                GameObject pSpecial = Instantiate(m_pFStandSpecial, new Vector3(Instance.transform.position.x + 0.625f, Instance.transform.position.y, 0f), Instance.transform.rotation) as GameObject;
                                pSpecial.GetComponent<Projectile_Kaizen_Stand>().Initialize(m_iInputID, (m_fElementAtkPower * getElementalAttackAilmentMultiplier()), m_bFaceRight);
                            }
                            else
                            {
                                GameObject pSpecial = Instantiate(m_pFStandSpecial, new Vector3(Instance.transform.position.x - 0.625f, Instance.transform.position.y, 0f), Instance.transform.rotation) as GameObject;
                                pSpecial.GetComponent<Projectile_Kaizen_Stand>().Initialize(m_iInputID, (m_fElementAtkPower * getElementalAttackAilmentMultiplier()), m_bFaceRight);
                            }

                            // Pays the element cost and stamps this frame as the latest elemental
                            // use.
                            m_fElementGauge -= m_fEleCostStandSpecial;
                            m_fPrevElementalAttackFrame = m_fCurrentFrame;
                            // Counts one attack per activation, at the first active frame rather
                            // than on state entry.
                            m_iNumAttacksPerformed++;

                            m_bAttackEnabled = true;
                        }

                        // Builds an axis-aligned box centred on the hitbox transform, extending
                        // half the damage-data width and height to each side, and returns every
                        // collider on m_LMHitLayer inside it. For example, a width of 1.25 at x =
                        // 3 spans 1.75 to 4.25. The query repeats on each active frame, so the
                        // same collider is passed again on each of those frames.
                        Collider2D[] hitObjects = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight/2), new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight/2), m_LMHitLayer);
                        if (hitObjects != null)
                        {
                            for (int hitIndex = 0; hitIndex < hitObjects.Length; hitIndex++)
                            {
                                AttackContactWithCollider(hitObjects[hitIndex], true);
                            }
                        }
                    }
                }
            }
            else
            {
                BeginFalling();
            }
        }

        /// <summary>
        /// Follows the same timeline and ground rule as the stand special, with setup values 23, 53
        /// and 4, giving 80 frames before control returns. Leaving the ground at any phase calls
        /// BeginFalling.
        /// </summary>
        protected override void ProcessDuckingSpecialState()
        {
            if (m_bGrounded)
            {
                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp)
                {
                    if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp + m_fFrameCountDuckSpecialActive)
                    {
                        TurnOffHitDetection();
                        if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp + m_fFrameCountDuckSpecialActive + m_fFrameCountDuckSpecialRecovery)
                        {
                            if (CheckDirectionFacing())
                            {
                                SetPlayerState(eCharacterState.ePSWalk);
                            }
                            else
                                SetPlayerState(eCharacterState.ePSIdle);

                            ReadGroundedInput();
                        }
                    }
                    else
                    {
                        if (!m_bAttackEnabled)
                        {
                            if (m_bFaceRight)
                            {
                                // The down projectile spawns 1.125 units ahead and 0.75 below the
                                // character. Its Initialize takes facing before power, the reverse
                                // of the stand projectile's order.
                                GameObject pSpecial = Instantiate(m_pFDownSpecial, new Vector3(Instance.transform.position.x + 1.125f, Instance.transform.position.y - 0.75f, 0f), Instance.transform.rotation) as GameObject;
                                pSpecial.GetComponent<Projectile_Kaizen_Down>().Initialize(m_iInputID, m_bFaceRight, (m_fElementAtkPower * getElementalAttackAilmentMultiplier()));
                            }
                            else
                            {
                                GameObject pSpecial = Instantiate(m_pFDownSpecial, new Vector3(Instance.transform.position.x - 1.125f, Instance.transform.position.y - 0.75f, 0f), Instance.transform.rotation) as GameObject;
                                pSpecial.GetComponent<Projectile_Kaizen_Down>().Initialize(m_iInputID, m_bFaceRight, (m_fElementAtkPower * getElementalAttackAilmentMultiplier()));
                            }

                            // Here damage data is loaded after the spawn. Either way the hit query
                            // below uses the duck-special box, which is 0 by 0.
                            m_sDamageData = m_sDDuckSpecial;
                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;

                            m_fElementGauge -= m_fEleCostDuckSpecial;
                            m_fPrevElementalAttackFrame = m_fCurrentFrame;
                            m_iNumAttacksPerformed++;

                            m_bAttackEnabled = true;
                        }

                        Collider2D[] hitObjects = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight/2), new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight/2), m_LMHitLayer);
                        if (hitObjects != null)
                        {
                            for (int hitIndex = 0; hitIndex < hitObjects.Length; hitIndex++)
                            {
                                AttackContactWithCollider(hitObjects[hitIndex], true);
                            }
                        }
                    }
                }
            }
            else
            {
                BeginFalling();
            }
        }

        /// <summary>
        /// Has no grounded check, so leaving the ground does not cancel it. On the first active
        /// frame it loads the up-special damage data and pays the cost; each active frame it
        /// queries the hit area and spawns lift particles; after recovery it returns to walk or
        /// idle like the grounded specials. With setup values 16, 39 and 5 and entry at frame 0,
        /// hits are tested over frames 16 to 55 and control returns at frame 61.
        /// </summary>
        protected override void ProcessUpSpecialState()
        {
            if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp)
            {
                if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + m_fFrameCountUpSpecialActive)
                {
                    TurnOffHitDetection();
                    if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + m_fFrameCountUpSpecialActive + m_fFrameCountUpSpecialRecovery)
                    {
                        if (CheckDirectionFacing())
                        {
                            SetPlayerState(eCharacterState.ePSWalk);
                        }
                        else
                            SetPlayerState(eCharacterState.ePSIdle);

                        ReadGroundedInput();
                    }
                }
                else
                {
                    if (!m_bAttackEnabled)
                    {
                        m_sDamageData = m_sDUpSpecial;
                        m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;

                        m_fElementGauge -= m_fEleCostUpSpecial;
                        m_fPrevElementalAttackFrame = m_fCurrentFrame;
                        m_iNumAttacksPerformed++;

                        m_bAttackEnabled = true;
                    }

                    Collider2D[] hitObjects = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight/2), new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight/2), m_LMHitLayer);
                    if (hitObjects != null)
                    {
                        for (int hitIndex = 0; hitIndex < hitObjects.Length; hitIndex++)
                        {
                            AttackContactWithCollider(hitObjects[hitIndex], true);
                        }
                    }

                    // No particle yet in this activation, so wait c_fUpSpecialStartUpDelay frames
                    // past the active start. With entry at frame 100 the active start is 116, and
                    // the first particle spawns on frame 124 with a first argument of 0.5.
                    if (m_fPrevUpParticleFrame < m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp)
                    {
                        if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + c_fUpSpecialStartUpDelay)
                        {
                            // Spawns at the character's x, raised by the local y scale times
                            // c_fUpSpecialHeightUpwardAdjust, with no offset for facing.
                            GameObject pSpecial =
                                Instantiate(m_pFUpSpecial,
                                            new Vector3(Instance.transform.position.x,
                                                        Instance.transform.position.y +
                                                        gameObject.transform.localScale.y*c_fUpSpecialHeightUpwardAdjust,
                                                        0.0f), Instance.transform.rotation) as GameObject;
                            // The second argument comes from Random.Range over floats, which can
                            // return both 0 and 1.
                            pSpecial.GetComponent<Projectile_Kaizen_Up>()
                                .Initialize(0.5f, Random.Range(0.0f, 1.0f));
                            // Recording this frame switches later frames to the interval branch
                            // below.
                            m_fPrevUpParticleFrame = m_fCurrentFrame;
                        }
                    }
                    else if (m_fCurrentFrame >= m_fPrevUpParticleFrame + c_fUpSpecialInstatiateFrameIncrement)
                    {
                        // Later particles spawn once c_fUpSpecialInstatiateFrameIncrement frames
                        // have passed since the last one. Their first argument is 0.5 + elapsed /
                        // active × 0.5, rising from 0.5 toward 1.0 across the active window.
                        // Continuing the example, frame 128 gives 0.5 + 12 / 39 × 0.5 ≈ 0.654, and
                        // no particle spawns after frame 155, where the active window ends.
                        GameObject pSpecial =
                            Instantiate(m_pFUpSpecial,
                                        new Vector3(Instance.transform.position.x,
                                                    Instance.transform.position.y + 
                                                    gameObject.transform.localScale.y * c_fUpSpecialHeightUpwardAdjust, 
                                                    0.0f), Instance.transform.rotation) as GameObject;
                        pSpecial.GetComponent<Projectile_Kaizen_Up>()
                            .Initialize(
                                0.5f +
                                (m_fCurrentFrame -
                                 (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp))/m_fFrameCountUpSpecialActive*0.5f,
                                Random.Range(0.0f, 1.0f));
                        m_fPrevUpParticleFrame = m_fCurrentFrame;
                    }
                }
            }
        }

        /// <summary>
        /// Airborne special. Touching ground at any phase calls BeginLanding, and if that happens
        /// before the first active frame no element is spent. The first active frame spawns the
        /// jump projectile 1.25 units ahead and pays the cost. After recovery, aired input is read
        /// on every later frame; this method itself never leaves the state. Setup values 4, 7 and 5
        /// put the active frames at 4 to 11 after entry and start aired input at frame 17.
        /// </summary>
        protected override void ProcessJumpSpecialState()
        {
            if (m_bGrounded)
            {
                BeginLanding();
            }
            else
            {
                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp)
                {
                    if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp + m_fFrameCountJumpSpecialActive)
                    {
                        TurnOffHitDetection();
                        if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp + m_fFrameCountJumpSpecialActive + m_fFrameCountJumpSpecialRecovery)
                        {
                            // Facing is refreshed before aired input is read, and the returned
                            // flag is not used because there is no walk-or-idle choice in the air.
                            CheckDirectionFacing();
                            ReadAiredInput();
                        }
                    }
                    else
                    {
                        if (!m_bAttackEnabled)
                        {
                            m_sDamageData = m_sDJumpSpecial;
                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;

                            if (m_bFaceRight)
                            {
                                GameObject pJump = Instantiate(m_pFJumpSpecial, new Vector3(Instance.transform.position.x + 1.25f, Instance.transform.position.y, 0f), Instance.transform.rotation) as GameObject;
                                // Each facing passes its own fixed third argument to
                                // Projectile_Kaizen_Jump.Initialize, together with owner ID and
                                // power.
                                pJump.GetComponent<Projectile_Kaizen_Jump>().Initialize(m_iInputID, (m_fElementAtkPower * getElementalAttackAilmentMultiplier()), 5.4977875f);
                            }
                            else
                            {
                                GameObject pJump = Instantiate(m_pFJumpSpecial, new Vector3(Instance.transform.position.x - 1.25f, Instance.transform.position.y, 0f), Instance.transform.rotation) as GameObject;
                                pJump.GetComponent<Projectile_Kaizen_Jump>().Initialize(m_iInputID, (m_fElementAtkPower * getElementalAttackAilmentMultiplier()), 3.926991f);
                            }

                            m_fElementGauge -= m_fEleCostJumpSpecial;
                            m_fPrevElementalAttackFrame = m_fCurrentFrame;
                            m_iNumAttacksPerformed++;

                            m_bAttackEnabled = true;
                        }

                        Collider2D[] hitObjects = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight/2), new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight/2), m_LMHitLayer);
                        if (hitObjects != null)
                        {
                            for (int hitIndex = 0; hitIndex < hitObjects.Length; hitIndex++)
                            {
                                AttackContactWithCollider(hitObjects[hitIndex], true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fixed movement, element, attack and dizzy stats, written by Start before any state
        /// change. With a maximum gauge of 100 and each special costing 10, a full gauge pays for
        /// ten specials, with no regeneration between them, before the entry check starts refusing.
        /// </summary>
        protected override void CharacterStatSetup()
        {
            m_fWalkingSpeedAccel = 2675f;
            m_fMaxWalkingSpeed = 16.5f;

            m_fAirHorizontalSpeedAccel = 1800f;
            m_fMaxAirHorizontalSpeed = 11f;

            // Scaled in FixedUpdate's launch branch by the pre-jump rate and the jump ailment
            // multiplier.
            m_fMaxJumpingForce = 62500f;
            m_fGroundedHaltingMultiplier = 0.1f;

            m_fMaxElement = 100f;
            m_fGuardElementConsumptionPerSec = 20f;
            m_fFullElementRegenPerSec = 12.5f;
            m_fElementGaugeBreatherLength = 90f;
            m_fBreatherElementRegenPerSec = 2f;

            m_fAttackPower = 100;
            m_fDefensePower = 100;
            m_fElementAtkPower = 100;
            m_fElementDefPower = 100;

            m_fDizzyLimit = 250;
            m_fDizzyRegenPerSec = 7.5f;
            m_fDizziedRegenPerSec = 50f;
            m_fDizziedRegenPerButton = 25f;
        }

        /// <summary>
        /// Start-up, active and recovery lengths that the Process methods and FixedUpdate compare
        /// against the frames elapsed since m_fPrevStateFrame. Totals before a special returns
        /// control: stand 13, duck 80, up 60, jump 16. The return comes on the first frame after
        /// each total, because that comparison is strict.
        /// </summary>
        protected override void FrameDataSetup()
        {
            m_fFrameCountWalkCycle = 5;
            m_fFrameCountJumpPrep = 3;
            m_fFrameCountLanding = 3;

            m_fFrameGuardPrep = 4;

            m_fFrameCountStandAttackStartUp = 4;
            m_fFrameCountStandAttackActive = 5;
            m_fFrameCountStandAttackRecovery = 6;

            m_fFrameCountDuckAttackStartUp = 8;
            m_fFrameCountDuckAttackActive = 6;
            m_fFrameCountDuckAttackRecovery = 10;

            m_fFrameCountUpAttackStartUp = 4;
            m_fFrameCountUpAttackActive = 18;
            m_fFrameCountUpAttackRecovery = 7;

            m_fFrameCountJumpAttackStartUp = 8;
            m_fFrameCountJumpAttackActive = 3;
            m_fFrameCountJumpAttackRecovery = 12;

            m_fFrameCountStandSpecialStartUp = 3;
            m_fFrameCountStandSpecialActive = 6;
            m_fFrameCountStandSpecialRecovery = 4;

            m_fFrameCountDuckSpecialStartUp = 23;
            m_fFrameCountDuckSpecialActive = 53;
            m_fFrameCountDuckSpecialRecovery = 4;

            // These three also set the windows of the lift forces in FixedUpdate, and the active
            // length is the divisor of the particle ramp in ProcessUpSpecialState.
            m_fFrameCountUpSpecialStartUp = 16;
            m_fFrameCountUpSpecialActive = 39;
            m_fFrameCountUpSpecialRecovery = 5;

            m_fFrameCountJumpSpecialStartUp = 4;
            m_fFrameCountJumpSpecialActive = 7;
            m_fFrameCountJumpSpecialRecovery = 5;
        }

        /// <summary>
        /// Element costs for the eight attack and special states, plus the damage data that each
        /// special's Process method copies into m_sDamageData on its first active frame. Width and
        /// height size the area hit test, which is centred at the local position.
        /// </summary>
        protected override void AttackDataSetup()
        {
            // Basic attacks are free, so their entry check passes for any gauge of zero or more.
            m_fEleCostStandAttack = 0;
            m_fEleCostDuckAttack = 0;
            m_fEleCostUpAttack = 0;
            m_fEleCostJumpAttack = 0;

            m_fEleCostStandSpecial = 10;
            m_fEleCostDuckSpecial = 10;
            m_fEleCostUpSpecial = 10;
            m_fEleCostJumpSpecial = 10;

            m_sDStandAttack.v3_sDLocalPosition = new Vector3(0.625f, -0.03125f, 0f);
            m_sDStandAttack.f_sDHitBoxWidth = 0.5625f;
            m_sDStandAttack.f_sDHitBoxHeight = 0.25f;
            m_sDStandAttack.eEl_sDElementType = eElement.eElementNA;
            m_sDStandAttack.f_sDAttackPower = 5f;
            m_sDStandAttack.f_sDXAxisAtkForce = 225;
            m_sDStandAttack.f_sDYAxisAtkForce = 75;
            m_sDStandAttack.f_sDDizzyPower = 25f;
            m_sDStandAttack.f_sDStunForce = 4f;
            m_sDStandAttack.f_sDBlockedStunForce = 2f;
            m_sDStandAttack.f_sDBlockedElementalDrain = 3.5f;
            m_sDStandAttack.eA_sDAilmentType = eAilment.eAilNA;
            m_sDStandAttack.f_sDAilmentProbability = 0f;
            m_sDStandAttack.f_sDRandomizeRange = 0.0625f;

            // Carries a negative y force, the only downward one among these entries.
            m_sDDuckAttack.v3_sDLocalPosition = new Vector3(0.5f, -0.59375f, 0f);
            m_sDDuckAttack.f_sDHitBoxWidth = 0.625f;
            m_sDDuckAttack.f_sDHitBoxHeight = 0.25f;
            m_sDDuckAttack.eEl_sDElementType = eElement.eElementNA;
            m_sDDuckAttack.f_sDAttackPower = 9.5f;
            m_sDDuckAttack.f_sDXAxisAtkForce = 50;
            m_sDDuckAttack.f_sDYAxisAtkForce = -400;
            m_sDDuckAttack.f_sDDizzyPower = 60f;
            m_sDDuckAttack.f_sDStunForce = 10f;
            m_sDDuckAttack.f_sDBlockedStunForce = 6f;
            m_sDDuckAttack.f_sDBlockedElementalDrain = 8.5f;
            m_sDDuckAttack.eA_sDAilmentType = eAilment.eAilNA;
            m_sDDuckAttack.f_sDAilmentProbability = 0f;
            m_sDDuckAttack.f_sDRandomizeRange = 0.0625f;

            m_sDUpAttack.v3_sDLocalPosition = new Vector3(0.5f, 0f, 0f);
            m_sDUpAttack.f_sDHitBoxWidth = 0.25f;
            m_sDUpAttack.f_sDHitBoxHeight = 1.125f;
            m_sDUpAttack.eEl_sDElementType = eElement.eElementNA;
            m_sDUpAttack.f_sDAttackPower = 13f;
            m_sDUpAttack.f_sDXAxisAtkForce = 125;
            m_sDUpAttack.f_sDYAxisAtkForce = 650;
            m_sDUpAttack.f_sDDizzyPower = 65f;
            m_sDUpAttack.f_sDStunForce = 10f;
            m_sDUpAttack.f_sDBlockedStunForce = 6f;
            m_sDUpAttack.f_sDBlockedElementalDrain = 11f;
            m_sDUpAttack.eA_sDAilmentType = eAilment.eAilNA;
            m_sDUpAttack.f_sDAilmentProbability = 0f;
            m_sDUpAttack.f_sDRandomizeRange = 0.0625f;

            m_sDJumpAttack.v3_sDLocalPosition = new Vector3(0.125f, -0.4375f, 0f);
            m_sDJumpAttack.f_sDHitBoxWidth = 0.3125f;
            m_sDJumpAttack.f_sDHitBoxHeight = 0.125f;
            m_sDJumpAttack.eEl_sDElementType = eElement.eElementNA;
            m_sDJumpAttack.f_sDAttackPower = 16f;
            m_sDJumpAttack.f_sDXAxisAtkForce = 1400;
            m_sDJumpAttack.f_sDYAxisAtkForce = 300;
            m_sDJumpAttack.f_sDDizzyPower = 55f;
            m_sDJumpAttack.f_sDStunForce = 3f;
            m_sDJumpAttack.f_sDBlockedStunForce = 2f;
            m_sDJumpAttack.f_sDBlockedElementalDrain = 5.5f;
            m_sDJumpAttack.eA_sDAilmentType = eAilment.eAilNA;
            m_sDJumpAttack.f_sDAilmentProbability = 0f;
            m_sDJumpAttack.f_sDRandomizeRange = 0.0625f;

            // All zero, so the stand special's own hit query is a zero-size box with no power or
            // force.
            m_sDStandSpecial.v3_sDLocalPosition = new Vector3(0f, 0f, 0f);
            m_sDStandSpecial.f_sDHitBoxWidth = 0f;
            m_sDStandSpecial.f_sDHitBoxHeight = 0f;
            m_sDStandSpecial.eEl_sDElementType = eElement.eElementNA;
            m_sDStandSpecial.f_sDAttackPower = 0f;
            m_sDStandSpecial.f_sDXAxisAtkForce = 0;
            m_sDStandSpecial.f_sDYAxisAtkForce = 0;
            m_sDStandSpecial.f_sDDizzyPower = 0f;
            m_sDStandSpecial.f_sDStunForce = 0f;
            m_sDStandSpecial.f_sDBlockedStunForce = 0f;
            m_sDStandSpecial.f_sDBlockedElementalDrain = 0f;
            m_sDStandSpecial.eA_sDAilmentType = eAilment.eAilNA;
            m_sDStandSpecial.f_sDAilmentProbability = 0f;
            m_sDStandSpecial.f_sDRandomizeRange = 0f;

            // Nonzero power and stun values but a zero-size box, so this special's own hit query
            // covers only a point.
            m_sDDuckSpecial.v3_sDLocalPosition = new Vector3(0f, 0f, 0f);
            m_sDDuckSpecial.f_sDHitBoxWidth = 0f;
            m_sDDuckSpecial.f_sDHitBoxHeight = 0f;
            m_sDDuckSpecial.eEl_sDElementType = eElement.eElementNA;
            m_sDDuckSpecial.f_sDAttackPower = 11f;
            m_sDDuckSpecial.f_sDXAxisAtkForce = 100;
            m_sDDuckSpecial.f_sDYAxisAtkForce = 0;
            m_sDDuckSpecial.f_sDDizzyPower = 65f;
            m_sDDuckSpecial.f_sDStunForce = 18f;
            m_sDDuckSpecial.f_sDBlockedStunForce = 10f;
            m_sDDuckSpecial.f_sDBlockedElementalDrain = 6.5f;
            m_sDDuckSpecial.eA_sDAilmentType = eAilment.eAilNA;
            m_sDDuckSpecial.f_sDAilmentProbability = 0f;
            m_sDDuckSpecial.f_sDRandomizeRange = 0.0625f;

            // The only wind entry and the only one with an ailment: dizzy with probability 0.03125
            // (1 in 32). Its 1.25 by 1.3125 box is the largest here, and it is queried on every
            // active frame.
            m_sDUpSpecial.v3_sDLocalPosition = new Vector3(0.0625f, 0f, 0f);
            m_sDUpSpecial.f_sDHitBoxWidth = 1.25f;
            m_sDUpSpecial.f_sDHitBoxHeight = 1.3125f;
            m_sDUpSpecial.eEl_sDElementType = eElement.eElementWind;
            m_sDUpSpecial.f_sDAttackPower = 17f;
            m_sDUpSpecial.f_sDXAxisAtkForce = 315;
            m_sDUpSpecial.f_sDYAxisAtkForce = 800;
            m_sDUpSpecial.f_sDDizzyPower = 111f;
            m_sDUpSpecial.f_sDStunForce = 9f;
            m_sDUpSpecial.f_sDBlockedStunForce = 5f;
            m_sDUpSpecial.f_sDBlockedElementalDrain = 18f;
            m_sDUpSpecial.eA_sDAilmentType = eAilment.eAilDizzy;
            m_sDUpSpecial.f_sDAilmentProbability = 0.03125f;
            m_sDUpSpecial.f_sDRandomizeRange = 0.125f;

            // Like the duck special: nonzero power with a zero-size box.
            m_sDJumpSpecial.v3_sDLocalPosition = new Vector3(0f, 0f, 0f);
            m_sDJumpSpecial.f_sDHitBoxWidth = 0f;
            m_sDJumpSpecial.f_sDHitBoxHeight = 0f;
            m_sDJumpSpecial.eEl_sDElementType = eElement.eElementNA;
            m_sDJumpSpecial.f_sDAttackPower = 11f;
            m_sDJumpSpecial.f_sDXAxisAtkForce = 100;
            m_sDJumpSpecial.f_sDYAxisAtkForce = 0;
            m_sDJumpSpecial.f_sDDizzyPower = 40f;
            m_sDJumpSpecial.f_sDStunForce = 3f;
            m_sDJumpSpecial.f_sDBlockedStunForce = 2f;
            m_sDJumpSpecial.f_sDBlockedElementalDrain = 6.5f;
            m_sDJumpSpecial.eA_sDAilmentType = eAilment.eAilNA;
            m_sDJumpSpecial.f_sDAilmentProbability = 0f;
            m_sDJumpSpecial.f_sDRandomizeRange = 0.0625f;
        }
    }
}
