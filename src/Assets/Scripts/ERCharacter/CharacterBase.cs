using UnityEngine;
using System.Collections.Generic;

namespace ERCharacter
{
    /// <summary>
    /// Base for player characters. It reads P1 or P2 input, runs a frame-timed state machine in
    /// Update, moves the Rigidbody2D in FixedUpdate and draws its HUD column in OnGUI. Other
    /// characters' attacks reach it through AttemptInflictInjuryToMe.
    /// </summary>
    public class CharacterBase : MonoBehaviour
    {
        /// <summary>
        /// 2 selects P2 input; 1 and any other value read P1. It also picks the HUD column.
        /// </summary>
        public int m_iInputID = 1; //>By default, inputs are read with Player Input (Player One) inputs.


        //>Code const/operational constants.
        protected const float c_fDirectionInputDeadZone = 0.1875f; //>A threshold based on slightly pushing the stick.  So to the 3rd space.
        /// <summary>
        /// Radius of the OverlapCircle at m_TGroundCheck, 7/32 units.
        /// </summary>
        protected const float c_fGroundCheckRadius = 0.21875f; //>A worthy increment down from the ground, toward character origin.
        /// <summary>
        /// A 5-point stand attack that is blocked adds 0.25 health, and an 11-point special adds
        /// 1.1.
        /// </summary>
        protected const float c_fGuardedPhysicalMultiplier = 0.05f;//>When guarded, what multiplier to use against damage taken.
        protected const float c_fGuardedElementalMultiplier = 0.1f; //>When guarded, what multiplier to use against elemental damage taken.
        private const float c_fMaxSlopeThreshold = 0.75f;
        /// <summary>
        /// Upper bound applied after damage, but only while health is at or above zero.
        /// </summary>
        protected const float c_fMaxHealthPercentage = 999.9f;
        /// <summary>
        /// Frames from entering Faint until it counts as fully fainted. It is also the point where
        /// FixedUpdate switches from the injured slide to halting.
        /// </summary>
        protected const float c_fFaintingProcessFrameCount = 24.0f;
        /// <summary>
        /// Limits the faint darkening to 75% of the way to black.
        /// </summary>
        private const float c_fFaintingFadingLerpMultiplier = 0.75f;
        private const int c_iGUIDepth = 3;
        /// <summary>
        /// Frames at 64x64 before the icon shrinks, followed by 15 frames of shrinking to 16x16.
        /// </summary>
        private const float c_fFullSizeAilmentDisplayLength = 30f;
        private const float c_fAilmentDisplayShrinkLength = 15f;
        /// <summary>
        /// Frames of the black-to-white gauge fade after the gauge empties.
        /// </summary>
        private const float c_fGUIEnergyExhaustDisplayLength = 12f;
        /// <summary>
        /// Health at which the health font reaches its full size of 20.
        /// </summary>
        private const float c_fGUILifePercentageFullSizeCap = 255f;
        private const int c_iGUIFontMinSize = 12;
        private const int c_iGUIFontMaxSizeCap = 20;
        private const int c_iGUIFontInjuryFontSizeBoost = 4;
        /// <summary>
        /// Frames of the font boost after each hit; the boost starts at 4 points and drops one per
        /// frame.
        /// </summary>
        private const float c_fGUIFontInjuryFontSizeBoostFrameCount = 4f;


        //>Code extraneous constants.
        protected const float c_fBaseWeightMultiplierInjuryBalance = 100.0f;
        /// <summary>
        /// Fraction of horizontal speed kept per physics step while Injured and at the start of
        /// Faint.
        /// </summary>
        protected const float c_fInjuredHorizHaltingMultiplier = 0.9f;


        //>Parameter: Ailments.
        protected const float c_fAilmentParalyzedGroundedSpeedMultiplier = 0.5f;
        /// <summary>
        /// Paralyze and Mystify multiply both the speed cap and the applied force.
        /// </summary>
        protected const float c_fAilmentParalyzeAiredSpeedMultiplier = 0.625f;
        protected const float c_fAilmentBurnPhysicalAttackMultiplier = 0.5f;
        /// <summary>
        /// Per second, scaled by Time.deltaTime, added to the health percentage.
        /// </summary>
        protected const float c_fAilmentBurnResidualDamagePerSec = 0.025f;
        protected const float c_fAilmentMystifyElementalAttackMultiplier = 0.5f;
        protected const float c_fAilmentMystifyGroundedSpeedMultiplier = 0.875f;
        protected const float c_fAilmentMystifyAiredSpeedMultiplier = 0.95f;
        /// <summary>
        /// Multiplies both the full and the breather regeneration rates.
        /// </summary>
        protected const float c_fAilmentSlumpElementGaugeRecoveryMultiplier = 0.25f;
        protected const float c_fAilmentPoisonResidualDamagePerSec = 0.07f;
        /// <summary>
        /// Multiplies the launch force in FixedUpdate, whether the up input was held or not.
        /// </summary>
        protected const float c_fAilmentBurdenJumpForceMultiplier = 0.625f;

        protected const float c_fAilmentDizzyRecoveryPerSec = 50f;

        //>All ailment effects are 5 seconds long 300 frames/60fps).
        protected const float c_fAilmentParalyzeLength = 5f * 60f;
        /// <summary>
        /// Like the paralyze length above, these are rendered frames compared with Time.frameCount.
        /// 300 frames is 5 seconds only at 60 fps.
        /// </summary>
        protected const float c_fAilmentBurnLength = 5f * 60f;
        protected const float c_fAilmentMystifyLength = 5f * 60f;
        protected const float c_fAilmentSlumpLength = 5f * 60f;
        protected const float c_fAilmentPoisonLength = 5f * 60f;
        protected const float c_fAilmentBurdenLength = 5f * 60f;




        //>UNITY GENERATED VARIABLES

        //>Component Dependencies
        protected Animator m_Animator;

        //>Parameter: Input Controls
        protected ePlayerInputStyle m_InputStyle;
        /// <summary>
        /// Instance IDs already hit by the current attack. SetPlayerState clears the list on every
        /// state change through TurnOffHitDetection, as does the end of each active window.
        /// </summary>
        protected List<int> m_lstInjuredIDs;


        //>Audio tracking variables.
        public AudioClip m_SFXStandAttack;
        public AudioClip m_SFXDuckAttack;
        public AudioClip m_SFXUpAttack;
        public AudioClip m_SFXJumpAttack;


        //>Debug: Post-Match report variables.
        protected int m_iNumAttacksPerformed = 0;
        protected int m_iNumAttacksHit = 0;
        protected int m_iNumAttacksGuarded = 0;
        protected bool m_bAttackHitTrigger = false;
        protected bool m_bAttackGuardTrigger = false;

        
        //>Misc. variables.
        public eCharacterState m_PlayState;
        protected CharacterBase Instance;
        public GUIStyle m_GSHealthFont; //>Style attribute to apply to health text GUI.
        protected Color m_RGBGuiColor;
        public Texture2D m_T2DElementalGaugeGUI;
        public Texture2D m_T2DAilmentGUI;
        protected ProjectileBase.eAilment m_AilmentStatus;
        protected float m_fCurrentFrame = 0f;
        /// <summary>
        /// Set on every state change by SetPlayerState; all phase timers count from it.
        /// </summary>
        protected float m_fPrevStateFrame = 0f; //>Stores last frame this character was in PVS_Idle.
        protected float m_fPrevFootSFXFrame;
        protected float m_fAilmentBeginTick = 0.0f;
        protected float m_fPrevElementalAttackFrame = 0f; //>Store the previous frame where the character used elemental attack, used for regeneration math.
        /// <summary>
        /// -1 means no stun window is open. Hits stamp it only when it is at or below zero.
        /// </summary>
        protected float m_fPrevFrameInjuryInflicted = -1f;
        protected float m_fPrevFrameInjuryInflictedGUI;
        /// <summary>
        /// Stamped only by EnergyFailAttackAttempt.
        /// </summary>
        protected float m_fPrevFrameElementExhaust; //>Frame where element gauge reached zero.
        protected float m_fFaintBeginFrame; //>Frame marking the start of when the character has satisfied fainting qualifiers.
        /// <summary>
        /// Step sound spacing in rendered frames.
        /// </summary>
        protected float m_fWalkingSFXDelayFrames = 5f;
        protected float m_fWalkingSpeedAccel = 2675f;
        protected float m_fMaxWalkingSpeed = 16.5f;
        protected float m_fAirHorizontalSpeedAccel = 1800f;
        protected float m_fMaxAirHorizontalSpeed = 11f;
        protected float m_fMaxJumpingForce = 62500f;
        /// <summary>
        /// Fraction of horizontal speed kept per physics step in the halting states.
        /// </summary>
        protected float m_fGroundedHaltingMultiplier = 0.1f;
        /// <summary>
        /// Frames of stun counted from m_fPrevFrameInjuryInflicted. Hits and blocks add to it, and
        /// leaving Injured or Guard resets it to 0.
        /// </summary>
        protected float m_fStunValue = 0f;

        //>Gameplay Stat Variables
        protected float m_fMaxElement = 100f;
        protected float m_fElementGauge = 0f;
        /// <summary>
        /// Drained per second while in Guard, scaled by Time.deltaTime.
        /// </summary>
        protected float m_fGuardElementConsumptionPerSec = 20f;
        protected float m_fFullElementRegenPerSec = 12.5f; //>8 seconds to recharge.
        /// <summary>
        /// Rendered frames after an elemental action during which the slow rate applies.
        /// </summary>
        protected float m_fElementGaugeBreatherLength = 90; //>1.5 seconds.
        /// <summary>
        /// At 2 per second, empty to 100 takes 50 seconds.
        /// </summary>
        protected float m_fBreatherElementRegenPerSec = 2f; //>2/60seconds = 30 seconds recharge.

        protected float m_fDizzyValue = 0f;
        /// <summary>
        /// Exceeding this forces Dizzy.
        /// </summary>
        protected float m_fDizzyLimit = 250f;
        protected float m_fDizzyRegenPerSec = 7.5f;
        protected float m_fDizziedRegenPerSec = 50f;
        protected float m_fDizziedRegenPerButton = 25f;
        /// <summary>
        /// A damage percentage: hits add to it, up to 999.9. A negative value counts up toward zero
        /// with each hit, and reaching zero faints.
        /// </summary>
        public float m_fHealth;
        /// <summary>
        /// Stats act as ratios against 100. Damage is power times the attacker's stat over the
        /// defender's defence, so equal stats cancel.
        /// </summary>
        protected float m_fAttackPower = 100.0f;
        protected float m_fDefensePower = 100.0f;
        protected float m_fElementAtkPower = 100.0f;
        protected float m_fElementDefPower = 100.0f;

        //>Direction variables
        protected bool m_bFaceRight = true;

        //>Attack data.
        protected ProjectileBase.sDamage m_sDStandAttack;
        protected ProjectileBase.sDamage m_sDDuckAttack;
        protected ProjectileBase.sDamage m_sDUpAttack;
        protected ProjectileBase.sDamage m_sDJumpAttack;
        protected ProjectileBase.sDamage m_sDStandSpecial;
        protected ProjectileBase.sDamage m_sDDuckSpecial;
        protected ProjectileBase.sDamage m_sDUpSpecial;
        protected ProjectileBase.sDamage m_sDJumpSpecial;
        /// <summary>
        /// Costs are checked in SetPlayerState and deducted when the attack first becomes active.
        /// </summary>
        protected float m_fEleCostStandAttack = 0f;
        protected float m_fEleCostDuckAttack = 0f;
        protected float m_fEleCostUpAttack = 0f;
        protected float m_fEleCostJumpAttack = 0f;
        protected float m_fEleCostStandSpecial = 10f;
        protected float m_fEleCostDuckSpecial = 10f;
        protected float m_fEleCostUpSpecial = 10f;
        protected float m_fEleCostJumpSpecial = 10f;
        protected ProjectileBase.sDamage m_sDamageData;
        /// <summary>
        /// Also gates the one-time setup of each attack.
        /// </summary>
        protected bool m_bAttackEnabled = false; //>Whether an attack has been activated (i.e. hit box expanded and can do damage to victims in detection area).

        //>Frame data
        protected float m_fFrameCountWalkCycle = 5f; //>Number of frames between stride animations.
        protected float m_fFrameCountJumpPrep = 3f; //>Number of frames leading to an airborne state.
        protected float m_fFrameCountLanding = 3f; //>Number of frames counted after landing.
        protected float m_fFrameGuardPrep = 4f; //>Guard stance startup.

        /// <summary>
        /// A phase starts when the frame count since entry reaches the sum of the earlier phases;
        /// see the Process functions.
        /// </summary>
        protected float m_fFrameCountStandAttackStartUp = 4f; //>Startup frames before attack is active.
        protected float m_fFrameCountStandAttackActive = 5f; //>Duration of frames in the attack phase.
        protected float m_fFrameCountStandAttackRecovery = 6f; //>Standing attack delay.
        //>Raw, 64-frame attack lock time (1.066s) * 16.66ms/60frame,
        protected float m_fFrameCountDuckAttackStartUp = 8f;
        protected float m_fFrameCountDuckAttackActive = 6f;
        protected float m_fFrameCountDuckAttackRecovery = 10f;
        //>Raw, 77-frame attack lock time (1.283s * 60fps) --> +1.0s = (0.283s * 60fps)
        protected float m_fFrameCountUpAttackStartUp = 4f;
        protected float m_fFrameCountUpAttackActive = 18f;
        protected float m_fFrameCountUpAttackRecovery = 7f;
        //>Raw, 64-frame attack lock time (1.066s * 60fps) --> +1.15s = (0.116s * 60fps)
        //>Attack Chain: 4,18,7 = 29(2,066s), 5,20,8=33(2.2s), 7,23,10=40(2.666s)
        protected float m_fFrameCountJumpAttackStartUp = 8f;
        protected float m_fFrameCountJumpAttackActive = 3f;
        protected float m_fFrameCountJumpAttackRecovery = 12f;
        //>There is actually no attack lock on jump attack.
        protected float m_fFrameCountStandSpecialStartUp = 3f;
        protected float m_fFrameCountStandSpecialActive = 6f;
        protected float m_fFrameCountStandSpecialRecovery = 4f;
        protected float m_fFrameCountDuckSpecialStartUp = 10f;
        protected float m_fFrameCountDuckSpecialActive = 26f;
        protected float m_fFrameCountDuckSpecialRecovery = 3f;
        protected float m_fFrameCountUpSpecialStartUp = 7f;
        protected float m_fFrameCountUpSpecialActive = 48f;
        protected float m_fFrameCountUpSpecialRecovery = 5f;
        protected float m_fFrameCountJumpSpecialStartUp = 4f;
        protected float m_fFrameCountJumpSpecialActive = 7f;
        protected float m_fFrameCountJumpSpecialRecovery = 5f;

        //>Movement/Collider Flags.
        protected bool m_bGrounded = false;
        /// <summary>
        /// Set by ProcessJumpPrepState and consumed by the next FixedUpdate.
        /// </summary>
        protected bool m_bLaunchJump = false;

        //>Raycast and detection variables.
        public Transform m_TGroundCheck;
        public Transform m_THitBoxDetection;
        public LayerMask m_LMGroundDefine;
        public LayerMask m_LMHitLayer;

        //>Variables to detect control input.
        protected bool m_bAttackInput = false;
        protected bool m_bSpecialInput = false;
        protected bool m_bJumpInput = false;
        protected bool m_bGuard = false;

        //>Direction.
        protected float m_fXAxisInput;
        protected float m_fYAxisInput;

        //>Jump tracker.
        protected float m_fYMaxJumpRatePreJump = 0f;




