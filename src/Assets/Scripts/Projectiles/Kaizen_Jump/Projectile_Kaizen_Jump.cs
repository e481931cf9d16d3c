/*
 * A projectile fired at the angle given to Initialize that speeds up in FixedUpdate. When it hits
 * a character other than its owner, its damage scales with the speed reached. On its first impact
 * with a character, projectile, platform or landscape it stops, plays the dispersal sound, sets
 * the animator's Impact flag and is destroyed 13 frames later. With no impact it is destroyed
 * after about 60 frames. m_bImpact blocks any further hits once set.
 */
using UnityEngine;

namespace ProjectileBase.Kaizen_Jump
{
	public class Projectile_Kaizen_Jump : MonoBehaviour
	{

		//PRIVATE CONSTANTS
		const float c_fStartingSpeed = 4f;
		/// <summary>
		/// Acceleration in units per second squared. Going from 4 to 48 takes (48-4)/22 = 2
		/// seconds, longer than the 60-frame life at 60 fps.
		/// </summary>
		const float c_fAccelSpeed = 22f;
		const float c_fMaxSpeed = 48f;
		const float c_fMaxLifeFrames = 60f;

		/// <summary>
		/// The pairs of base and max constants below are the damage values at starting speed and at
		/// max speed. RecalculateCurrentDamageData blends between them.
		/// </summary>
		const float c_fBasePower = 5f;
		const float c_fMaximumBasePower = 33f;

		const float c_fBaseXForce = 450f;
		const float c_fMaxXForce = 1300f;

		const float c_fBaseYForce = 300f;
		const float c_fMaxYForce = 950f;

		const float c_fBaseDizzy = 33f;
		const float c_fMaxDizzy = 62.5f;

		const float c_fBaseStun = 6f;
		const float c_fMaxStun = 11f;

		//PUBLIC VARIABLES
		public AudioClip m_SFXDispurse;


		//PRIVATE VARIABLES
		bool m_bImpact = false;
		float m_fCurrentSpeed;
		int m_iBirthFrame;
		int m_iCurrentFrame;
		int m_iImpactFrame;
		float m_fOwnerAtkStat = 100f;
		Animator m_Animator;

		sDamage m_DamageData;
		/// <summary>
		/// Defaults to pi, which moves the projectile left if Initialize is never called.
		/// </summary>
		float m_fRotationInRad = Mathf.PI;

		// PUBLIC METHODS
		// Use this for initialization
		void Start ()
		{
			m_Animator = GetComponent<Animator>();

			m_iBirthFrame = Time.frameCount;
			m_iCurrentFrame = m_iBirthFrame;
			m_bImpact = false;
			m_fCurrentSpeed = c_fStartingSpeed;

			// The sprite is drawn at half opacity.
			gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,.5f);

			InitializeDamageData();
		}
		

		// Update is called once per frame
		void Update ()
		{
			m_iCurrentFrame = Time.frameCount;

			// Each frame, the animator's Impact parameter is copied from m_bImpact.
			m_Animator.SetBool("Impact",m_bImpact);

			NaturalDecayManager();
		}

		public void Initialize(int a_iOwnerID, float a_fOwnerAtkIncludeAilment, float a_RotationRad)
		{
			m_DamageData.i_sDOwnerID = a_iOwnerID;
			m_fOwnerAtkStat = a_fOwnerAtkIncludeAilment;
			m_fRotationInRad = a_RotationRad;

			// Rotates the sprite about its own z axis to match the travel angle that FixedUpdate
			// uses for velocity.
			transform.RotateAround(transform.position,new Vector3(0f,0f,1f),Mathf.Rad2Deg*a_RotationRad);
		}

		void FixedUpdate()
		{
			if(m_bImpact == false)
			{
				// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the
				// acceleration does not depend on frame rate.
				m_fCurrentSpeed += c_fAccelSpeed * Time.deltaTime;

				if(m_fCurrentSpeed > c_fMaxSpeed)
				{
					m_fCurrentSpeed = c_fMaxSpeed;
				}
				// The velocity is rebuilt every physics step from the angle and the current speed,
				// so outside forces cannot change the projectile's path.
				rigidbody2D.velocity = new Vector2(Mathf.Cos(m_fRotationInRad)*m_fCurrentSpeed,Mathf.Sin(m_fRotationInRad)*m_fCurrentSpeed);

			}
			else
			{
				rigidbody2D.velocity = Vector2.zero;
			}
		}

		// PRIVATE METHODS
		void NaturalDecayManager()
		{
			if(m_bImpact == false)
			{
				// With birth at frame 100, the projectile is destroyed on frame 161, because the
				// test is strictly greater.
				if(m_iCurrentFrame > c_fMaxLifeFrames + m_iBirthFrame)
				{
					Destroy(gameObject);

				}
			}
			else
			{
				//Destroy the projectile 13 frames after it impacts with another object
				if(m_iCurrentFrame >= m_iImpactFrame + 13)
				{
					Destroy(gameObject);
				}

			}
		}

