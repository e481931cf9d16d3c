/*
 * Drives a wind projectile that starts at a set speed in its facing direction and accelerates up
 * to a cap. On hitting a character, it scales its damage by its current speed and hands the result
 * to that character's CharacterBase. A hit on a character, projectile, platform or landscape
 * switches it to impact. In that state it stops, plays the dispersal sound and raises the
 * animator's Impact flag, and it is destroyed 13 frames later. Without an impact it is destroyed
 * 90 frames after Start. The spawner calls Initialize to set the owner, attack stat and direction,
 * and Start builds the base damage record.
 */
using UnityEngine;

namespace ProjectileBase.Kaizen_Stand
{
    public class Projectile_Kaizen_Stand : MonoBehaviour
    {
        #region CONST
        /// <summary>
        /// Each Base/Max pair below is interpolated by RecalculateCurrentDamageData, from the base
        /// value at starting speed to the max value at c_fMaxSpeed.
        /// </summary>
        private const float c_fStartingSpeed = 5.25f;
        private const float c_fAccelSpeed = 26.0f;
        private const float c_fMaxSpeed = 60.0f;
        /// <summary>
        /// Lifetime is counted in frames, not seconds: 1.5 s at 60 fps.
        /// </summary>
        private const float c_fMaxLifeFrames = 90.0f;
        private const float c_fBasePower = 4.0f;
        private const float c_fMaximumBasePower = 21.0f;
        private const float c_fBaseXForce = 300.0f;
        private const float c_fMaxXForce = 1000.0f;
        private const float c_fBaseYForce = 100.0f;
        private const float c_fMaxYForce = 400.0f;
        private const float c_fBaseDizzy = 20.0f;
        private const float c_fMaxDizzy = 50.0f;
        private const float c_fBaseStun = 5.0f;
        private const float c_fMaxStun = 8.0f;
        #endregion
        #region PUBLIC VARS
        public AudioClip m_SFXDispurse;
        #endregion
        #region PRIVATE VARS
        /// <summary>
        /// Defaults to rightward until Initialize says otherwise.
        /// </summary>
        private bool m_bMovingRight = true;
        private bool m_bImpact;
        private int m_iBirthFrame;
        private int m_iCurrentFrame;
        private int m_iImpactFrame;
        /// <summary>
        /// Used as the owner's attack stat if Initialize is never called.
        /// </summary>
        private float m_fOwnerAtkStat = 100.0f;
        private Animator m_Animator;
        private sDamage m_DamageData;
        #endregion
        #region UNITY called FUNCTIONS
        void Start()
        {
            m_Animator = GetComponent<Animator>();
            m_iBirthFrame = Time.frameCount;
            m_iCurrentFrame = m_iBirthFrame;
            m_bImpact = false;

            //Fade transparency to indicate it can hit all firends and enemies
            this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            // Sets the half-transparent tint first, then builds the damage record from the
            // BoxCollider2D, which must be present.
            InitializeDamageData();
        }

        void Update()
        {
            m_iCurrentFrame = Time.frameCount;
            // The animator's Impact parameter is refreshed each frame from the impact flag.
            m_Animator.SetBool("Impact", m_bImpact);
            NaturalDecayManager();
        }