        // Use this for initialization
        void Start()
        {
            //>For FMOD keyword reference.
            Instance = this;



            //>Reset injured ID list.
            m_lstInjuredIDs = new List<int>();


            //>Grab Animator component.
            m_Animator = GetComponent<Animator>();

            // Sets the font on the shared GUIStyle that OnGUI sizes and draws with.
            m_GSHealthFont.font = (Font)Resources.Load("Fonts/pricedown bl");


            //>Set input type to standard player input.
            m_InputStyle = ePlayerInputStyle.ePSStandard;

            //>Set initial state.
            m_PlayState = eCharacterState.ePSIdle;

            //>Setup tracking variables for timed state sequences.
            m_fCurrentFrame = 0;
            m_fPrevStateFrame = 0;
            m_fAilmentBeginTick = 0.0f;
            m_fPrevElementalAttackFrame = 0;
            m_fFaintBeginFrame = 0;

            m_fElementGauge = 0;
            m_fDizzyValue = 0;

            //>By default, we will be facing right.
            m_bFaceRight = true;
            m_bLaunchJump = false;

            //>Setup initial default attack.
            m_sDamageData.Initialize();
            m_sDamageData.i_sDOwnerID = m_iInputID;

            //>No initial ailment status.
            m_AilmentStatus = ProjectileBase.eAilment.eAilNA;

            //>Set standard input and play state to idle.
            m_InputStyle  = ePlayerInputStyle.ePSStandard;
            SetPlayerState(eCharacterState.ePSIdle);


        }//>End of START()

        // Update is called once per frame
        void Update()
        {
            //>Elapsed frame counter.
            m_fCurrentFrame = Time.frameCount;

            //>Update based on the designated input method.
            switch (m_InputStyle)
            {
                // Only the standard style reads input and runs StateManager. Gauge regeneration
                // and ailment timers below run for every style. Every frame timer in this class
                // compares against Time.frameCount, so its length in seconds depends on frame
                // rate.
                case ePlayerInputStyle.ePSStandard: //>For player use.
                    {
                        //>Read player input and if applicable, change and process state based on the input.
                        ReadPlayerInput();
                        StateManager();
                    }
                    break;
            }


            //>Regenerate element points if applicable.
            ElementalGaugeUpdate();

            //>Update ailment tracker.
            AilmentUpdate();


        }//>End of UPDATE()



        /// <summary>
        /// Raycast to determine whether the bottom collider of the character merely touches the ground,
        /// and set the animator accordingly.
        /// </summary>
        void FixedUpdate()
        {
            //>Ground check.
            m_bGrounded = Physics2D.OverlapCircle(m_TGroundCheck.position, c_fGroundCheckRadius, m_LMGroundDefine);
            // FixedUpdate follows the physics step, which can run several times or not at all per
            // rendered frame. So the per-step multipliers here act per physics step, while frame
            // checks read the value Update last stored.
            m_Animator.SetBool("Grounded", m_bGrounded);

            //>Set animator direction variables.
            m_Animator.SetFloat("Vertical Direction", m_fYAxisInput);


            //>FSM for rigidbody, dependent on what the current play state is.
            switch (m_PlayState)
            {
                case eCharacterState.ePSIdle:
                    {
                        //>Reset the x axis so that the character comes to rest when no input is detected.
                        //>This is only when the character is grounded or adjusting in idle.
                        CalculateGroundedHaltingHorizontalVelocity();
                     }
                    break;
                case eCharacterState.ePSWalk:
                    {
                        //>Grounded directional movement calculation.
                        CalculateGroundedHorizontalVelocity();

                    }
                    break;

                case eCharacterState.ePSGuard:
                    {
                        //>Reset horizontal axis.
                        CalculateGroundedHaltingHorizontalVelocity();
                    }
                    break;
                case eCharacterState.ePSDuck:
                    {
                        //>Reset horizontal axis so that the character comes to rest when no input is detected.
                        CalculateGroundedHaltingHorizontalVelocity();

                    }
                    break;
                // Jump prep keeps the current velocity; only the animator speed is refreshed.
                case eCharacterState.ePSJumpPrep:
                    {
                        m_Animator.SetFloat("Horizontal Speed", Mathf.Abs(rigidbody2D.velocity.x));
                    }
                    break;
                case eCharacterState.ePSJump:
                    {
                        //>Calculate horizontal movements for the mid-air scenario.
                        CalculateAirHorizontalVelocity();
                    }
                    break;
                // Injured keeps 90% of horizontal velocity per step, so knockback fades instead of
                // stopping as in the halting states.
                case eCharacterState.ePSInjured:
                    {
                        //>Calculate reduced and decreasing mid-air horizontal direction while in this state.
                        CalculateInjuredHorizontalVelocity();
                    }
                    break;

                case eCharacterState.ePSStandAttack:
                    {
                        //>Reset so that unintended impulses from attacking don't persist.
                        CalculateGroundedHaltingHorizontalVelocity();
                    }
                    break;
                case eCharacterState.ePSDuckAttack:
                    {
                        //>Reset so that unintended impulses from attacking don't persist.
                        CalculateGroundedHaltingHorizontalVelocity();
                    }
                    break;

                case eCharacterState.ePSUpAttack:
                    {
                        //>Reset so that unintended impulses from attacking don't persist.
                        CalculateGroundedHaltingHorizontalVelocity();
                    }
                    break;
                case eCharacterState.ePSJumpAttack:
                    {
                        //>Calculate horizontal movements for the mid-air scenario.
                        CalculateAirHorizontalVelocity();
                    }
                    break;

                case eCharacterState.ePSStandSpecial:
                    {
                        CalculateGroundedHaltingHorizontalVelocity();
                    }
                    break;
                case eCharacterState.ePSDuckSpecial:
                    {
                        CalculateGroundedHaltingHorizontalVelocity();

                    }
                    break;

                case eCharacterState.ePSUpSpecial:
                    {
                        CalculateGroundedHaltingHorizontalVelocity();
                    }
                    break;
                case eCharacterState.ePSJumpSpecial:
                    {
                        CalculateAirHorizontalVelocity();
                    }
                    break;

                case eCharacterState.ePSFaint:
                    {
                        // For the first 24 frames of fainting the injured slide continues; after
                        // that, velocity is cut as when standing still.
                        if (m_fCurrentFrame >= m_fFaintBeginFrame + c_fFaintingProcessFrameCount)  //>Let the faint animation play out, with velocity inertia adjust.
                        {
                            CalculateGroundedHaltingHorizontalVelocity();
                        }
                        else
                        {
                            CalculateInjuredHorizontalVelocity();
                        }
                    }
                    break;
                case eCharacterState.ePSLanding:
                    {
                        //>Reset so that unintended impulses from attacking don't persist.
                        CalculateGroundedHaltingHorizontalVelocity();
                    }
                    break;

            }//>End Switch.


            //>Process the jumping mechanic here when the launch jump variable is true.
            if (m_bLaunchJump == true) //>Just a quick bool check outside of updates is more conducive than the repeated state checks.
            {
                //>Method for variable jump force depending on how long the up input is held.
                if (m_fYMaxJumpRatePreJump >= c_fDirectionInputDeadZone) //>Remove opportunity for exploit where lingering potential increases jump height without use of ymane to that extent.
                {
                    // A held up tilt scales the force. Full up gives 62500 and a 0.5 tilt gives
                    // 31250. With Burden (0.625), full up gives 39062.5.
                    rigidbody2D.AddForce(new Vector2( rigidbody2D.velocity.x, m_fMaxJumpingForce * m_fYMaxJumpRatePreJump * getJumpAilmentMultiplier()));
                }
                else
                {
                    // An up tilt below the dead zone, as when jumping from the button alone,
                    // always gets the full force.
                    rigidbody2D.AddForce(new Vector2(0f, m_fMaxJumpingForce * getJumpAilmentMultiplier()));
                }


                //>Reset jump tracker.
                m_fYMaxJumpRatePreJump = 0f;


                //>State set to jump.
                SetPlayerState(eCharacterState.ePSJump);

                //>Turn off the grounded bool.
                m_bGrounded = false;
                // The flag is cleared by hand so that the next Update sees the character airborne
                // even before the next ground check runs.
                m_Animator.SetBool("Grounded", false);

                //>Reset launch jump state.
                m_bLaunchJump = false;

            }//>End if for launching jump.

            else if (m_PlayState != eCharacterState.ePSInjured && m_PlayState != eCharacterState.ePSJumpPrep
                && m_PlayState != eCharacterState.ePSJump && m_bGrounded) //>Do grounded check.
            {
                //>Prevent uphill ground movement exploits by checking for and limiting positive vertical movement if grounded, and not transitioning to a jump.
                if (rigidbody2D.velocity.y > 0)
                {
                    // Outside jump prep, jumping and injury, a grounded body may not move upward,
                    // so slopes and collisions cannot lift it. Knockback and launches are exempt
                    // through the excluded states.
                    rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0f);
                }

            }

            
        }//>End of FIXED UPDATE()



        //------------------------------------------------
        // This function checks player input on their 
        //   respective commands.
        //------------------------------------------------

        /// <summary>
        /// Split input between the players.
        /// 
        /// By default, Player One (P1) is used.
        /// </summary>
        protected void ReadPlayerInput()
        {
            //>Initially no input.
            m_bAttackInput = false;
            // All button flags are cleared every Update, so a press that the current state ignores
            // this frame is lost.
            m_bSpecialInput = false;
            m_bJumpInput = false;
            m_bGuard = false;

            // ID 2 reads the P2 axes and buttons; 1 and any other value read P1.
            switch (m_iInputID)
            {

                //>Player Inputs
                case 1:
                    {
                        m_fXAxisInput = Input.GetAxisRaw("P1 Horizontal");
                        m_fYAxisInput = Input.GetAxisRaw("P1 Vertical");
                        // GetButtonDown is true only on the frame of the press. Guard uses
                        // GetButton and stays true while held.
                        m_bAttackInput = Input.GetButtonDown("P1 Attack");
                        m_bSpecialInput = Input.GetButtonDown("P1 Special");
                        m_bJumpInput = Input.GetButtonDown("P1 Jump");
                        m_bGuard = Input.GetButton("P1 Guard");
                    }
                    break;
                case 2:
                    {
                        m_fXAxisInput = Input.GetAxisRaw("P2 Horizontal");
                        m_fYAxisInput = Input.GetAxisRaw("P2 Vertical");
                        m_bAttackInput = Input.GetButtonDown("P2 Attack");
                        m_bSpecialInput = Input.GetButtonDown("P2 Special");
                        m_bJumpInput = Input.GetButtonDown("P2 Jump");
                        m_bGuard = Input.GetButton("P2 Guard");
                    }
                    break;
                default: //>By default, Player One will be read, no special case.
                    {
                        m_fXAxisInput = Input.GetAxisRaw("P1 Horizontal");
                        m_fYAxisInput = Input.GetAxisRaw("P1 Vertical");
                        m_bAttackInput = Input.GetButtonDown("P1 Attack");
                        m_bSpecialInput = Input.GetButtonDown("P1 Special");
                        m_bJumpInput = Input.GetButtonDown("P1 Jump");
                        m_bGuard = Input.GetButton("P1 Guard");
                    }
                    break;

            }//>End Switch for char player ID.


            //>Obtain jumping input up here to allow for that earlier walking start-up.
            if (m_bJumpInput)
            {
                // The trigger is set on every press regardless of state, so the animator can react
                // before the state machine accepts the jump.
                m_Animator.SetTrigger("Jump Button");
            }
            m_Animator.SetBool("Guarding", m_bGuard);


        }//>End of READPLAYERINPUT()


        /// <summary>
        /// Handle operations of the various states here.
        /// Performs grounded-based and state-based checks, and does things accordingly and transitions
        /// to this state here (except in very few cases).
        /// </summary>
        protected void StateManager()
        {
            //>FSM use the character state.
            switch (m_PlayState)
            {
                case eCharacterState.ePSIdle:
                    {
                        ProcessIdleState();
                    }
                    break;

                case eCharacterState.ePSWalk:
                    {
                        ProcessWalkingState();
                    }
                    break;
                case eCharacterState.ePSGuard:
                    {
                        ProcessGuardState();
                    }
                    break;
                case eCharacterState.ePSDuck:
                    {
                        ProcessDuckState();
                    }
                    break;

                case eCharacterState.ePSJumpPrep:
                    {
                        ProcessJumpPrepState();
                    }
                    break;
                case eCharacterState.ePSJump:
                    {
                        ProcessJumpState();
                    }
                    break;
                case eCharacterState.ePSInjured:
                    {
                        ProcessInjureState();
                    }
                    break;
                case eCharacterState.ePSStandAttack:
                    {
                        ProcessStandAttackState();
                    }
                    break;
                case eCharacterState.ePSDuckAttack:
                    {
                        ProcessDuckAttackState();
                    }
                    break;
                case eCharacterState.ePSUpAttack:
                    {
                        ProcessUpAttackState();
                    }
                    break;
                case eCharacterState.ePSJumpAttack:
                    {
                        ProcessJumpAttackState();
                    }
                    break;

                case eCharacterState.ePSStandSpecial:
                    {
                        ProcessStandSpecialState();
                    }
                    break;
                case eCharacterState.ePSDuckSpecial:
                    {
                        ProcessDuckingSpecialState();
                    }
                    break;
                case eCharacterState.ePSUpSpecial:
                    {
                        ProcessUpSpecialState();
                    }
                    break;
                case eCharacterState.ePSJumpSpecial:
                    {
                        ProcessJumpSpecialState();
                    }
                    break;

                case eCharacterState.ePSFaint:
                    {
                        ProcessFaintState();
                    }
                    break;

                case eCharacterState.ePSLanding:
                    {
                        ProcessLandingState();
                    }
                    break;

            }//>End of Switch.
        }//>End of STATEMANAGER()




        #region Common Functions