		public void RecalculateCurrentDamageData()
		{

			// Example: speed 26 gives (26-4)/44 = 0.5, so power 19, x force 875, y force 625,
			// dizzy 47.75 and stun 8.5.
			float fSpeedRatio = (m_fCurrentSpeed-c_fStartingSpeed)/(c_fMaxSpeed-c_fStartingSpeed);

			m_DamageData.f_sDAttackPower = (c_fMaximumBasePower-c_fBasePower)*fSpeedRatio + c_fBasePower;

			m_DamageData.f_sDXAxisAtkForce = (c_fMaxXForce-c_fBaseXForce) * fSpeedRatio + c_fBaseXForce;

			m_DamageData.f_sDYAxisAtkForce = (c_fMaxYForce-c_fBaseYForce) * fSpeedRatio + c_fBaseYForce;

			m_DamageData.f_sDDizzyPower = (c_fMaxDizzy-c_fBaseDizzy) * fSpeedRatio + c_fBaseDizzy;

			m_DamageData.f_sDStunForce = (c_fMaxStun-c_fBaseStun) * fSpeedRatio + c_fBaseStun;
		}

		void InitializeDamageData()
		{
			m_DamageData.Initialize();
			m_DamageData.f_sDHitBoxHeight = gameObject.GetComponent<BoxCollider2D>().size.y;
			m_DamageData.f_sDHitBoxWidth = gameObject.GetComponent<BoxCollider2D>().size.x;
			m_DamageData.eEl_sDElementType = eElement.eElementWind;
			// The starting values match a speed ratio of 0 until a hit recalculates them.
			m_DamageData.f_sDAttackPower = c_fBasePower;
			m_DamageData.f_sDXAxisAtkForce = c_fBaseXForce;
			m_DamageData.f_sDYAxisAtkForce = c_fBaseYForce;
			m_DamageData.f_sDDizzyPower = c_fBaseDizzy;
			m_DamageData.f_sDStunForce = c_fBaseStun;
			m_DamageData.f_sDBlockedStunForce = 3f;
			m_DamageData.eA_sDAilmentType = eAilment.eAilBurden;
			m_DamageData.f_sDAilmentProbability = .10f;
			m_DamageData.f_sDRandomizeRange = .0625f;
		}

		//COLLISION METHODS
		//Collide with physical bodies
		public void OnCollisionEnter2D(Collision2D a_CollidedObject)
		{
			if(m_bImpact == false)
			{
				switch(a_CollidedObject.gameObject.tag.ToString())
				{
				case "Character":

					// When the projectile touches its owner, nothing happens and it keeps flying.
					if(IsCollidedWithOwnerCheck(a_CollidedObject) == false)
					{
						Debug.Log("Collision with player.  Bring on the pain.");
					
						// The damage is recalculated at the moment of contact, so it reflects the
						// current speed.
						RecalculateCurrentDamageData();
					
						a_CollidedObject.gameObject.GetComponent<ERCharacter.CharacterBase>().AttemptInflictInjuryToMe(transform.position,m_DamageData,m_fOwnerAtkStat,true);
						SetThisToDispurse();
					}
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

				// Items do not cause dispersal, so the projectile passes on.
				case "Item":

					Debug.Log("Collision with an item.  May move item?  May ignore item all together?");
				break;

				default:

					Debug.Log("Unknown or unnamed tag of collision");
				break;
				}
			}
		}
		private bool IsCollidedWithOwnerCheck(Collision2D a_CollidedObject)
		{
			if(a_CollidedObject.gameObject.GetComponent<ERCharacter.CharacterBase>().getInputID() == m_DamageData.i_sDOwnerID)
			{
				return(true);
			}
			else
			{
				return(false);
			}
		}


		//Collide with triggers
		public void OnTriggerEnter2D(Collider2D a_CollidedObject)
		{
			if(m_bImpact == false)
			{
				switch(a_CollidedObject.gameObject.tag.ToString())
				{
				case "Character":

					if(IsTriggerWithOwnerCheck(a_CollidedObject) == false)
					{
						Debug.Log("Entered player trigger.  Bring on the pain.");

						RecalculateCurrentDamageData();
	
						a_CollidedObject.gameObject.GetComponent<ERCharacter.CharacterBase>().AttemptInflictInjuryToMe(transform.position,m_DamageData,m_fOwnerAtkStat,true);
						SetThisToDispurse();
					}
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
					Debug.Log("Unknown or unnamed tag of trigger.");
				break;
				}
			}
		}
		private bool IsTriggerWithOwnerCheck(Collider2D a_CollidedObject)
		{
			if(a_CollidedObject.gameObject.GetComponent<ERCharacter.CharacterBase>().getInputID() == m_DamageData.i_sDOwnerID)
			{
				return(true);
			}
			else
			{
				return(false);
			}
		}

		void SetThisToDispurse()
		{
			// audio and rigidbody2D are Unity's Component shortcut properties, and they need an
			// AudioSource and a Rigidbody2D on this object.
			audio.Stop();
			audio.clip = m_SFXDispurse;
			audio.Play();

			rigidbody2D.velocity = Vector2.zero;

			// m_iCurrentFrame was set in Update and is an absolute frame count, which matches what
			// NaturalDecayManager compares against.
			m_iImpactFrame = m_iCurrentFrame;
			m_bImpact = true;

			// Putting the body to sleep after zeroing its velocity keeps it still until it is
			// destroyed.
			gameObject.GetComponent<Rigidbody2D>().Sleep();
		}
	}
}