        void FixedUpdate()
        {
            if (m_bImpact) // Set at rest upon impact
            {
                // Velocity is zeroed on every physics step after impact, so nothing moves the
                // projectile while it disperses.
                rigidbody2D.velocity = Vector2.zero;
            }
            else
            {
                if (m_bMovingRight)
                {
                    // Inside FixedUpdate, Time.deltaTime returns the fixed step, so speed rises 26
                    // units per second. Starting from 5.25, an unhindered shot is near 44 when its
                    // 1.5-second life at 60 fps runs out, short of the 60 cap.
                    rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x + c_fAccelSpeed * Time.deltaTime,
                        rigidbody2D.velocity.y);

                    if (rigidbody2D.velocity.x > c_fMaxSpeed)
                    {
                        rigidbody2D.velocity = new Vector2(c_fMaxSpeed, rigidbody2D.velocity.y);
                    }
                }
                else // On left
                {
                    rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x - c_fAccelSpeed * Time.deltaTime,
                        rigidbody2D.velocity.y);

                    // The leftward branch mirrors the rightward one, capping at -60.
                    if (rigidbody2D.velocity.x < -c_fMaxSpeed)
                    {
                        rigidbody2D.velocity = new Vector2(-c_fMaxSpeed, rigidbody2D.velocity.y);
                    }
                }
            }
        }
        #endregion
        #region MANAGER FUNCTIONS
        private void NaturalDecayManager() // After a certain amount of time, we delete object
        {
            if (!m_bImpact)
            {
                // Before impact, the object is removed once more than 90 frames have passed since
                // Start.
                if (m_iCurrentFrame > c_fMaxLifeFrames + m_iBirthFrame)
                {
                    Destroy(this.gameObject);
                }
            }
            else
            {
                // After impact, the object is removed 13 frames after the impact frame recorded by
                // SetThisToDispurse.
                if (m_iCurrentFrame >= m_iImpactFrame + 13.0f)// assumes 13 frames of impact and disperse
                {
                    Destroy(this.gameObject);
                }
            }
        }
        #endregion
        #region COLLISION EVENT HANDLES
        public void OnCollisionEnter2D(Collision2D a_CollidedObject)
        {
            Debug.Log("notify");
            if (!m_bImpact)
            {
                // Routing is by tag. Item hits and unknown tags neither stop nor damage the
                // projectile, so it keeps flying.
                switch (a_CollidedObject.gameObject.tag.ToString())
                {
                    case "Character":
                        Debug.Log("Collision with player.  Bring on the pain.");
                        // Damage is recalculated at the moment of contact so that it reflects the
                        // speed at the hit.
                        RecalculateCurrentDamageData();
                        a_CollidedObject.gameObject.GetComponent<ERCharacter.CharacterBase>().
                            AttemptInflictInjuryToMe(this.transform.position,m_DamageData,m_fOwnerAtkStat,true);
                        SetThisToDispurse();
                        break;
                    case "Projectile":
                        Debug.Log("Collision with another projectile.");
                        SetThisToDispurse();
                        break;
                    case "Platform":
                        Debug.Log("Collision with a platform.");
                        SetThisToDispurse();
                        break;
                    case "Landscape":
                        Debug.Log("Collision with the landscape");
                        SetThisToDispurse();
                        break;
                    case "Item":
                        Debug.Log("Collision with an item.  May move item?  May ignore item all together?");
                        break;
                    default:
                        Debug.Log("Unknown or unnamed tag of collision");
                        break;
                }
            }
        }

        public void OnTriggerEnter2D(Collider2D a_CollidedObject)
        {
            if (!m_bImpact)
            {
                // Uses the same routing as OnCollisionEnter2D, and also ignores Item Container
                // tags.
                switch (a_CollidedObject.gameObject.tag.ToString())
                {
                    case "Character":
                        Debug.Log("Entered player trigger.  Bring on the pain.");
                        RecalculateCurrentDamageData();
                        a_CollidedObject.gameObject.GetComponent<ERCharacter.CharacterBase>().
                            AttemptInflictInjuryToMe(this.transform.position, m_DamageData, m_fOwnerAtkStat, true);
                        SetThisToDispurse();
                        break;
                    case "Projectile":
                        Debug.Log("Trigger with another projectile.");
                        SetThisToDispurse();
                        break;
                    case "Platform":
                        Debug.Log("Trigger with a platform.");
                        SetThisToDispurse();
                        break;
                    case "Landscape":
                        Debug.Log("Trigger with the landscape");
                        SetThisToDispurse();
                        break;
                    case "Item":
                        Debug.Log("Collision with an item.  May move item?  May ignore item all together?");
                        break;
                    case "Item Container":
                        Debug.Log("Collision with an item container.  Handle impact later.");
                        break;
                    default:
                        Debug.Log("Unknown or unnamed tag of trigger.  Mine is " + a_CollidedObject.gameObject.layer.ToString());
                        break;
                }
            }
        }
        #endregion
        #region PRIVATE HELPER FUNCTIONS
        /// <summary>
        /// Swaps in the dispersal clip and plays it, stops the body, and records the impact frame
        /// that starts the 13-frame countdown. The object must have an AudioSource and a
        /// Rigidbody2D.
        /// </summary>
        private void SetThisToDispurse() // Set off particle effect, stop forward movement and disapear
        {
            audio.Stop();
            audio.clip = m_SFXDispurse;
            audio.Play();
            rigidbody2D.velocity = Vector2.zero;
            m_iImpactFrame = m_iCurrentFrame;
            m_bImpact = true;
            this.gameObject.GetComponent<Rigidbody2D>().Sleep();
        }
        public void RecalculateCurrentDamageData()
        {
            //Ratio of speed to powerup
            float l_fPowerRatio = (Mathf.Abs(rigidbody2D.velocity.x) - c_fStartingSpeed) / (c_fMaxSpeed - c_fStartingSpeed);

            m_DamageData.f_sDAttackPower = ((c_fMaximumBasePower - c_fBasePower) * l_fPowerRatio) + c_fBasePower;
            m_DamageData.f_sDXAxisAtkForce = ((c_fMaxXForce - c_fBaseXForce) * l_fPowerRatio) + c_fBaseXForce;
            m_DamageData.f_sDYAxisAtkForce = ((c_fMaxYForce - c_fBaseYForce) * l_fPowerRatio) + c_fBaseYForce;
            m_DamageData.f_sDDizzyPower = ((c_fMaxDizzy - c_fBaseDizzy) * l_fPowerRatio) + c_fBaseDizzy;
            m_DamageData.f_sDStunForce = ((c_fMaxStun - c_fBaseStun) * l_fPowerRatio) + c_fBaseStun;
        }
        #endregion

        #region PUBLIC INTERFACE
        /// <summary>
        /// Sets the owner ID, attack stat and direction, and launches at starting speed. Moving
        /// left also negates scale x, so the sprite faces the flight direction.
        /// </summary>
        public void Initialize(int a_iOwnerID, float a_fOwnerAtkIncludeAilment, bool a_bMoveRight)
        {
            m_DamageData.i_sDOwnerID = a_iOwnerID;
            m_fOwnerAtkStat = a_fOwnerAtkIncludeAilment;
            m_bMovingRight = a_bMoveRight;

            if (a_bMoveRight)
            {
                rigidbody2D.velocity = new Vector2(c_fStartingSpeed, 0.0f);
            }
            else //Facing left
            {
                rigidbody2D.velocity = new Vector2(-c_fStartingSpeed, 0.0f);
                transform.localScale = new Vector3(transform.localScale.x * -1.0f, transform.localScale.y, transform.localScale.z);
            }
        }

        /// <summary>
        /// The starting values equal the ratio-0 results of RecalculateCurrentDamageData; the hit
        /// box size is taken from the object's BoxCollider2D.
        /// </summary>
        private void InitializeDamageData()
        {
            m_DamageData.Initialize();
            m_DamageData.f_sDHitBoxHeight = this.gameObject.GetComponent<BoxCollider2D>().size.y;
            m_DamageData.f_sDHitBoxWidth = this.gameObject.GetComponent<BoxCollider2D>().size.x;

            m_DamageData.eEl_sDElementType = eElement.eElementWind;
            m_DamageData.f_sDAttackPower = c_fBasePower;
            m_DamageData.f_sDXAxisAtkForce = c_fBaseXForce;
            m_DamageData.f_sDYAxisAtkForce = c_fBaseYForce;
            m_DamageData.f_sDDizzyPower = c_fBaseDizzy;
            m_DamageData.f_sDStunForce = c_fBaseStun;
            m_DamageData.f_sDBlockedStunForce = 2.0f;
            m_DamageData.eA_sDAilmentType = eAilment.eAilSlump;
            m_DamageData.f_sDAilmentProbability = 0.25f;
            m_DamageData.f_sDRandomizeRange = 0.0625f;
        }
        #endregion
    } // class Projectile_Kaizen_Stand
} // namespace ProjectileBase