        /// <summary>
        /// This function draw's the specific character's health
        /// percentage, elemental gauge and ailment onto screen using legacy GUI.
        /// </summary>
        public void OnGUI()
        {
            //>For pixel depth layering.
            GUI.depth = c_iGUIDepth;

            // Each character draws in its own column at x = Screen.width / 6 * m_iInputID, so IDs
            // 1 and 2 sit one sixth of the screen apart.
            if (m_AilmentStatus != ProjectileBase.eAilment.eAilNA)
            {
                Vector2 vTempCoord = getAilmentRenderPos(m_AilmentStatus);

                // The ailment icon shows at 64x64 for 30 frames, shrinks over the next 15, then
                // stays at 16x16.
                if (m_fCurrentFrame < m_fAilmentBeginTick + c_fFullSizeAilmentDisplayLength)
                {
                    // Source rectangles are 0.25 by 0.5, so the ailment texture is read as a 4 by
                    // 2 grid of cells; getAilmentRenderPos supplies the cell origin.
                    GUI.DrawTextureWithTexCoords(new Rect((Screen.width / 6f) * m_iInputID + 24f, (Screen.height / 32f) - 6f, 64f, 64f), m_T2DAilmentGUI,
                        new Rect(vTempCoord.x, vTempCoord.y, 0.25f, 0.5f));
                }
                else if (m_fCurrentFrame >= m_fAilmentBeginTick + c_fFullSizeAilmentDisplayLength + c_fAilmentDisplayShrinkLength)
                {
                    GUI.DrawTextureWithTexCoords(new Rect((Screen.width / 6f) * m_iInputID + 16f * 4.5f, (Screen.height / 32f) + 42f, 16f, 16f), m_T2DAilmentGUI, 
                        new Rect(vTempCoord.x, vTempCoord.y, 0.25f, 0.5f));
                }
                else //>Animate the shift from 64x64 to 16x16
                {
                    // fRatioTime runs from 0 to 1 over the shrink. At 1 the offset is 48 px and
                    // the size 16, which matches the small icon's x + 72 and y + 42.
                    float fRatioTime = (m_fCurrentFrame - m_fAilmentBeginTick - c_fFullSizeAilmentDisplayLength) / c_fAilmentDisplayShrinkLength;

                    GUI.DrawTextureWithTexCoords(new Rect((Screen.width / 6f) * m_iInputID + 24f + (16f * 3f * fRatioTime),
                        (Screen.height / 32f) - 6f + (16f * 3f * fRatioTime), 64f - (16f * 3f) * fRatioTime, 64f - (16f * 3f) * fRatioTime), m_T2DAilmentGUI,
                        new Rect(vTempCoord.x, vTempCoord.y, 0.25f, 0.5f));
                }

            }




            //>Determine rendering color of the elemental gauge.
            if (m_fCurrentFrame < m_fPrevFrameElementExhaust + c_fGUIEnergyExhaustDisplayLength)
            {
                // For 12 frames after the gauge empties, the gauge fades from black back to white.
                GUI.color = Color.Lerp(Color.black, Color.white, (m_fCurrentFrame - m_fPrevFrameElementExhaust)/ c_fGUIEnergyExhaustDisplayLength);
            }
      
            // The left half of the gauge texture is the frame and the right half is the fill.
            GUI.DrawTextureWithTexCoords(new Rect((Screen.width / 6f) * m_iInputID, (Screen.height / 32f), 32f, 64f), m_T2DElementalGaugeGUI,
                        new Rect(0f, 0f, 0.5f, 1f)); //>Display frame.
                                                     
            float fEnergyPercentage = m_fElementGauge / m_fMaxElement;

            // The fill is cropped to the gauge fraction and grows from the bottom: at 25 of 100 it
            // is 16 px tall and offset 48 px down.
            GUI.DrawTextureWithTexCoords(new Rect((Screen.width/6f) * m_iInputID, (Screen.height/32f) + (64f * (1f - fEnergyPercentage)), 32f, 64f * fEnergyPercentage), m_T2DElementalGaugeGUI, 
                        new Rect(0.5f, 0f, 0.5f, fEnergyPercentage)); //>Increase bar from the bottom up.
                                                 
            // Reset before the health text so the gauge tint does not carry over.
            GUI.color = Color.white; //>Reset to standard font color.


            //>Display "K.O" text if character has fainted.
            if (m_PlayState == eCharacterState.ePSFaint)
            {
                string sTxtKO = "K.O.";

                // While fainted, K.O. replaces the number at the maximum font size, in black.
                m_GSHealthFont.fontSize = c_iGUIFontMaxSizeCap;
                GUI.color = Color.black;
                GUI.Label(new Rect((Screen.width / 6f) * m_iInputID + 24f, (Screen.height / 32f) - 8f, 64, 64), sTxtKO, m_GSHealthFont);
            }
            else    //>Health percentage.
            {
                // Negative health hides the number.
                if (m_fHealth < 0)//>Don't draw health if K.O.'ed.
                {
                    //>Nothing.
                }
                else
                {
                    //>Formatting adapted from https://msdn.microsoft.com/en-us/library/dwhawy9k.aspx.
                    string sTxtHealth = string.Format("{0,7:f1}%", m_fHealth);


                    // The health font grows from 12 to 20 as health goes to 255. For example,
                    // 127.5 gives 12 + 4 = 16. The int cast truncates, so each size step spans
                    // about 32 points.
                    if (m_fHealth >= c_fGUILifePercentageFullSizeCap) //>Lock at this font size.
                    {
                        m_GSHealthFont.fontSize = c_iGUIFontMaxSizeCap;

                    }
                    else
                    {
                        m_GSHealthFont.fontSize = (int)(m_fHealth / c_fGUILifePercentageFullSizeCap * 8) + c_iGUIFontMinSize; //>Maximum spread is  between 12-20 font size.
                    }


                    //>Determine healthbar text color.
                    if (m_fHealth < 100f)
                    {
                        // The colour goes from white at 0 to yellow at 100, then to dark red at
                        // 255. Color.Lerp clamps, so higher values stay dark red.
                        m_RGBGuiColor = Color.Lerp(Color.white, Color.yellow, (m_fHealth - 0) / 100f);
                    }
                    else
                    {
                        //>Rich red color near about--> #800000
                        m_RGBGuiColor = Color.Lerp(Color.yellow, new Color(0.5f, 0,  0), (m_fHealth - 100f) / 155);
                    }


                    //>Change font size bias based on injury.
                    if (m_fCurrentFrame < (m_fPrevFrameInjuryInflictedGUI) + c_fGUIFontInjuryFontSizeBoostFrameCount)
                    {
                        // For 4 frames after a hit, the font gains 4, 3, 2, then 1 point, and the
                        // colour darkens toward black by the same fraction.
                        m_GSHealthFont.fontSize += (int)((m_fPrevFrameInjuryInflictedGUI + c_fGUIFontInjuryFontSizeBoostFrameCount - m_fCurrentFrame) / c_fGUIFontInjuryFontSizeBoostFrameCount * c_iGUIFontInjuryFontSizeBoost);
                        m_RGBGuiColor = Color.Lerp(m_RGBGuiColor, Color.black, (m_fPrevFrameInjuryInflictedGUI + c_fGUIFontInjuryFontSizeBoostFrameCount - m_fCurrentFrame) / c_fGUIFontInjuryFontSizeBoostFrameCount);

                   }

                    
                    //>Write number onto the GUI.
                    GUI.color = m_RGBGuiColor;
                    // The label shares the column with the gauge, shifted 24 px right.
                    GUI.Label(new Rect((Screen.width / 6f) * m_iInputID + 24f, (Screen.height / 32f) - 8f, 64, 64), sTxtHealth, m_GSHealthFont);
                }

            }




        }//>End of ONGUI()




       

        /// <summary>
        /// Cleanup for hit detection switch-off: clears hit tracking and attack data.
        /// </summary>
        protected void TurnOffHitDetection() //>Cleanup for hit detection switch-off.
        {
            //>Clear destructible character ID list to allow repeated attacks.
            m_lstInjuredIDs.Clear();


            //>Reset attack data.
            m_sDamageData.Initialize();

            // Clearing both triggers lets NotifyHitContact count the next attack's outcome once.
            // The recovery phases call this every frame, and repeated calls leave the same result.
            m_bAttackHitTrigger = false;
            m_bAttackGuardTrigger = false;

            //>Turn off active attack detection.
            m_bAttackEnabled = false;


        }//>End of TURNOFFHITDETECTION()


        /// <summary>
        /// Changes direction, including projectile motion directions, based on x-axis
        /// directional input.
        /// </summary>
        /// <returns>Returns true if there is a valid x-axis input affecting direction, false otherwise.</returns>
        protected bool CheckDirectionFacing()
        {
            // The dead zone zeroes m_fXAxisInput in place, so the velocity code later in the frame
            // sees 0 for tilts under 0.1875.
            HorizontalDeadZoneCheck();

            // A tilt of exactly 0.1875 counts as input here, while ReadGroundedInput needs the Y
            // axis strictly past it.
            if (Mathf.Abs(m_fXAxisInput) >= c_fDirectionInputDeadZone)
            {
                if (m_fXAxisInput > 0)
                {
                    if (!m_bFaceRight) //>If previously facing left.
                    {
                        // Scale is flipped only when the facing changes, so m_bFaceRight must stay
                        // in step with the sign of localScale.x. Changing one without the other
                        // leaves the sprite facing the wrong way.
                        m_bFaceRight = true;

                        //>Mirror the sprite (because zScale negative by default--turning right.
                        transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
                    }



                }
                else
                {
                    if (m_bFaceRight) //>If previously facing right.
                    {
                       
                        m_bFaceRight = false;

                        //>Mirror the sprite to turn left.
                        transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
                       
                    }

                }



                // Returns true whenever the tilt passes the dead zone, whether or not the facing
                // changed; callers use it to mean moving.
                return true;
            }//>End of IF for valid x-axis input.


            return false;
        }//>End of CHECKDIRECTIONFACING()



        /// <summary>
        /// Handles reading directional input for characters while they are in the air.
        /// Very similar function to the grounded input case, except that upward input no longer
        /// serves to trigger any ground-bound special moves/attacks.
        /// </summary>
        protected void ReadAiredInput()
        {
            // An attack press takes priority over special; with neither, the state returns to
            // Jump.
            if (m_bAttackInput) //>Jumping attack.
            {
                SetPlayerState(eCharacterState.ePSJumpAttack);
            }
            else if (m_bSpecialInput)
            {
                SetPlayerState(eCharacterState.ePSJumpSpecial);
            }
            else //>Neutral air input.
            {

                // This runs every airborne frame. SetPlayerState ignores it while already in Jump,
                // so the state timer is not restarted.
                SetPlayerState(eCharacterState.ePSJump);

            }

        }//>End of READAIREDINPUT()




        /// <summary>
        /// Process directional input for ground-bound states only.
        /// </summary>
        protected void ReadGroundedInput()
        {
            //>Detect directional-based input.
            if (Mathf.Abs(m_fYAxisInput) > c_fDirectionInputDeadZone)
            {
                // Down past the dead zone always leads to a ducking state: attack, special or
                // plain duck.
                if (m_fYAxisInput < -c_fDirectionInputDeadZone)//>Ducking input.
                {
                    if (m_bAttackInput)
                    {
                        SetPlayerState(eCharacterState.ePSDuckAttack);
                    }
                    else if (m_bSpecialInput)
                    {
                        SetPlayerState(eCharacterState.ePSDuckSpecial);
                    }
                    else
                    {
                        SetPlayerState(eCharacterState.ePSDuck);
                    }

                }//>Above the zero y threshold.
                else
                {
                    // Up with no button makes no change; there is no plain up state.
                    if (m_bAttackInput)
                    {
                        SetPlayerState(eCharacterState.ePSUpAttack);
                    }
                    else if (m_bSpecialInput)
                    {
                        SetPlayerState(eCharacterState.ePSUpSpecial);
                    }
                }

            }//>IF for yAxisInput action on the ground.
            else //>Ground-bound attack.
            {
                // Neutral with no button leaves the state as the caller set it.
                if (m_bAttackInput) //>Standing attack.
                {
                    SetPlayerState(eCharacterState.ePSStandAttack);
                }
                else if (m_bSpecialInput)
                {
                    SetPlayerState(eCharacterState.ePSStandSpecial);
                }
            }




        }//>End of READGROUNDEDINPUT()






        /// <summary>
        /// Helper function to call elsewhere in case of state change.
        /// Sets up the collider and animator for the new state, and refuses attacks without enough elemental energy.
        /// </summary>
        /// <param name="a_State"></param>
        /// <returns></returns>
        protected virtual bool SetPlayerState(eCharacterState a_State)
        {
            // Requesting the current state does nothing and still returns true. The collider,
            // animator trigger, entry frame and hit data stay as they are. So re-requesting Jump,
            // Idle or Faint every frame never restarts their timers.
            if (m_PlayState != a_State)
            {

                // Each case resizes the one BoxCollider2D for the pose, in the same 1/16-unit
                // steps as the attack data.
                switch (a_State)
                {
                    case eCharacterState.ePSIdle:
                        {
                            //>Preliminarily setup for idle state.
                            //>Setup collider for idle.
                            BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                            BCTemp.center = new Vector2(0.0625f, 0.125f);
                            BCTemp.size = new Vector2(0.5625f, 1f);


                        }
                        break;

                    case eCharacterState.ePSWalk:
                        {
                            //>Preliminarily setup for walking state.
                            //>Starts the ground step sounds.
                            m_fPrevFootSFXFrame = m_fCurrentFrame;

                            //>Setup collider for walking.
                            BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                            BCTemp.center = new Vector2(0.0625f, 0.125f);
                            BCTemp.size = new Vector2(0.59375f, 1f);

                        }
                        break;

                    case eCharacterState.ePSGuard:
                        {
                            //>Setup guarding stance collider.
                            BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                            BCTemp.center = new Vector2(0.125f, 0.125f);
                            BCTemp.size = new Vector2(0.625f, 1f);

                        }
                        break;
                    case eCharacterState.ePSDuck:
                        {

                            //>Duck Sprite collider offset.
                            BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                            BCTemp.center = new Vector2(0.0625f, 0f);
                            BCTemp.size = new Vector2(0.5625f, 0.625f);


                        }
                        break;

                    case eCharacterState.ePSJumpPrep:
                        {
                            //>Setup collider for jump prep, no recovery effect here.
                            BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                            BCTemp.center = new Vector2(0.125f, 0.125f);
                            BCTemp.size = new Vector2(0.875f, 0.75f);

                        }
                        break;

                    case eCharacterState.ePSJump:
                        {
                            //>Setup collider for air state.
                            BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                            BCTemp.center = new Vector2(0f, 0.125f);
                            BCTemp.size = new Vector2(0.5f, 1f);

                        }
                        break;

                    case eCharacterState.ePSInjured:
                        {
                            //>Setup collider for injured state.
                            BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                            BCTemp.center = new Vector2(0f, 0.125f);
                            BCTemp.size = new Vector2(0.875f, 1f);

                        }
                        break;
                    case eCharacterState.ePSStandAttack:
                        {
                            // When the gauge is below the cost, this returns false and leaves the
                            // state unchanged, and EnergyFailAttackAttempt empties the gauge. With
                            // a cost of 0, a normal attack is refused only when guard drain has
                            // left the gauge below zero.
                            if (m_fElementGauge < m_fEleCostStandAttack)
                            {
                                EnergyFailAttackAttempt();
                                return false; //>Not enough energy, drain into vulnerability.
                            }




                            //>Setup collider for standing attack state.
                            BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                            BCTemp.center = new Vector2(0.0625f, 0.0625f);
                            BCTemp.size = new Vector2(0.625f, 0.875f);

                            // The animator trigger fires before the state is committed. The attack
                            // phases are timed by the Process functions from m_fPrevStateFrame,
                            // not by the animation.
                            m_Animator.SetTrigger("Standard Attack");



                        }
                        break;

                    case eCharacterState.ePSDuckAttack:
                        {
                            if (m_fElementGauge < m_fEleCostDuckAttack)
                            {
                                EnergyFailAttackAttempt();
                                return false; //>Not enough energy, drain into vulnerability.
                            }



                            //>Setup collider for duck attack state.
                            BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                            BCTemp.center = new Vector2(0f, 0f);
                            BCTemp.size = new Vector2(0.625f, 0.5625f);

                            m_Animator.SetTrigger("Standard Attack");
                        }
                        break;

                    case eCharacterState.ePSUpAttack:
                        {
                            if (m_fElementGauge < m_fEleCostUpAttack)
                            {
                                EnergyFailAttackAttempt();
                                return false; //>Not enough energy, drain into vulnerability.
                            }


                            //>Setup collider for up attack state.
                            BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                            BCTemp.center = new Vector2(0.0625f, 0f);
                            BCTemp.size = new Vector2(1.0625f, 0.5625f);

                            m_Animator.SetTrigger("Standard Attack");


                        }
                        break;



                    case eCharacterState.ePSJumpAttack:
                        {
                            if (m_fElementGauge < m_fEleCostJumpAttack)
                            {
                                EnergyFailAttackAttempt();
                                return false; //>Not enough energy, drain into vulnerability.
                            }



                            //>Setup collider for jumping attack state.
                            BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                            BCTemp.center = new Vector2(0f, -0.0625f);
                            BCTemp.size = new Vector2(0.625f, 1.3125f);

                            m_Animator.SetTrigger("Standard Attack");


                        }
                        break;



                    case eCharacterState.ePSStandSpecial:
                        {
                            if (m_fElementGauge < m_fEleCostStandSpecial)
                            {
                                EnergyFailAttackAttempt();
                                return false; //>Not enough energy, drain into vulnerability.
                            }



                            //>Setup collider for standing special state.
                            BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                            BCTemp.center = new Vector2(0f, 0.0625f);
                            BCTemp.size = new Vector2(0.625f, 1f);

                            m_Animator.SetTrigger("Special Attack");


                        }
                        break;

                    case eCharacterState.ePSDuckSpecial:
                        {
                            if (m_fElementGauge < m_fEleCostDuckSpecial)
                            {
                                EnergyFailAttackAttempt();
                                return false; //>Not enough energy, drain into vulnerability.
                            }


                            //>Setup collider for duck special state.
                            BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                            BCTemp.center = new Vector2(0.0625f, 0f);
                            BCTemp.size = new Vector2(0.5625f, 0.5f);

                            m_Animator.SetTrigger("Special Attack");

                        }
                        break;

                    case eCharacterState.ePSUpSpecial:
                        {
                            if (m_fElementGauge < m_fEleCostUpSpecial)
                            {
                                EnergyFailAttackAttempt();
                                return false; //>Not enough energy, drain into vulnerability.
                            }





                            //>Setup collider for up special state.
                            BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                            BCTemp.center = new Vector2(0f, 0.0625f);
                            BCTemp.size = new Vector2(0.5625f, 1f);

                            m_Animator.SetTrigger("Special Attack");


                        }
                        break;

                    case eCharacterState.ePSJumpSpecial:
                        {
                            if (m_fElementGauge < m_fEleCostJumpSpecial)
                            {
                                EnergyFailAttackAttempt();
                                return false; //>Not enough energy, drain into vulnerability.
                            }


                            //>Setup collider for jumping special state.
                            BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                            BCTemp.center = new Vector2(0.0625f, 0.125f);
                            BCTemp.size = new Vector2(0.625f, 1f);

                            m_Animator.SetTrigger("Special Attack");


                        }
                        break;

                    case eCharacterState.ePSLanding:
                        {
                            //>Setup collider for landing state.
                            BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                            BCTemp.center = new Vector2(0.0625f, 0f);
                            BCTemp.size = new Vector2(0.5625f, 0.5f);

                        }
                        break;

                    // Entering Faint stamps m_fFaintBeginFrame, which drives the fade, the
                    // FixedUpdate slide switch and IsCharacterFullyFainted.
                    case eCharacterState.ePSFaint:
                        {

                            //>Setup list frame counter.
                            m_fFaintBeginFrame = m_fCurrentFrame;

                            //>Setup collider for prone position.
                            BoxCollider2D BCTemp = Instance.GetComponent<BoxCollider2D>();
                            BCTemp.center = new Vector2(0.0625f, -0.25f);
                            BCTemp.size = new Vector2(1.25f, 0.5f);



                        }
                        break;





                }//>Change animator state.




                //>Assign new state and framecount.
                m_PlayState = a_State;
                // m_fPrevStateFrame is the origin of every phase timer: attack startup, active and
                // recovery, jump prep and landing.
                m_fPrevStateFrame = m_fCurrentFrame;

                //>Resets attack detection if applicable.
                TurnOffHitDetection();


            }//>End of IF for valid state change.

            // The result is false only for an attack refused for lack of gauge.
            return true;
        }//>End of SETPLAYERSTATE()

        




        /// <summary>
        /// Horizontal sensitivity neutral threshold check.
        /// </summary>
        private void HorizontalDeadZoneCheck()
        {
            if (m_fXAxisInput < c_fDirectionInputDeadZone && m_fXAxisInput > -c_fDirectionInputDeadZone)
            {
                m_fXAxisInput = 0f;
            }

        }//>End of HORIZONTALDEADZONECHECK()



        /// <summary>
        /// Vertical sensitivity neutral threshold check.
        /// </summary>
        private void VerticalDeadZoneCheck()
        {
            if (m_fYAxisInput < c_fDirectionInputDeadZone && m_fYAxisInput > -c_fDirectionInputDeadZone)
            {
                m_fYAxisInput = 0f;
            }

        }//>End of VERTICALDEADZONECHECK()


        /// <summary>
        /// Begins falling: zeroes out upward velocity and resets y-adjust.
        /// </summary>
        protected void BeginFalling()
        {
            //>Prevent teetering normal/special attacks.
            if (rigidbody2D.velocity.y > 0)
            {
                // Cutting upward velocity stops an attack or guard that leaves the ground from
                // carrying the body higher. Jump serves as the general airborne state.
                rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
            }


            //>Reset possibly preset jump rate value.
            m_fYMaxJumpRatePreJump = 0f;

            //>State to jump.
            SetPlayerState(eCharacterState.ePSJump);
        }//>End of BEGINFALLING()



        /// <summary>
        /// Begins landing.
        /// </summary>
        protected void BeginLanding()
        {
            //>Reset possibly preset jump rate value.
            m_fYMaxJumpRatePreJump = 0f;


            // Every landing plays a step sound, which also resets the walking step timer.
            SetPlayerState(eCharacterState.ePSLanding);

            //>Play feet sound effects.
            PlayGroundedWalkSFX();

        }//>End of BEGINLANDING()


        /// <summary>
        /// Function to play ground step wav based on what character just landed on.
        /// </summary>
        protected void PlayGroundedWalkSFX()
        {
            //>Raycast beneath self for surface validation.
            RaycastHit2D hit = Physics2D.Raycast(transform.position, -transform.up, 2.0f, m_LMGroundDefine);

            // The ray is cast 2 units along the character's down axis against the ground layers.
            // With no hit the step timer is not reset, so walking retries every frame.
            if (hit)
            {
                switch (hit.transform.tag.ToString())
                {
                    case "Landscape":
                        {
                            //>Play on landscape's attached component.
                            hit.transform.GetComponent<Landscape>().PlayStepSFX();

                            // Ground tagged Landscape must carry a Landscape component to play its
                            // step sound.
                            m_fPrevFootSFXFrame = m_fCurrentFrame;
                            break;
                        }
                    // Landing on a character plays no sound but still resets the step timer.
                    case "Character":
                        {
                            //>When collision with a character is assumed as a stompable landscape.


                            m_fPrevFootSFXFrame = m_fCurrentFrame;

                            break;
                        }
                    default:
                        {
                            Debug.Log("Unexpected landing with " + hit.transform.name.ToString() + "   Tag: " + hit.transform.tag.ToString());
                        }
                        break;
                }

            }//>End of IF for valid raycast hit.

        }//>End of PLAYGROUNDEDWALKSFX()


        /// <summary>
        /// This function handles a "fail attack".  In its current iteration, this only applies when
        /// the user inputs a unique attack, but does not have the adequate elemental energy to use it.
        /// </summary>
        protected void EnergyFailAttackAttempt()
        {
            //>Eliminate regen.
            m_fPrevElementalAttackFrame = m_fCurrentFrame;
            // A refused attack empties the gauge and restarts the breather, so for 90 frames it
            // refills at only 2 per second.
            m_fElementGauge = 0f;


            // This stamp starts the black-to-white gauge fade in OnGUI.
            m_fPrevFrameElementExhaust = m_fCurrentFrame;
        }//>End of ENERGYFAILATTACKATTEMPT()


        /// <summary>
        /// Enters jump prep. The force itself is applied in FixedUpdate once ProcessJumpPrepState
        /// sets m_bLaunchJump after the prep frames.
        /// </summary>
        protected void BeginJump()
        {
            //>Launch into jump preparation mode,
            //>Then in FixedUpdate(), launch rigidbody to AddForce for jump.
            SetPlayerState(eCharacterState.ePSJumpPrep);

            //>Record how far upward input is held to determine slightly variable jump heights.
            if (m_fYAxisInput > c_fDirectionInputDeadZone)
            {
                // The up tilt at press time seeds the jump rate. Prep frames can raise it but
                // never lower it.
                m_fYMaxJumpRatePreJump = m_fYAxisInput;
            }
            else
            {
                m_fYMaxJumpRatePreJump = 0f;
            }


        }//>End of BEGINJUMP()




        /// <summary>
        /// Calculates how far to adjust rigidbody horizontal
        /// velocity based on grounded movement limitations.
        /// </summary>
        protected void CalculateGroundedHorizontalVelocity()
        {
            // Paralyze halves the walking cap to 8.25 and Mystify makes it 14.4375. The applied
            // force is scaled by the same factor.
            float fAilAdj = getGroundedAilmentSpeedMultiplier();

            // Zero input takes the right-hand branch and adds no force.
            if (m_fXAxisInput < 0.0f)
            {
                if (rigidbody2D.velocity.x > -(m_fMaxWalkingSpeed * fAilAdj))
                {
                    //>Force, adjusted by digital input, or analogue input from Player.
                    rigidbody2D.AddForce(new Vector2(m_fXAxisInput * m_fWalkingSpeedAccel * fAilAdj, 0f));

                    // Force is added only while under the cap in the input's direction, and
                    // velocity past the cap is clamped to it.
                    if (rigidbody2D.velocity.x < -(m_fMaxWalkingSpeed * fAilAdj))
                    {
                        rigidbody2D.velocity = new Vector2(-m_fMaxWalkingSpeed * fAilAdj, rigidbody2D.velocity.y);
                    }
                }

            }
            else
            {
                if (rigidbody2D.velocity.x < m_fMaxWalkingSpeed * fAilAdj)
                {
                    //>Force, adjusted by digital input, or analogue input from Player.
                    rigidbody2D.AddForce(new Vector2(m_fXAxisInput * m_fWalkingSpeedAccel * fAilAdj, 0f));

                    if (rigidbody2D.velocity.x > m_fMaxWalkingSpeed * fAilAdj)
                    {
                        rigidbody2D.velocity = new Vector2(m_fMaxWalkingSpeed * fAilAdj, rigidbody2D.velocity.y);
                    }
                }
            }
            m_Animator.SetFloat("Horizontal Speed", Mathf.Abs(rigidbody2D.velocity.x));
        }//>End of CALCULATEGROUNDEDHORIZONTALVELOCIT()



        /// <summary>
        /// Gradually halts horizontal directional momentum in the midst of direction change or lack of input.
        /// </summary>
        protected void CalculateGroundedHaltingHorizontalVelocity()
        {

            // 10% of horizontal speed is kept per physics step, so 16.5 becomes 1.65, then 0.165.
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x * m_fGroundedHaltingMultiplier, rigidbody2D.velocity.y);
            m_Animator.SetFloat("Horizontal Speed", Mathf.Abs(rigidbody2D.velocity.x));
        }//>End of CALCULATEGROUNDEDHALTINGHORIZONTALVELOCITY()



        /// <summary>
        /// Calculates that horizontal directional halting process (-10% of current velocity, each frame) for
        /// injured state, which gets calculated until exit injury state/directions changed entirely.
        /// </summary>
        protected void CalculateInjuredHorizontalVelocity()
        {

            // After 10 steps about 35% remains (0.9^10).
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x * c_fInjuredHorizHaltingMultiplier, rigidbody2D.velocity.y);
            m_Animator.SetFloat("Horizontal Speed", Mathf.Abs(rigidbody2D.velocity.x));
        }//>End of CALCULATEINJUREDHORIZONTALVELOCITY()



        /// <summary>
        /// Calculates horizontal directional input for the airborne scenario.
        /// </summary>
        protected void CalculateAirHorizontalVelocity()
        {
            // Paralyze gives an air cap of 6.875 and Mystify 10.45.
            float fAilMultiplier = getAirAilmentSpeedMultiplier();

            if (m_fXAxisInput < 0.0f)
            {
                if (rigidbody2D.velocity.x > -(m_fMaxAirHorizontalSpeed * fAilMultiplier))
                {
                    //>Force, adjusted by digital input, or analogue input from Player.
                    rigidbody2D.AddForce(new Vector2(m_fXAxisInput * m_fAirHorizontalSpeedAccel * fAilMultiplier, 0f));

                    if (rigidbody2D.velocity.x < -(m_fMaxAirHorizontalSpeed * fAilMultiplier))
                    {
                        rigidbody2D.velocity = new Vector2(-m_fMaxAirHorizontalSpeed * fAilMultiplier, rigidbody2D.velocity.y);
                    }
                }

            }
            else
            {
                if (rigidbody2D.velocity.x < m_fMaxAirHorizontalSpeed * fAilMultiplier)
                {
                    //>Force, adjusted by digital input, or analogue input from Player.
                    rigidbody2D.AddForce(new Vector2(m_fXAxisInput * m_fAirHorizontalSpeedAccel * fAilMultiplier, 0f));

                    if (rigidbody2D.velocity.x > m_fMaxAirHorizontalSpeed * fAilMultiplier)
                    {
                        rigidbody2D.velocity = new Vector2(m_fMaxAirHorizontalSpeed * fAilMultiplier, rigidbody2D.velocity.y);
                    }
                }
            }

            m_Animator.SetFloat("Horizontal Speed", Mathf.Abs(rigidbody2D.velocity.x));
        }//>End of CALCULATEAIRHORIZONTALVELOCITY()







        /// <summary>
        /// Handles one collider overlapped by an active hit box. Only colliders tagged Character
        /// take damage, each at most once per attack through m_lstInjuredIDs, and never this
        /// character itself.
        /// </summary>
        protected void AttackContactWithCollider(Collider2D a_CollidedTarget, bool a_bElemental)
        {
            switch(a_CollidedTarget.gameObject.tag.ToString())
            {
                case "Character":
                    {
                        //>For invalid self collisions.  Transform components are different if
                        //>instance transforms are the same.
                        if (a_CollidedTarget.transform.GetInstanceID() != transform.GetInstanceID())
                        {
                            //>Also, prevent multiple injury infliction from a single attack.
                            if (m_lstInjuredIDs.IndexOf(a_CollidedTarget.transform.GetInstanceID()) == -1)
                            {
                                // Elemental hits use elemental attack power with the Mystify
                                // multiplier; physical hits use attack power with the Burn
                                // multiplier.
                                if (a_bElemental)
                                {
                                    // The target processes the hit first, and its state is read
                                    // afterwards. A successful block leaves it in Guard, while an
                                    // unguarded hit moves it to Injured or Faint. So the flag is
                                    // true only for a block that held. When the call returns
                                    // false, && skips the state read.
                                    NotifyHitContact(
                                        a_CollidedTarget.GetComponent<CharacterBase>().AttemptInflictInjuryToMe(transform.position, m_sDamageData,
                                        m_fElementAtkPower * getElementalAttackAilmentMultiplier(), a_bElemental)
                                        && a_CollidedTarget.GetComponent<CharacterBase>().m_PlayState == eCharacterState.ePSGuard); //>Guarded only if still guarding.
                                }
                                else
                                {
                                    NotifyHitContact(
                                        a_CollidedTarget.GetComponent<CharacterBase>().AttemptInflictInjuryToMe(transform.position, m_sDamageData,
                                        m_fAttackPower * getPhysicalAttackAilmentMultiplier(), a_bElemental)
                                        && a_CollidedTarget.GetComponent<CharacterBase>().m_PlayState == eCharacterState.ePSGuard); //>Guarded only if still guarding.
                                }



                                //>Register ID in the expired list.
                                m_lstInjuredIDs.Add(a_CollidedTarget.transform.GetInstanceID());
                            }



                        }//>End of IF for NOT same instances.
                    }
                    break;

                case "Item Container":
                    {
                        Debug.Log("Need collision function for 'Item Container' in AttackContactWithCollider().");

                    }
                    break;

                default:
                    {
                        Debug.Log("CharacterBase - AttackContactWithCollider: Unknown type of collision.  Look into this.  Layer is " +
                            a_CollidedTarget.gameObject.layer.ToString() + ".  Name is " + a_CollidedTarget.gameObject.name.ToString());
                    }
                    break;

            }//>End of SwitchCase.


        }//>End of ATTACKCONTACTWITHCOLLIDER()




        #endregion






        #region FSM Functions

        /// <summary>
        /// FSM for idle state.
        /// </summary>
        protected void ProcessIdleState()
        {
            if (m_bGrounded)
            {
                if (m_bJumpInput) //>Launch into jump.
                {
                    BeginJump();
                }
                else if (m_bGuard)
                {
                    SetPlayerState(eCharacterState.ePSGuard);
                }
                else //>No jump input.
                {
                    // Walk is set first. ReadGroundedInput can replace it in the same frame with
                    // an attack, duck or special, and the later SetPlayerState wins.
                    if (CheckDirectionFacing())
                    {
                        SetPlayerState(eCharacterState.ePSWalk);
                    }



                    ReadGroundedInput();
                }


            }
            else //>Midair scenario.
            {
                // Losing the ground while idle goes to the airborne Jump state with no jump force.
                BeginFalling();

            }//>End of ELSE.


        }//>End of PROCESSIDLESTATE()


        /// <summary>
        /// FSM for moving states.
        /// </summary>
        protected void ProcessWalkingState()
        {

            if (m_bGrounded)
            {
                if (CheckDirectionFacing())
                {
                    if (m_bJumpInput) //>Launch into jump.
                    {
                        BeginJump();
                    }
                    else if (m_bGuard)
                    {
                        SetPlayerState(eCharacterState.ePSGuard);
                    }
                    else //>No jump input.
                    {
                        // A step sound plays every 5 frames of walking; each played step resets
                        // the timer.
                        if (m_fCurrentFrame >= m_fPrevFootSFXFrame + m_fWalkingSFXDelayFrames) //>Walking sounds
                        {
                            PlayGroundedWalkSFX();
                        }



                        ReadGroundedInput();
                    }

                }
                else
                {
                    // Releasing the direction drops to Idle, and the same frame can still start a
                    // grounded action.
                    SetPlayerState(eCharacterState.ePSIdle);

                    ReadGroundedInput();
                }


            }
            else //>Midair scenario.
            {
                BeginFalling();
            }


        }//>End of PROCESSWALKINGSTATE()


        /// <summary>
        /// FSM for guard state, draining elemental energy while guarding.
        /// </summary>
        protected void ProcessGuardState()
        {
            if (m_bGrounded)
            {
                // Guard holds while the button is held or while the block stun window from
                // AttemptInflictInjuryToMe is open. So a blocked hit keeps the guard up after
                // release.
                if (m_bGuard || m_fCurrentFrame <= m_fPrevFrameInjuryInflicted + m_fStunValue) //>Stay while applicable.
                {
                    // At 20 per second, a full gauge of 100 lasts 5 seconds of guarding. The drain
                    // is not clamped, so the gauge can end slightly below zero.
                    m_fElementGauge -= m_fGuardElementConsumptionPerSec * Time.deltaTime;
                    // Stamping this frame keeps the breather running, so after guarding the gauge
                    // refills at the slow rate for 90 frames.
                    m_fPrevElementalAttackFrame = m_fCurrentFrame;

                    // On empty, the guard input is dropped. With a direction held the state stays
                    // Guard for this frame, and ReadGroundedInput can still start an action.
                    if (m_fElementGauge <= 0)
                    {
                        m_Animator.SetBool("Guarding", false);
                        m_bGuard = false;

                        if (!CheckDirectionFacing())
                        {
                            SetPlayerState(eCharacterState.ePSIdle);
                        }


                        ReadGroundedInput();
                    }

                }
                else //>Transition out.
                {
                    // The stun window is cleared only when one was opened.
                    if (m_fPrevFrameInjuryInflicted > 0f)
                    {
                        m_fPrevFrameInjuryInflicted = -1f;
                        m_fStunValue = 0f;
                    }


                    if (m_bJumpInput) //>Launch into jump.
                    {
                        BeginJump();
                    }
                    else //>No jump input.
                    {
                        if (!CheckDirectionFacing())
                        {
                            SetPlayerState(eCharacterState.ePSIdle);
                        }


                        ReadGroundedInput();
                    }
                }

            }
            else
            {
                BeginFalling();
            }


        }//>End of PROCESSGUARDSTATE()




        /// <summary>
        /// FSM for ducking state.
        /// </summary>
        protected void ProcessDuckState()
        {
            if (m_bGrounded)
            {
                // Facing can turn while ducking, but FixedUpdate halts horizontal movement in this
                // state.
                CheckDirectionFacing(); //>Possibly capable of moving while ducking.

                if (m_bJumpInput) //>Launch into jump.
                {
                    BeginJump();
                }
                else if (m_bGuard)
                {
                    SetPlayerState(eCharacterState.ePSGuard);
                }
                else //>No jump input.
                {

                    // Releasing down past the dead zone leaves ducking for walk or idle;
                    // ReadGroundedInput after it can still start any grounded action.
                    if (m_fYAxisInput > -c_fDirectionInputDeadZone) //>Move with x-axis input, or idle
                    {
                        if (Mathf.Abs(m_fXAxisInput) >= c_fDirectionInputDeadZone)
                        {
                            SetPlayerState(eCharacterState.ePSWalk);
                        }
                        else
                        {
                            SetPlayerState(eCharacterState.ePSIdle);
                        }

                    }



                    ReadGroundedInput();
                }


            }
            else //>Midair scenario.
            {
                BeginFalling();

            }


        }//>End of PROCESSDUCKSTATE()




        /// <summary>
        /// FSM for jump prep state.
        /// </summary>
        protected void ProcessJumpPrepState()
        {
            if (m_bGrounded)
            {
                CheckDirectionFacing(); //>Possibility of changing direction while transitioning to air state.


                // The launch flag is set after 3 prep frames and consumed by FixedUpdate. Losing
                // the ground first cancels the jump through BeginFalling.
                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountJumpPrep) //>Launch from ground.
                {
                    m_bLaunchJump = true;
                }
                else //>Track until launch input for scenario where player lands, where they did not release up of first jump input.
                {
                    // Keeps the highest up tilt seen during prep.
                    if (m_fYAxisInput >= c_fDirectionInputDeadZone)
                    {
                        if (m_fYAxisInput > m_fYMaxJumpRatePreJump)
                        {
                            m_fYMaxJumpRatePreJump = m_fYAxisInput;
                        }
                    }
                }






            }
            else //>Midair scenario.
            {
                BeginFalling();

            }


        }//>End of PROCESSJUMPPRESTATE()




        /// <summary>
        /// FSM for jump state.
        /// </summary>
        protected void ProcessJumpState()
        {

            // Jump lasts until ground contact, whatever the vertical velocity.
            if (m_bGrounded) //>Landing
            {
                BeginLanding();
            }
            else //>Still airborne.
            {
                CheckDirectionFacing(); //>For changing directions while midair.

                ReadAiredInput();
            }

        }//>End of PROCESSJUMPSTATE()




        /// <summary>
        /// FSM for Injured state.
        /// </summary>
        protected void ProcessInjureState()
        {
            // Injury ends on the first frame past window start plus the accumulated stun.
            if (m_fCurrentFrame > m_fPrevFrameInjuryInflicted + m_fStunValue)
            {

                //>Turn off Injured animation.
                m_Animator.SetBool ("Injured", false);


                //>Stop impulse and reset counter.
                m_fStunValue = 0;
                m_fPrevFrameInjuryInflicted = -1;


                // Grounded recovery goes through Jump, so the next update's ground check routes
                // into Landing.
                if (m_bGrounded)
                {
                    BeginFalling(); //>Reset motion to settle between falling and landing force.
                }
                else if (m_bJumpInput) //>Launch into jump.
                {
                    BeginJump();
                }
                else if (m_bGuard)
                {
                    SetPlayerState(eCharacterState.ePSGuard);
                }
                else //>No mid-air jump input.
                {
                    // Idle and then Walk can both be set in one frame, each restarting the state
                    // timer.
                    SetPlayerState(eCharacterState.ePSIdle);


                    if (CheckDirectionFacing()) //>Brings out into walking state by default.
                    {
                        SetPlayerState(eCharacterState.ePSWalk);
                    }


                    ReadGroundedInput();
                }


            }
            else //>Stilll taking action by force.
            {
                //>Turn on animator.
                m_Animator.SetBool("Injured", true);

            }


        }//>End of PROCESSINJUREDSTATE()






        /// <summary>
        /// FSM for standing attack.
        /// </summary>
        protected void ProcessStandAttackState()
        {

            if (m_bGrounded)
            {
                //>No direction facing confirmation and adjusting.

                if(m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountStandAttackStartUp) //>Expire frames in start-up lag.
                {

                    // With startup S, active A and recovery R counted from the entry frame (stand
                    // attack 4, 5, 6), frames 4 to 9 after entry are active. That is A + 1 frames,
                    // since both bounds are inclusive. Detection switches off from frame 10 and
                    // the state ends on frame 16.
                    if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountStandAttackStartUp + m_fFrameCountStandAttackActive)
                    {
                        //>Turn off detection at this point.
                        TurnOffHitDetection();

                        //>Additional frames for just being in the standing attack state.
                        if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountStandAttackStartUp + m_fFrameCountStandAttackActive + m_fFrameCountStandAttackRecovery)
                        {

                            if (CheckDirectionFacing())
                            {
                                SetPlayerState(eCharacterState.ePSWalk);
                            }
                            else
                            {
                                SetPlayerState(eCharacterState.ePSIdle);
                            }



                            //>Check for mid-attack conversions.
                            ReadGroundedInput();
                        }


                    }
                    else //>Enable hit detection and do damage to hit targets.
                    {
                        // TurnOffHitDetection clears m_bAttackEnabled on every state change. So
                        // the sound, cost and counter run once per attack, although this branch
                        // runs on every active frame.
                        if (!m_bAttackEnabled) //>Setup attack data only once per attack.
                        {
                            //>Play attack sound.
                            GetComponent<AudioSource>().clip = m_SFXStandAttack;
                            GetComponent<AudioSource>().Play();

                            //>Assign attack properties to attack data structure.
                            m_sDamageData = m_sDStandAttack;

                            //>Position the attack check area based on struct values.
                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;



                            //>Cut elemental gauge from character.  Could be either a forceful or a failed attempt for standard
                            //>Attack.
                            m_fElementGauge -= m_fEleCostStandAttack;
                            m_iNumAttacksPerformed++;


                            //>Activate only once per attack.
                            m_bAttackEnabled = true;


                        }//>End of IF for single instance of setup.



                        //>Damage detection for hitboxes.
                        Collider2D[] colliders;
                        // The box corners are the hit box center minus and plus half the width and
                        // height. The stand attack's 0.5625 by 0.1875 box spans ±0.28125 by
                        // ±0.09375 around m_THitBoxDetection.
                        colliders = Physics2D.OverlapAreaAll(
                            new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight/2),    //>Bottom left of box.
                            new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight/2),    //>Top right of box.
                            m_LMHitLayer);  //>Attackable objects.

                        if (colliders != null)
                        {

                            for (int i = 0; i < colliders.Length; i++)
                            {
                                // False selects the physical damage path in
                                // AttackContactWithCollider.
                                AttackContactWithCollider(colliders[i], false);
                            }

                        }


                    }//>End of ENABLEATTACK ELSE.


                }//>End of IF for valid attack frame positioning.





            }//>End of IF for GROUNDED.
            else
            {
                // Losing the ground at any phase abandons the attack for the airborne Jump state.
                BeginFalling();
            }

        }//>End of PROCESSSTANDATTACKSTATE()




        /// <summary>
        /// FSM for ducking attack.
        /// </summary>
        protected void ProcessDuckAttackState()
        {
           
            if (m_bGrounded)
            {
                //>No direction facing confirmation and adjusting.

                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountDuckAttackStartUp) //>Expire frames in start-up lag.
                {

                    // Same timeline with 8, 6, 10: active on frames 8 to 14 after entry, and the
                    // state ends on frame 25.
                    if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountDuckAttackStartUp + m_fFrameCountDuckAttackActive)
                    {
                        //>Turn off detection at this point.
                        TurnOffHitDetection();

                        //>Additional frames for just being in the ducking attack state.
                        if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountDuckAttackStartUp + m_fFrameCountDuckAttackActive + m_fFrameCountDuckAttackRecovery)
                        {


                            if (CheckDirectionFacing())
                            {
                                SetPlayerState(eCharacterState.ePSWalk);
                            }
                            else
                            {
                                SetPlayerState(eCharacterState.ePSIdle);
                            }



                            //>Check for mid-attack conversions.
                            ReadGroundedInput();
                        }

                    }
                    else //>Enable hit detection and do damage to hit targets.
                    {
                        if (!m_bAttackEnabled) //>Setup attack data only once per attack.
                        {
                            //>Play attack sound.
                            GetComponent<AudioSource>().clip = m_SFXDuckAttack;
                            GetComponent<AudioSource>().Play();


                            //>Assign attack properties to attack data structure.
                            m_sDamageData = m_sDDuckAttack;

                            //>Position the attack check area based on struct values.
                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;


                            //>Cut elemental gauge from character.  Could be either a forceful or a failed attempt for duck
                            //>Attack.
                            m_fElementGauge -= m_fEleCostDuckAttack;
                            m_iNumAttacksPerformed++;

                            //>Activate only once per attack.
                            m_bAttackEnabled = true;


                        }//>End of IF for single instance of setup.



                        //>Damage detection for hitboxes.
                        Collider2D[] colliders;
                        colliders = Physics2D.OverlapAreaAll(
                            new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight/2),    //>Bottom left of box.
                            new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight/2),    //>Top right of box.
                            m_LMHitLayer);  //>Attackable objects.

                        if (colliders != null)
                        {

                            for (int i = 0; i < colliders.Length; i++)
                            {
                                AttackContactWithCollider(colliders[i], false);
                            }

                        }


                    }//>End of ENABLEATTACK ELSE.


                }//>End of IF for valid attack frame positioning.






            }//>End of IF for GROUNDED.
            else
            {
                BeginFalling();
            }
        }//>End of PROCESSDUCKATTACKSTATE()




        protected void ProcessUpAttackState()
        {
           
           if (m_bGrounded)
            {

                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountUpAttackStartUp) //>Expire frames in start-up lag.
                {

                    // Same timeline with 4, 18, 7: active on frames 4 to 22 after entry, and the
                    // state ends on frame 30.
                    if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountUpAttackStartUp + m_fFrameCountUpAttackActive)
                    {
                        //>Turn off detection at this point.
                        TurnOffHitDetection();

                        //>Additional frames for just being in the up attack state.
                        if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountUpAttackStartUp + m_fFrameCountUpAttackActive + m_fFrameCountUpAttackRecovery)
                        {

                         
                            if (CheckDirectionFacing())
                            {
                                SetPlayerState(eCharacterState.ePSWalk);
                            }
                            else
                            {
                                SetPlayerState(eCharacterState.ePSIdle);
                            }



                            //>Check for mid-attack conversions.
                            ReadGroundedInput();
                        }

                    }
                    else //>Enable hit detection and do damage to hit targets.
                    {
                        if (!m_bAttackEnabled) //>Setup attack data only once per attack.
                        {
                            //>Play attack sound.
                            GetComponent<AudioSource>().clip = m_SFXUpAttack;
                            GetComponent<AudioSource>().Play();


                            //>Assign attack properties to attack data structure.
                            m_sDamageData = m_sDUpAttack;

                            //>Position the attack check area based on struct values.
                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;


                            //>Cut elemental gauge from character.  Could be either a forceful or a failed attempt for up
                            //>Attack.
                            m_fElementGauge -= m_fEleCostUpAttack;
                            m_iNumAttacksPerformed++;

                            //>Activate only once per attack.
                            m_bAttackEnabled = true;


                        }//>End of IF for single instance of setup.


                        //>Damage detection for hitboxes.
                        Collider2D[] colliders;
                        colliders = Physics2D.OverlapAreaAll(
                            new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight / 2),    //>Bottom left of box.
                            new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight / 2),    //>Top right of box.
                            m_LMHitLayer);  //>Attackable objects.

                        if (colliders != null)
                        {

                            for (int i = 0; i < colliders.Length; i++)
                            {
                                AttackContactWithCollider(colliders[i], false);
                            }

                        }


                    }//>End of ENABLEATTACK ELSE.


                }//>End of IF for valid attack frame positioning.


            }//>End of IF for GROUNDED.
            else
            {
                BeginFalling();
            }

        }//>End of PROCESSUPATTACKSTATE()




        /// <summary>
        /// FSM for aerial attack.
        /// </summary>
        protected void ProcessJumpAttackState()
        {
 
            // Touching ground during any phase of the jump attack cuts it short into Landing.
            if (m_bGrounded) //>Conversion end of aired attack, assumes attack did not end on the ground naturally.
            {
                BeginLanding();
            }
            else
            {
                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountJumpAttackStartUp) //>Wait for start-up frames.
                {

                    // Same timeline with 8, 3, 12: active on frames 8 to 11 after entry, and the
                    // state ends on frame 24 unless the character lands first.
                    if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountJumpAttackStartUp + m_fFrameCountJumpAttackActive)
                    {
                        //>Turn off detection at this point.
                        TurnOffHitDetection();

                        //>Additional frames for just being in the jumping attack state.
                        if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountJumpAttackStartUp + m_fFrameCountJumpAttackActive + m_fFrameCountJumpAttackRecovery)
                        {
                            // After recovery, a fresh press chains another jump attack or special;
                            // without one the state returns to Jump.
                            CheckDirectionFacing();
                            ReadAiredInput();
                        }

                    }
                    else //>Enable hit detection and do damage to hit targets.
                    {
                        if (!m_bAttackEnabled) //>Setup attack data only once per attack.
                        {
                            //>Play attack sound.
                            GetComponent<AudioSource>().clip = m_SFXJumpAttack;
                            GetComponent<AudioSource>().Play();


                            //>Assign attack properties to attack data structure.
                            m_sDamageData = m_sDJumpAttack;


                            //>Position the attack check area based on struct values.
                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;


                            //>Cut elemental gauge from character.  Could be either a forceful or a failed attempt for jump
                            //>Attack.
                            m_fElementGauge -= m_fEleCostJumpAttack;
                            m_iNumAttacksPerformed++;

                            //>Activate only once per attack.
                            m_bAttackEnabled = true;


                        }//>End of IF for single instance of setup.



                        //>Damage detection for hitboxes.
                        Collider2D[] colliders;
                        colliders = Physics2D.OverlapAreaAll(
                            new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight / 2),    //>Bottom left of box.
                            new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight / 2),    //>Top right of box.
                            m_LMHitLayer);  //>Attackable objects.

                        if (colliders != null)
                        {
                            for (int i = 0; i < colliders.Length; i++)
                            {
                                AttackContactWithCollider(colliders[i], false);
                            }

                        }


                    }//>End of ENABLEATTACK ELSE.


                }//>End of IF for valid attack frame positioning.

            }



        }//>End of PROCESSJUMPATTACKSTATE()




        /// <summary>
        /// FSM for Standing Special state.
        /// Uses elemental gauge.
        /// </summary>
        protected virtual void ProcessStandSpecialState()
        {
            if (m_bGrounded)
            {
                //>No direction facing confirmation and adjusting.

                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp) //>Expire frames in start-up lag.
                {

                    // Same timeline with 3, 6, 4: active on frames 3 to 9, and the state ends on
                    // frame 14.
                    if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp + m_fFrameCountStandSpecialActive)
                    {
                        //>Turn off detection at this point.
                        TurnOffHitDetection();

                        //>Additional frames for just being in the standing special state.
                        if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp + m_fFrameCountStandSpecialActive + m_fFrameCountStandSpecialRecovery)
                        {


                            if (CheckDirectionFacing())
                            {
                                SetPlayerState(eCharacterState.ePSWalk);
                            }
                            else
                            {
                                SetPlayerState(eCharacterState.ePSIdle);
                            }



                            //>Check for mid-attack conversions.
                            ReadGroundedInput();
                        }

                    }
                    else //>Enable hit detection and do damage to hit targets.
                    {
                        if (!m_bAttackEnabled) //>Setup attack data only once per attack.
                        {

                            //>Assign attack properties to attack data structure.
                            m_sDamageData = m_sDStandSpecial;

                            //>Position the attack check area based on struct values.
                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;



                            //>Cut elemental gauge from character.
                            m_fElementGauge -= m_fEleCostStandSpecial;
                            // Unlike normal attacks, a special restarts the breather, so full-rate
                            // regeneration waits 90 frames after it.
                            m_fPrevElementalAttackFrame = m_fCurrentFrame;
                            m_iNumAttacksPerformed++;

                            //>Activate only once per attack.
                            m_bAttackEnabled = true;


                        }//>End of IF for single instance of setup.


                        //>Damage detection for hitboxes.
                        Collider2D[] colliders;
                        colliders = Physics2D.OverlapAreaAll(
                            new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight / 2),    //>Bottom left of box.
                            new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight / 2),    //>Top right of box.
                            m_LMHitLayer);  //>Attackable objects.

                        if (colliders != null)
                        {
                            for (int i = 0; i < colliders.Length; i++)
                            {
                                // Specials pass true, so damage uses elemental attack power, the
                                // Mystify multiplier and the target's elemental defence.
                                AttackContactWithCollider(colliders[i], true);
                            }

                        }


                    }//>End of ENABLEATTACK ELSE.


                }//>End of IF for valid attack frame positioning.





            }//>End of IF for GROUNDED.
            else
            {
                BeginFalling();
            }

        }//>End of PROCESSSTANDSPECIALSTATE()


        
   




        /// <summary>
        /// Virtual FSM for Ducking Special state.
        /// Uses elemental gauge.
        /// Not to be inherited except in specific cases for unique values.
        /// </summary>
        protected virtual void ProcessDuckingSpecialState()
        {
            if (m_bGrounded)
            {
                //>No direction facing confirmation and adjusting.

                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp) //>Expire frames in start-up lag.
                {

                    // Same timeline with 10, 26, 3: active on frames 10 to 36, and the state ends
                    // on frame 40.
                    if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp + m_fFrameCountDuckSpecialActive)
                    {
                        //>Turn off detection at this point.
                        TurnOffHitDetection();

                        //>Additional frames for just being in the ducking special state.
                        if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp + m_fFrameCountDuckSpecialActive + m_fFrameCountDuckSpecialRecovery)
                        {

                            if (CheckDirectionFacing())
                            {
                                SetPlayerState(eCharacterState.ePSWalk);
                            }
                            else
                            {
                                SetPlayerState(eCharacterState.ePSIdle);
                            }


                            //>Check for mid-attack conversions.
                            ReadGroundedInput();
                        }

                    }
                    else //>Enable hit detection and do damage to hit targets.
                    {
                        if (!m_bAttackEnabled) //>Setup attack data only once per attack.
                        {

                            //>Assign attack properties to attack data structure.
                            m_sDamageData = m_sDDuckSpecial;

                            //>Position the attack check area based on struct values.
                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;



                            //>Cut elemental gauge from character.

                            m_fElementGauge -= m_fEleCostDuckSpecial;
                            m_fPrevElementalAttackFrame = m_fCurrentFrame;
                            m_iNumAttacksPerformed++;

                            //>Activate only once per attack.
                            m_bAttackEnabled = true;


                        }//>End of IF for single instance of setup.


                        //>Damage detection for hitboxes.
                        Collider2D[] colliders;
                        colliders = Physics2D.OverlapAreaAll(
                            new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight / 2),    //>Bottom left of box.
                            new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight / 2),    //>Top right of box.
                            m_LMHitLayer);  //>Attackable objects.

                        if (colliders != null)
                        {
                           
                            for (int i = 0; i < colliders.Length; i++)
                            {
                                AttackContactWithCollider(colliders[i], true);
                            }

                        }


                    }//>End of ENABLEATTACK ELSE.


                }//>End of IF for valid attack frame positioning.





            }//>End of IF for GROUNDED.
            else
            {
                BeginFalling();
            }

        }//>End of PROCESSDUCKINGSPECIALSTATE()


        





        /// <summary>
        /// Virtual FSM for Up Special state.
        /// Uses elemental gauge.
        /// Not to be inherited except in specific cases for unique values.
        /// </summary>
        protected virtual void ProcessUpSpecialState()
        {
            if (m_bGrounded)
            {
                //>No direction facing confirmation and adjusting.

                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp) //>Expire frames in start-up lag.
                {

                    // Same timeline with 7, 48, 5: active on frames 7 to 55, and the state ends on
                    // frame 61.
                    if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + m_fFrameCountUpSpecialActive)
                    {
                        //>Turn off detection at this point.
                        TurnOffHitDetection();

                        //>Additional frames for just being in the up special state.
                        if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + m_fFrameCountUpSpecialActive + m_fFrameCountUpSpecialRecovery)
                        {

                            if (CheckDirectionFacing())
                            {
                                SetPlayerState(eCharacterState.ePSWalk);
                            }
                            else
                            {
                                SetPlayerState(eCharacterState.ePSIdle);
                            }



                            //>Check for mid-attack conversions.
                            ReadGroundedInput();
                        }

                    }
                    else //>Enable hit detection and do damage to hit targets.
                    {
                        if (!m_bAttackEnabled) //>Setup attack data only once per attack.
                        {
                            //>Assign attack properties to attack data structure.
                            m_sDamageData = m_sDUpSpecial;

                            //>Position the attack check area based on struct values.
                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;

                            //>Cut elemental gauge from character.
                            m_fElementGauge -= m_fEleCostUpSpecial;
                            m_fPrevElementalAttackFrame = m_fCurrentFrame;
                            m_iNumAttacksPerformed++;


                            //>Activate only once per attack.
                            m_bAttackEnabled = true;

                        }//>End of IF for single instance of setup.


                        //>Damage detection for hitboxes.
                        Collider2D[] colliders;
                        colliders = Physics2D.OverlapAreaAll(
                            new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight / 2),    //>Bottom left of box.
                            new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight / 2),    //>Top right of box.
                            m_LMHitLayer);  //>Attackable objects.

                        if (colliders != null)
                        {

                            for (int i = 0; i < colliders.Length; i++)
                            {
                                AttackContactWithCollider(colliders[i], true);
                            }

                        }


                    }//>End of ENABLEATTACK ELSE.


                }//>End of IF for valid attack frame positioning.





            }//>End of IF for GROUNDED.
            else
            {
                BeginFalling();
            }

        }//>End of PROCESSUPSPECIALSTATE()




        /// <summary>
        /// FSM for jumping Special state.
        /// Uses elemental gauge.
        /// Not to be inherited except in specific cases for unique values.
        /// </summary>
        protected virtual void ProcessJumpSpecialState()
        {
            if (m_bGrounded) //>Conversion end of aired attack, assumes attack did not end on the ground naturally.
            {
                BeginLanding();
            }
            else//>No direction facing confirmation and adjusting.
            {
                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp) //>Expire frames in start-up lag.
                {

                    // Same timeline with 4, 7, 5: active on frames 4 to 11, and the state ends on
                    // frame 17 unless the character lands first.
                    if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp + m_fFrameCountJumpSpecialActive)
                    {
                        //>Turn off detection at this point.
                        TurnOffHitDetection();

                        //>Additional frames for just being in the jumping special state.
                        if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp + m_fFrameCountJumpSpecialActive + m_fFrameCountJumpSpecialRecovery)
                        {
                            CheckDirectionFacing();
                            ReadAiredInput(); //>Allow for attack/spec reversion.
                        }

                    }
                    else //>Enable hit detection and do damage to hit targets.
                    {
                        if (!m_bAttackEnabled) //>Setup attack data only once per attack.
                        {
                            //>Assign attack properties to attack data structure.
                            m_sDamageData = m_sDJumpSpecial;

                            //>Position the attack check area based on struct values.
                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;


                            //>Cut elemental gauge from character.
                            m_fElementGauge -= m_fEleCostJumpSpecial;
                            m_fPrevElementalAttackFrame = m_fCurrentFrame;
                            m_iNumAttacksPerformed++;

                            //>Activate only once per attack.
                            m_bAttackEnabled = true;


                        }//>End of IF for single instance of setup.


                        //>Damage detection for hitboxes.
                        Collider2D[] colliders;
                        colliders = Physics2D.OverlapAreaAll(
                            new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight / 2),    //>Bottom left of box.
                            new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight / 2),    //>Top right of box.
                            m_LMHitLayer);  //>Attackable objects.

                        if (colliders != null)
                        {

                            for (int i = 0; i < colliders.Length; i++)
                            {
                                AttackContactWithCollider(colliders[i], true);
                            }

                        }


                    }//>End of ENABLEATTACK ELSE.


                }//>End of IF for valid attack frame positioning.





            }//>End of IF for GROUNDED.


        }//>End of PROCESSJUMPSPECIALSTATE()




        /// <summary>
        /// FSM for Faint state.
        /// </summary>
        protected void ProcessFaintState()
        {

            //>Very similar to injured, but falls from gravity and surrenders all momentum of direction and power.

            m_Animator.SetBool("Fainted", true);

            // The sprite darkens from white toward black, reaching at most a lerp of 0.75 (grey
            // 0.25). The last colour set remains after the 24 frames.
            if (m_fCurrentFrame < m_fFaintBeginFrame + c_fFaintingProcessFrameCount)
            {

                gameObject.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, Color.black, ((m_fCurrentFrame - m_fFaintBeginFrame)/ c_fFaintingProcessFrameCount) * c_fFaintingFadingLerpMultiplier
                   );
            }

            //>Call via collision function from game class for "K.O." declaration.


        }//>End of PROCESSFAINTSTATE()




        /// <summary>
        /// FSM for landing processing.
        /// </summary>
        protected void ProcessLandingState()
        {
            // The direction check runs every landing frame, so facing can turn while the landing
            // counts down.
            CheckDirectionFacing(); //>Possibly capable of readjusting direction after landing.


            // After 3 frames the character jumps if the button is pressed, otherwise walks or
            // idles. No ground check is made here.
            if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountLanding)
            {
                if (m_bJumpInput) //>Launch into jump.
                {
                    BeginJump();
                }
                else if (CheckDirectionFacing()) //>Transition into character's facing direction.
                {
                    SetPlayerState(eCharacterState.ePSWalk);
                }
                else
                {
                    SetPlayerState(eCharacterState.ePSIdle);
                }
            }


        }//>End of PROCESSLANDINGSTATE()


        #endregion





        /// <summary>
        /// Interface for game manager/match controller to use to assign faint to this character instance.
        /// </summary>
        public void SetCharacterToFainted()
        {
            // This does nothing when already fainted, so the faint timer is not restarted.
            SetPlayerState(eCharacterState.ePSFaint);

        }//>End of SETCHARACTERTOFAINTED()



        /// <summary>
        /// Force fainting state regardless of time, mainly used for hidden KO process
        /// of both players without standing to watch one of the two fall.
        /// </summary>
        public void ForceCharacterFaint()
        {
            SetPlayerState(eCharacterState.ePSFaint);
            // Zeroing the begin frame after the state change makes IsCharacterFullyFainted true as
            // soon as the frame count is past 24. It applies even when the character was already
            // fainted.
            m_fFaintBeginFrame = 0;
        }


        /// <summary>
        /// Interface for game manager/match controller to call attempts
        /// at Q&A on the fainting status, as this takes some time.
        /// </summary>
        /// <returns></returns>
        public virtual bool IsCharacterFullyFainted()
        {
            if (m_PlayState == eCharacterState.ePSFaint)
            {
                // Fully fainted means 24 frames have passed since m_fFaintBeginFrame.
                if (m_fCurrentFrame >= m_fFaintBeginFrame + c_fFaintingProcessFrameCount) //>Marked to be fainted anims finished.
                {
                    return true;
                }
            }

            return false;
        }//>End of ISCHARACTERFULLYFAINTED()




        #region Ailment Checks

        /// <summary>
        /// This is the function to process ailment application and other logic including resistance for attempting to apply an ailment.
        /// </summary>
        /// <param name="a_Ailment"></param>
        /// <returns></returns>
        protected virtual bool AttemptApplyAilment(ProjectileBase.eAilment a_Ailment)
        {
            // NA always succeeds and clears the start tick.
            if (a_Ailment == ProjectileBase.eAilment.eAilNA) //>Straight up cease of negative status condition from own results.
            {
                m_AilmentStatus = a_Ailment;
                m_fAilmentBeginTick = 0.0f;
                return true;
            }
            else
            {
                // With nothing active, any ailment is taken and timed from this frame.
                if (m_AilmentStatus == ProjectileBase.eAilment.eAilNA) //>Any ailment if NA.
                {
                    //>Apply any penalties here.
                    m_AilmentStatus = a_Ailment;
                    m_fAilmentBeginTick = m_fCurrentFrame;
                    return true;
                }
                else
                {
                    // With another ailment active, only Dizzy can replace it, and an active Dizzy
                    // is not refreshed.
                    if (a_Ailment == ProjectileBase.eAilment.eAilDizzy)
                    {
                        //>Don't refresh ailment if the same kind.
                        if (m_AilmentStatus != ProjectileBase.eAilment.eAilDizzy)
                        {
                            //>Ailment resistance, applies ailment (hard override).
                            m_AilmentStatus = a_Ailment;
                            m_fAilmentBeginTick = m_fCurrentFrame;
                            return true;
                        }

                        //>No time flux.
                        return false;

                    }
                    else
                    {
                        //>While another ailment is active, a new non-dizzy ailment is blocked.
                        return false;
                    }

                }
            }


        }//>End of ATTEMPTAPPLYAILMENT()

        


        /// <summary>
        /// Function for elemental gauge processes like recharges.
        /// </summary>
        protected void ElementalGaugeUpdate()
        {
            //>Passive, linear recovery of elemental gauge.
            if (m_PlayState == eCharacterState.ePSIdle || m_PlayState == eCharacterState.ePSDuck || m_PlayState == eCharacterState.ePSInjured
                || m_PlayState == eCharacterState.ePSJump || m_PlayState == eCharacterState.ePSJumpPrep || m_PlayState == eCharacterState.ePSWalk
                || m_PlayState == eCharacterState.ePSLanding)
            {
                //>Only regenerate fully if we are not in a breather period.
                if (m_fCurrentFrame > m_fPrevElementalAttackFrame + m_fElementGaugeBreatherLength)
                {
                    // Regeneration runs only in the listed calm states, never during guard,
                    // attacks or faint. The full rate is 12.5 per second, or 3.125 with Slump.
                    m_fElementGauge += m_fFullElementRegenPerSec * Time.deltaTime * getElementalGaugeRecoveryAilmentMultiplier();
                }
                else
                {
                    // Within 90 frames of an elemental action the rate is 2 per second, or 0.5
                    // with Slump.
                    m_fElementGauge += m_fBreatherElementRegenPerSec * Time.deltaTime * getElementalGaugeRecoveryAilmentMultiplier();
                }

                //>Cap regeneration if gauge exceeds max.
                if (m_fElementGauge > m_fMaxElement)
                {
                    // Only the upper bound is enforced here.
                    m_fElementGauge = m_fMaxElement;
                }

            }



        }//>End of ELEMENTALGAUGEUPDATE()



        /// <summary>
        /// Handles ailment processes.
        /// </summary>
        protected void AilmentUpdate()
        {
            //>Default dizzy regen.
            if (m_AilmentStatus != ProjectileBase.eAilment.eAilDizzy)
            {
                // Outside Dizzy, the dizzy value decays at 7.5 per second, so 250 takes about 33
                // seconds to clear.
                m_fDizzyValue -= m_fDizzyRegenPerSec * Time.deltaTime;

                if (m_fDizzyValue < 0)
                {
                    m_fDizzyValue = 0;
                }
            }


            // Expiry calls AttemptApplyAilment with NA, which always succeeds and clears the start
            // tick.
            switch (m_AilmentStatus)
            {
                //>For clean process, idle check.
                case ProjectileBase.eAilment.eAilNA:
                    {
                    }
                    break;


                //>Processed for expiry and assigning.
                case ProjectileBase.eAilment.eAilParlyze:
                    {
                        // Timed ailments end 300 rendered frames after their start tick.
                        if (m_fCurrentFrame >= m_fAilmentBeginTick + c_fAilmentParalyzeLength)
                        {
                            AttemptApplyAilment(ProjectileBase.eAilment.eAilNA);
                        }

                    }
                    break;
                // Burn adds 0.025 per second to the health percentage, 0.125 over its full run.
                case ProjectileBase.eAilment.eAilBurn:
                    {
                        //>Residual injury over time.
                        m_fHealth += c_fAilmentBurnResidualDamagePerSec * Time.deltaTime;

                        if (m_fCurrentFrame >= m_fAilmentBeginTick + c_fAilmentBurnLength)
                        {
                            AttemptApplyAilment(ProjectileBase.eAilment.eAilNA);
                        }
                    }
                    break;
                case ProjectileBase.eAilment.eAilMystify:
                    {

                        if (m_fCurrentFrame >= m_fAilmentBeginTick + c_fAilmentMystifyLength)
                        {
                            AttemptApplyAilment(ProjectileBase.eAilment.eAilNA);
                        }
                    }
                    break;
                case ProjectileBase.eAilment.eAilSlump:
                    {
                        if (m_fCurrentFrame >= m_fAilmentBeginTick + c_fAilmentSlumpLength)
                        {
                            AttemptApplyAilment(ProjectileBase.eAilment.eAilNA);
                        }
                    }
                    break;
                case ProjectileBase.eAilment.eAilPoison:
                    {
                        //>Residual injury every frame.
                        m_fHealth += c_fAilmentPoisonResidualDamagePerSec;



                        if (m_fCurrentFrame >= m_fAilmentBeginTick + c_fAilmentPoisonLength)
                        {
                            AttemptApplyAilment(ProjectileBase.eAilment.eAilNA);
                        }
                    }
                    break;
                case ProjectileBase.eAilment.eAilBurden:
                    {
                        if (m_fCurrentFrame >= m_fAilmentBeginTick + c_fAilmentBurdenLength)
                        {
                            AttemptApplyAilment(ProjectileBase.eAilment.eAilNA);
                        }
                    }
                    break;
                case ProjectileBase.eAilment.eAilDizzy:
                    {
                        // While Dizzy, the value drains 50 per second. Each attack, special or
                        // jump press removes another 25, equal to half a second of drain.
                        m_fDizzyValue -= m_fDizziedRegenPerSec * Time.deltaTime;

                        if (m_bAttackInput)
                        {
                            m_fDizzyValue -= m_fDizziedRegenPerButton;
                        }
                        if (m_bSpecialInput)
                        {
                            m_fDizzyValue -= m_fDizziedRegenPerButton;
                        }
                        if (m_bJumpInput)
                        {
                            m_fDizzyValue -= m_fDizziedRegenPerButton;
                        }


                        // AttemptApplyAilment with NA always returns true, so the value is set to
                        // 0 as Dizzy ends.
                        if (m_fDizzyValue <= 0)
                        {
                            if (AttemptApplyAilment(ProjectileBase.eAilment.eAilNA))
                            {
                                m_fDizzyValue = 0;
                            }
                        }
                    }
                    break;

                default:
                    {
                       Debug.Log("Unknown ailment.  Please handle for " + m_AilmentStatus.ToString());
                    }
                    break;

            }


        }//>End of AILMENTUPDATE()



        /// <summary>
        /// This function retrieves the corresponding multiplier for the grounded speed value during
        /// the active ailment state.
        /// No agnostic stat checks in this function.
        /// </summary>
        /// <returns></returns>
        protected float getGroundedAilmentSpeedMultiplier()
        {
            // Paralyze and Mystify slow grounded movement; any other status gives 1.
            float fAilMult = 1.0f;

            switch (m_AilmentStatus)
            {
                case ProjectileBase.eAilment.eAilParlyze:
                    {
                        fAilMult = c_fAilmentParalyzedGroundedSpeedMultiplier;
                    }
                    break;
                case ProjectileBase.eAilment.eAilMystify:
                    {
                        fAilMult = c_fAilmentMystifyGroundedSpeedMultiplier;
                    }
                    break;
                default:
                    {
                        fAilMult = 1.0f;
                    }
                    break;
            }

            return fAilMult;
        }//>End of getGROUNDEDAILMENTSPEEDMULTIPLIER()



        /// <summary>
        /// This function retrieves the corresponding multiplier for the aired speed value during
        /// the active ailment state.
        /// No agnostic stat checks in this function.
        /// </summary>
        /// <returns></returns>
        protected float getAirAilmentSpeedMultiplier()
        {
            // Paralyze and Mystify slow airborne movement; any other status gives 1.
            float fAilMult = 1.0f;

            switch (m_AilmentStatus)
            {
                case ProjectileBase.eAilment.eAilParlyze:
                    {
                        fAilMult = c_fAilmentParalyzeAiredSpeedMultiplier;
                    }
                    break;
                case ProjectileBase.eAilment.eAilMystify:
                    {
                        fAilMult = c_fAilmentMystifyAiredSpeedMultiplier;
                    }
                    break;
                default:
                    {
                        fAilMult = 1.0f;
                    }
                    break;
            }

            return fAilMult;
        }//>End of getAIRAILMENTSPEEDMULTIPLIER()




        /// <summary>
        /// This function retrieves the corresponding multiplier for the physical attack power stat
        /// value during the active ailment state.
        /// </summary>
        /// <returns></returns>
        protected float getPhysicalAttackAilmentMultiplier()
        {            
            // Only Burn lowers physical attack power, to half.
            float fAilMult = 1.0f;

            switch (m_AilmentStatus)
            {
                case ProjectileBase.eAilment.eAilBurn:
                    {
                        fAilMult = c_fAilmentBurnPhysicalAttackMultiplier;
                    }
                    break;
                default:
                    {
                        fAilMult = 1.0f;
                    }
                    break;
            }


            return fAilMult;
        }//>End of PHYSICALATTACKAILMENTMULTIPLIER()




        /// <summary>
        /// This function retrieves the corresponding multiplier for the elemental attack power stat
        /// value during the active ailment state.
        /// </summary>
        /// <returns></returns>
        protected float getElementalAttackAilmentMultiplier()
        {
            // Only Mystify lowers elemental attack power, to half.
            float fAilMult = 1.0f;

            switch (m_AilmentStatus)
            {
                case ProjectileBase.eAilment.eAilMystify:
                    {
                        fAilMult = c_fAilmentMystifyElementalAttackMultiplier;
                    }
                    break;
                default:
                    {
                        fAilMult = 1.0f;
                    }
                    break;
            }

            return fAilMult;
        }//>End of getELEMENTALATTACKAILMENTMULTIPLIER()




        protected float getElementalGaugeRecoveryAilmentMultiplier()
        {
            // Only Slump lowers gauge recovery, to a quarter.
            float fAilMult = 1.0f;

            switch (m_AilmentStatus)
            {
                case ProjectileBase.eAilment.eAilSlump:
                    {
                        fAilMult = c_fAilmentSlumpElementGaugeRecoveryMultiplier;
                    }
                    break;
                default:
                    {
                        fAilMult = 1.0f;
                    }
                    break;
            }

            return fAilMult;
        }//>End of getELEMENTALGAUGERECOVERYAILMENTMULTIPLIER()




        protected float getJumpAilmentMultiplier()
        {
            // Only Burden lowers jump force, to 0.625.
            float fAilMult = 1.0f;

            switch (m_AilmentStatus)
            {
                case ProjectileBase.eAilment.eAilBurden:
                    {
                        fAilMult = c_fAilmentBurdenJumpForceMultiplier;
                    }
                    break;
                default:
                    {
                        fAilMult = 1.0f;
                    }
                    break;


            }

            return fAilMult;
        }//>End of GETJUMPAILMENTMULTIPLIER()

        #endregion


        #region Inflict Damage Function

        //>>Designated to be called from another instance's attack to determine who gets injured by what portion.
        //>>Not for internal use, as it's not an attack of it's own, but of another instance.

        /// <summary>
        /// Attempt to infilct injury to a character.  Parameter is the position of the instance that is inflicting
        /// injury.  We need them to determine in which context we are being hurt.
        /// </summary>
        /// <param name="a_InflictedTransformPos"></param>
        /// <param name="a_DamageData"></param>
        /// <param name="a_fAttackPowerStat"></param>
        /// <param name="a_bElemental"></param>
        /// <returns></returns>
        public bool AttemptInflictInjuryToMe(Vector3 a_InflictedTransformPos, ProjectileBase.sDamage a_DamageData,
            float a_fAttackPowerStat, bool a_bElemental)
        {
            if (m_PlayState != eCharacterState.ePSFaint)
            {
                //>Compute random effect on injury.  Use single random value to apply same deviation (-d < victim health dmg < d) to all attributes.
                float fRandMult = (1.0f - (a_DamageData.f_sDRandomizeRange/2f) + UnityEngine.Random.Range(0.0f, a_DamageData.f_sDRandomizeRange));

                //>Compute effect of player stats on damage values.
                float fDmgStatAdjust = 1.0f; //>Change in damage, as applicable.

                float fInitialInjuryValue = 0.0f;

                if (a_bElemental)
                {
                    // fRandMult spans 1 - R/2 to 1 + R/2 for a randomize range R, so R = 0.0625
                    // gives 0.96875 to 1.03125. The same factor applies to every damage value of
                    // this hit. Elemental damage is attack power times the attacker's stat over
                    // this character's elemental defence: 11 * 100 / 100 = 11 before the random
                    // factor.
                    fInitialInjuryValue = (a_DamageData.f_sDAttackPower * a_fAttackPowerStat * fDmgStatAdjust) / m_fElementDefPower * fRandMult;
                }
                else
                {
                    // Physical damage divides by the defence stat. For example, a stand attack
                    // (power 5) from a Burned attacker arrives with stat 100 * 0.5, giving 5 * 50
                    // / 100 = 2.5 before the random factor.
                    fInitialInjuryValue = (a_DamageData.f_sDAttackPower * a_fAttackPowerStat) / m_fDefensePower * fRandMult;
                }



                // A block needs both the Guard state and at least this attack's drain left in the
                // gauge. Guarding with less gauge than the drain takes the full unguarded hit,
                // with knockback and stun.
                if (m_PlayState == eCharacterState.ePSGuard && m_fElementGauge >= a_DamageData.f_sDBlockedElementalDrain)
                {
                    //>CHARACTER GUARDED.


                    m_fElementGauge -= a_DamageData.f_sDBlockedElementalDrain;


                    //>Incur some damage, default null guard.

                    if (m_fHealth >= 0)
                    {
                        // Guarded chip damage is 10% of elemental and 5% of physical damage, so 11
                        // becomes 1.1 and 5 becomes 0.25.
                        if (a_bElemental)
                        {
                            m_fHealth += fInitialInjuryValue * c_fGuardedElementalMultiplier; //>10% of owned power.
                        }
                        else
                        {
                            m_fHealth += fInitialInjuryValue * c_fGuardedPhysicalMultiplier;
                        }

                        // The 999.9 cap is applied only on the path where health started at or
                        // above zero.
                        if (m_fHealth > c_fMaxHealthPercentage)
                        {
                            m_fHealth = c_fMaxHealthPercentage;
                        }
                    }
                    else
                    {
                        // While health is negative, damage moves it toward zero. Reaching zero or
                        // above faints the character, even from a blocked hit.
                        if (a_bElemental)
                        {
                            m_fHealth += fInitialInjuryValue * c_fGuardedElementalMultiplier; //>10% of owned power.
                        }
                        else
                        {
                            m_fHealth += fInitialInjuryValue * c_fGuardedPhysicalMultiplier;
                        }


                        if (m_fHealth >= 0)
                        {
                            SetPlayerState(eCharacterState.ePSFaint);
                        }


                    }



                    // A blocked hit that fainted the character adds no block stun.
                    if (m_PlayState != eCharacterState.ePSFaint)
                    {
                        //>Assign stun value to character state or to be read in a working intended guard state.
                        m_fStunValue += a_DamageData.f_sDBlockedStunForce;



                        // The stun window starts at the first blocked hit and is not moved while
                        // it is open; later blocks extend it through m_fStunValue instead. Blocks
                        // of 2 at frame 100 and 2 at frame 101 give a window ending at frame 104.
                        if (m_fPrevFrameInjuryInflicted <= 0)
                        {
                            m_fPrevFrameInjuryInflicted = m_fCurrentFrame;
                        }
                    }

                }
                else //>CHARACTER DID NOT GUARD.
                {


                    if (m_fHealth >= 0)
                    {
                        m_fHealth += fInitialInjuryValue; //>Add damage.
                        if (m_fHealth > c_fMaxHealthPercentage)
                        {
                            m_fHealth = c_fMaxHealthPercentage;
                        }

                        // Every unguarded hit moves the character to Injured. Through
                        // SetPlayerState this also clears this character's own active attack and
                        // its hit data.
                        SetPlayerState(eCharacterState.ePSInjured);
                    }
                    else
                    {
                        m_fHealth += fInitialInjuryValue; //>Add damage.


                        // Injured is set first, then Faint if health crossed zero. Faint is the
                        // state left at the end.
                        SetPlayerState(eCharacterState.ePSInjured);

                        if (m_fHealth >= 0)
                        {
                            SetPlayerState(eCharacterState.ePSFaint);
                        }


                    }



                    // The boost uses health after this hit's damage has been added, so the hit
                    // that raises the percentage also launches further. Below 100 the boost runs
                    // from 0.55 at 0 to 1.0 at 90. From 100 it runs from 1.0 at 100 to 2.0 at 250.
                    float fDirectionSafeStatBoost;

                    //>Launch character opposite and up based on the attacked's origin.
                    fDirectionSafeStatBoost = 1f;

                    if (m_fHealth < c_fBaseWeightMultiplierInjuryBalance)
                    {
                        fDirectionSafeStatBoost = m_fHealth / 200f + 0.55f;
                    }
                    else //>Resistance caps maximum injury penalty.
                    {
                        fDirectionSafeStatBoost = 1.0f + ((m_fHealth - c_fBaseWeightMultiplierInjuryBalance) / 150f);
                    }



                    // An attacker at or left of this character pushes along transform.right,
                    // otherwise against it. transform.right follows rotation only, so the sprite
                    // flip through negative localScale.x does not reverse the push.
                    if (a_InflictedTransformPos.x <= transform.position.x) //>PROGRAMMED TO ASSUME RIGHT FACING
                    {
                        rigidbody2D.AddForce(transform.right * (fDirectionSafeStatBoost
                        * a_DamageData.f_sDXAxisAtkForce  * c_fBaseWeightMultiplierInjuryBalance));
                    }
                    else
                    {
                        rigidbody2D.AddForce(transform.right * -(fDirectionSafeStatBoost
                        * a_DamageData.f_sDXAxisAtkForce * c_fBaseWeightMultiplierInjuryBalance));
                    }
                    // Vertical knockback is scaled like the horizontal one. A negative Y force, as
                    // on the duck attack, pushes the target down. An up attack (1333) at boost 1
                    // adds 133300 upward.
                    rigidbody2D.AddForce(transform.up * (fDirectionSafeStatBoost
                        * a_DamageData.f_sDYAxisAtkForce * c_fBaseWeightMultiplierInjuryBalance));





                    //>Pass attack power as stun value.

                    if (m_PlayState == eCharacterState.ePSInjured)
                    {

                        // Stun weight also uses health after damage. Below 100 it runs from 1.0 at
                        // 0 to 1.225 at 90; from 100 it runs from 1.25 up to 2.25 at 300. A stand
                        // attack (stun 4) at 0 health gives 4 frames.
                        float fStunWeight;
                        if (m_fHealth < c_fBaseWeightMultiplierInjuryBalance)
                        {
                            fStunWeight = m_fHealth / 400 + 1.0f;
                        }
                        else //>Character is more resistant to injury being inflicted to him.
                        {
                            fStunWeight = (m_fHealth - c_fBaseWeightMultiplierInjuryBalance) / 200 + 1.25f;
                        }






                        // Stun accumulates across hits while Injured. ProcessInjureState leaves
                        // the state on the first frame past window start plus the total.
                        m_fStunValue += a_DamageData.f_sDStunForce * fStunWeight;
     
                        // -1 and 0 mean no window is open. Only the first hit of a chain stamps
                        // the start frame.
                        if (m_fPrevFrameInjuryInflicted <= 0)
                        {
                            m_fPrevFrameInjuryInflicted = m_fCurrentFrame;
                        }
                    }

                }




                //>Apply ailment and Dizzy only if not fainted.
                if (m_PlayState != eCharacterState.ePSFaint)
                {


                    //>Ailment assignment if applicable.
                    if (a_DamageData.eA_sDAilmentType != ProjectileBase.eAilment.eAilNA)
                    {
                        // The roll is made only for an ailment type other than NA. A probability
                        // of 0 never applies it.
                        float fRoll = UnityEngine.Random.Range(0.0f, 1.0f);

                        if (fRoll < a_DamageData.f_sDAilmentProbability)
                        {
                            AttemptApplyAilment(a_DamageData.eA_sDAilmentType);
                        }
                    }


                    //>Apply dizzy regardless of ailment application.
                    m_fDizzyValue += a_DamageData.f_sDDizzyPower;

                    //>Force ailment status as dizzy if limit is exceeded.
                    if (m_fDizzyValue > m_fDizzyLimit)
                    {
                        // Dizzy builds on blocked and unblocked hits alike. It overrides any other
                        // active ailment but is not refreshed while already Dizzy. At 25 per stand
                        // attack, the 250 limit is passed on the 11th hit, less decay between
                        // hits.
                        AttemptApplyAilment(ProjectileBase.eAilment.eAilDizzy);
                    }


                }



                //>For GUI text rendering.
                m_fPrevFrameInjuryInflictedGUI = m_fCurrentFrame;

                Debug.Log("Injury inflicted...make effective soon");
                // True means the hit was taken, blocked or not. Only a character already in Faint
                // returns false, and then nothing is changed.
                return true;
            }



            return false;
        }//>End of ATTEMPTINFLICTINJURYTOME()


        #endregion







        /// <summary>
        /// Object Interface for getting input ID unit.
        /// </summary>
        /// <returns></returns>
        public int getInputID()
        {
            return m_iInputID;
        }



        /// <summary>
        /// Interface for direction unit in boolean from.
        /// </summary>
        /// <returns></returns>
        public bool getDirectionFaceRight()
        {
            return m_bFaceRight;
        }

        /// <summary>
        /// Counts the hit's occurance if it isn't already recorded, to avoid spikes in damage and hit rates.
        /// </summary>
        protected void NotifyHitContact(bool a_bGuarded)
        {
            
            // Each outcome is counted at most once per attack, however many targets are touched.
            // TurnOffHitDetection resets the triggers. An unguarded hit also clears the attacker's
            // own dizzy buildup.
            if (a_bGuarded)
            {
                if (!m_bAttackGuardTrigger)
                {
                    m_iNumAttacksGuarded++;
                    m_bAttackGuardTrigger = true;
                }

            }
            else
            {

                //>Clear any dizzy built up from previous exchange no matter how small.
                m_fDizzyValue = 0;

                if (!m_bAttackHitTrigger)
                {
                    m_iNumAttacksHit++;
                    m_bAttackHitTrigger = true;
                }
            }

           
        }//>End of NOTIFYHITCONTACT()



        /// <summary>
        /// Function to return GUI rendering sprite position to display the ailment currently applied to the character.
        /// </summary>
        /// <param name="a_Ailment"></param>
        /// <returns></returns>
        private Vector2 getAilmentRenderPos(ProjectileBase.eAilment a_Ailment)
        {
            // Cells at y 0.5 hold Paralyze, Burn and Mystify from the second column; cells at y 0
            // hold Slump, Poison, Burden and Dizzy. Any other value falls back to the Slump cell,
            // but OnGUI draws no icon for NA.
            Vector2 vTempCoor = Vector2.zero;//>USED IN CASE OF INVALID UNIT.

            switch (a_Ailment)
            {
                case ProjectileBase.eAilment.eAilParlyze:
                    {
                        vTempCoor = new Vector2(0.25f, 0.5f);
                    }
                    break;
                case ProjectileBase.eAilment.eAilBurn:
                    {
                        vTempCoor = new Vector2(0.5f, 0.5f);
                    }
                    break;
                case ProjectileBase.eAilment.eAilMystify:
                    {
                        vTempCoor = new Vector2(0.75f, 0.5f);
                    }
                    break;

                case ProjectileBase.eAilment.eAilSlump:
                    {
                        vTempCoor = new Vector2(0f, 0f);
                    }
                    break;
                case ProjectileBase.eAilment.eAilPoison:
                    {
                        vTempCoor = new Vector2(0.25f, 0f);
                    }
                    break;
                case ProjectileBase.eAilment.eAilBurden:
                    {
                        vTempCoor = new Vector2(0.5f, 0f);
                    }
                    break;
                case ProjectileBase.eAilment.eAilDizzy:
                    {
                        vTempCoor = new Vector2(0.75f, 0f);
                    }
                    break;

            }


            return vTempCoor;
        }//>End of GETAILMENTRENDERPOS()





        /// <summary>
        /// Function to set character input ID.  Used for dynamic component assignment from external classes on spawn.
        /// </summary>
        /// <param name="a_ID"></param>
        public void setPlayerInputID(int a_ID)
        {
            // Changes which axes are read and the GUI column from the next frame on.
            m_iInputID = a_ID;
        }





        /// <summary>
        /// Virtual function to setup character stat data.
        /// </summary>
        protected virtual void CharacterStatSetup()
        {

        }


        /// <summary>
        /// Virtual function to set up default values for character frames.
        /// </summary>
        protected virtual void FrameDataSetup()
        {
        }


        /// <summary>
        /// Virtual function to initialize values for character attacks.
        /// </summary>
        protected virtual void AttackDataSetup()
        {
            //>Per attack.
            m_fEleCostStandAttack = 0;
            m_fEleCostDuckAttack = 0;
            m_fEleCostUpAttack = 0;
            m_fEleCostJumpAttack = 0;



            // Specials cost 10 each, so a full gauge of 100 allows ten in a row with no
            // regeneration between them.
            m_fEleCostStandSpecial = 10;
            m_fEleCostDuckSpecial = 10;
            m_fEleCostUpSpecial = 10;
            m_fEleCostJumpSpecial = 10;





            // Positions and boxes use 1/16-unit steps. The stand attack box sits 0.625 ahead and
            // 1/32 down, and is 9 by 3 sixteenths.
            m_sDStandAttack.v3_sDLocalPosition = new Vector3(0.625f, -0.5f * 0.0625f, 0); //>Project into space from front of sprite (and no depth).
            m_sDStandAttack.f_sDHitBoxWidth = 0.5625f; //>Localizes around the localize position to expand hit area.
            m_sDStandAttack.f_sDHitBoxHeight = 3f * 0.0625f;
            m_sDStandAttack.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDStandAttack.f_sDAttackPower = 5f;
            m_sDStandAttack.f_sDXAxisAtkForce = 225f;
            m_sDStandAttack.f_sDYAxisAtkForce = 75f;
            m_sDStandAttack.f_sDDizzyPower = 25f;
            m_sDStandAttack.f_sDStunForce = 4f;
            m_sDStandAttack.f_sDBlockedStunForce = 2f;
            m_sDStandAttack.f_sDBlockedElementalDrain = 3.5f;
            m_sDStandAttack.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDStandAttack.f_sDAilmentProbability = 0.0f;
            m_sDStandAttack.f_sDRandomizeRange = 0.0625f;




            m_sDDuckAttack.v3_sDLocalPosition = new Vector3(0.5f, -9.5f * 0.0625f, 0);
            m_sDDuckAttack.f_sDHitBoxWidth = 0.625f + 0.0f;
            m_sDDuckAttack.f_sDHitBoxHeight = 3f * 0.0625f;
            m_sDDuckAttack.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDDuckAttack.f_sDAttackPower = 9.5f;

            m_sDDuckAttack.f_sDXAxisAtkForce = 50f;
            // A negative Y force drives the target downward.
            m_sDDuckAttack.f_sDYAxisAtkForce = -400f;
            m_sDDuckAttack.f_sDDizzyPower = 60f;
            m_sDDuckAttack.f_sDStunForce = 7f;
            m_sDDuckAttack.f_sDBlockedStunForce = 4f;
            m_sDDuckAttack.f_sDBlockedElementalDrain = 8.5f;
            m_sDDuckAttack.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDDuckAttack.f_sDAilmentProbability = 0.0f;
            m_sDDuckAttack.f_sDRandomizeRange = 0.0625f;


            m_sDUpAttack.v3_sDLocalPosition = new Vector3(0.5f, 0 * 0.0625f, 0);
            m_sDUpAttack.f_sDHitBoxWidth = 3f * 0.0625f;
            m_sDUpAttack.f_sDHitBoxHeight = 1.125f;
            m_sDUpAttack.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDUpAttack.f_sDAttackPower = 13f;

            m_sDUpAttack.f_sDXAxisAtkForce = 125f;
            m_sDUpAttack.f_sDYAxisAtkForce = 1333f;
            m_sDUpAttack.f_sDDizzyPower = 65f;
            m_sDUpAttack.f_sDStunForce = 10f;
            m_sDUpAttack.f_sDBlockedStunForce = 6f;
            m_sDUpAttack.f_sDBlockedElementalDrain = 11f;
            m_sDUpAttack.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDUpAttack.f_sDAilmentProbability = 0.0f;
            m_sDUpAttack.f_sDRandomizeRange = 0.0625f;




            m_sDJumpAttack.v3_sDLocalPosition = new Vector3(2f * 0.0625f, -7 * 0.0625f, 0);
            m_sDJumpAttack.f_sDHitBoxWidth = 5f * 0.0625f + 0.0f;
            m_sDJumpAttack.f_sDHitBoxHeight = 2f * 0.0625f;
            m_sDJumpAttack.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDJumpAttack.f_sDAttackPower = 16f;

            // At boost 1, an X force of 1400 becomes 140000 sideways.
            m_sDJumpAttack.f_sDXAxisAtkForce = 1400f;
            m_sDJumpAttack.f_sDYAxisAtkForce = 300f;
            m_sDJumpAttack.f_sDDizzyPower = 55f;
            m_sDJumpAttack.f_sDStunForce = 3f;
            m_sDJumpAttack.f_sDBlockedStunForce = 2f;
            m_sDJumpAttack.f_sDBlockedElementalDrain = 5.5f;
            m_sDJumpAttack.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDJumpAttack.f_sDAilmentProbability = 0.0f;
            m_sDJumpAttack.f_sDRandomizeRange = 0.0625f;










            m_sDStandSpecial.v3_sDLocalPosition = new Vector3(0 * 0.0625f, 0f, 0);
            m_sDStandSpecial.f_sDHitBoxWidth = 0 * 0.0625f + 0.0f;
            m_sDStandSpecial.f_sDHitBoxHeight = 0f;
            m_sDStandSpecial.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDStandSpecial.f_sDAttackPower = 11f;

            m_sDStandSpecial.f_sDXAxisAtkForce = 100f;
            m_sDStandSpecial.f_sDYAxisAtkForce = 0;
            m_sDStandSpecial.f_sDDizzyPower = 40f;
            m_sDStandSpecial.f_sDStunForce = 3f;
            m_sDStandSpecial.f_sDBlockedStunForce = 2f;
            m_sDStandSpecial.f_sDBlockedElementalDrain = 6.5f;
            m_sDStandSpecial.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDStandSpecial.f_sDAilmentProbability = 0.0f;
            m_sDStandSpecial.f_sDRandomizeRange = 0.0625f;





            m_sDDuckSpecial.v3_sDLocalPosition = new Vector3(0 * 0.0625f, 0f, 0);
            m_sDDuckSpecial.f_sDHitBoxWidth = 0 * 0.0625f + 0.0f;
            m_sDDuckSpecial.f_sDHitBoxHeight = 0f;
            m_sDDuckSpecial.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDDuckSpecial.f_sDAttackPower = 11f;

            m_sDDuckSpecial.f_sDXAxisAtkForce = 100f;
            m_sDDuckSpecial.f_sDYAxisAtkForce = 0;
            m_sDDuckSpecial.f_sDDizzyPower = 40f;
            m_sDDuckSpecial.f_sDStunForce = 3f;
            m_sDDuckSpecial.f_sDBlockedStunForce = 2f;
            m_sDDuckSpecial.f_sDBlockedElementalDrain = 6.5f;
            m_sDDuckSpecial.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDDuckSpecial.f_sDAilmentProbability = 0.0f;
            m_sDDuckSpecial.f_sDRandomizeRange = 0.0625f;




            m_sDUpSpecial.v3_sDLocalPosition = new Vector3(0 * 0.0625f, 0f, 0);
            m_sDUpSpecial.f_sDHitBoxWidth = 0 * 0.0625f + 0.0f;
            m_sDUpSpecial.f_sDHitBoxHeight = 0f;
            m_sDUpSpecial.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDUpSpecial.f_sDAttackPower = 11f;

            m_sDUpSpecial.f_sDXAxisAtkForce = 100f;
            m_sDUpSpecial.f_sDYAxisAtkForce = 0;
            m_sDUpSpecial.f_sDDizzyPower = 40f;
            m_sDUpSpecial.f_sDStunForce = 3f;
            m_sDUpSpecial.f_sDBlockedStunForce = 2f;
            m_sDUpSpecial.f_sDBlockedElementalDrain = 6.5f;
            m_sDUpSpecial.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDUpSpecial.f_sDAilmentProbability = 0.0f;
            m_sDUpSpecial.f_sDRandomizeRange = 0.0625f;



            m_sDJumpSpecial.v3_sDLocalPosition = new Vector3(0 * 0.0625f, 0f, 0);
            m_sDJumpSpecial.f_sDHitBoxWidth = 0 * 0.0625f + 0.0f;
            m_sDJumpSpecial.f_sDHitBoxHeight = 0f;
            m_sDJumpSpecial.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDJumpSpecial.f_sDAttackPower = 11f;

            m_sDJumpSpecial.f_sDXAxisAtkForce = 100f;
            m_sDJumpSpecial.f_sDYAxisAtkForce = 0;
            m_sDJumpSpecial.f_sDDizzyPower = 40f;
            m_sDJumpSpecial.f_sDStunForce = 3f;
            m_sDJumpSpecial.f_sDBlockedStunForce = 2f;
            m_sDJumpSpecial.f_sDBlockedElementalDrain = 6.5f;
            m_sDJumpSpecial.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDJumpSpecial.f_sDAilmentProbability = 0.0f;
            m_sDJumpSpecial.f_sDRandomizeRange = 0.0625f;

        }//>End of ATTACKDATASETUP()





    }//>End of CharacterBase class.








}//>End of CHARACTER namespace.
