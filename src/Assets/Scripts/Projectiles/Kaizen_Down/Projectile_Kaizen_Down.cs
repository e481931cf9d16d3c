/*
 * A stationary wind hazard that scales up over its first 16 frames, holds full size, squashes
 * vertically from frame 80 and destroys itself at frame 96. Its three child sprites sway sideways
 * at a random speed chosen in Initialize. The spawner calls Initialize to give the owner ID,
 * attack stat and facing, and Start builds the fixed damage values. Each collision or trigger with
 * a character other than the owner hurts that character once, and its ID is recorded so later
 * contacts do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ProjectileBase.Kaizen_Down
{
	public class Projectile_Kaizen_Down : MonoBehaviour
	{

		//PRIVATE CONSTANTS
		private const int c_iMaxFrameLife = 96;
		/// <summary>
		/// Sideways sway amplitude of the funnel sprite in local units; the two current sprites use
		/// twice this.
		/// </summary>
		private const float c_fMaxFunnelOffsetRange = .125f;
		private const float c_fMaxCurrentOffsetRange = .25f;
		/// <summary>
		/// Bounds of the random sway frequency in radians per second, applied to
		/// Time.timeSinceLevelLoad.
		/// </summary>
		private const float c_fMinOffsetSpeed = 100f;
		private const float c_fMaxOffsetSpeed = 256f;
		private const int c_iBirthingEndFrame = 16;
		private const int c_iDyingStartFrame = 80;
		private const float c_fGrowthHeight = 1.5f;

		

		//PUBLIC VARIABLES
		public GameObject m_GOFunnel;
		public GameObject m_GOCurrent_Background;
		public GameObject m_GOCurrent_Foreground;


		//PRIVATE VARIABLES
		protected List<int> m_lstInjuredIDs;
		bool m_bRendering;
		int m_iBirthFrame;
		int m_iCurrentFrame;
		sDamage m_DamageData;
		Vector3 m_v3StartingPos;
		float m_fOwnerAttackStat;
		float m_fOffsetRandomizer;

		// PUBLIC METHODS
		// Use this for initialization
		void Start ()
		{
			m_iBirthFrame = Time.frameCount;
			m_v3StartingPos = transform.position;
			m_lstInjuredIDs = new List<int>();
			InitializeDamageData();
		}
		
		// Update is called once per frame
		void Update ()
		{

			// Frames since birth, which is 0 on the first Update because Start runs on that same
			// frame.
			m_iCurrentFrame = Time.frameCount - m_iBirthFrame;

			if(m_iCurrentFrame >= c_iMaxFrameLife)
			{
				Destroy(gameObject);
				return;
			}
			else
			{

				//Stage 1
				if(m_iCurrentFrame <= c_iBirthingEndFrame)
				{
					// The three sprite renderers are enabled once, starting one frame after birth;
					// m_bRendering keeps this from repeating.
					if(!m_bRendering && m_iCurrentFrame > 0)
					{
						m_bRendering = true;
						m_GOCurrent_Background.GetComponent<SpriteRenderer>().enabled = true;
						m_GOFunnel.GetComponent<SpriteRenderer>().enabled = true;
						m_GOCurrent_Foreground.GetComponent<SpriteRenderer>().enabled = true;
					}
					
					// Snapping to exactly 1 at frame 16 means the hold phase starts at full size.
					if(m_iCurrentFrame == c_iBirthingEndFrame)
					{
						this.transform.localScale = new Vector3(1f,1f,1f);
					}
					else
					{
						// Uniform scale rises linearly, e.g. frame 4 gives 4/16 = 0.25, and frame
						// 0 gives scale 0. The position is reset to the spawn point on each growth
						// frame.
						float fPercentageDone = (float)m_iCurrentFrame/c_iBirthingEndFrame;
						
						this.transform.localScale = new Vector3(fPercentageDone,fPercentageDone,fPercentageDone);
						this.transform.position = m_v3StartingPos;
					}
				}
				else if (m_iCurrentFrame >= c_iDyingStartFrame)
				{
					if(m_iCurrentFrame >= c_iMaxFrameLife)
					{
						m_bRendering = true;
						m_GOCurrent_Background.GetComponent<SpriteRenderer>().enabled = true;
						m_GOFunnel.GetComponent<SpriteRenderer>().enabled = true;
						m_GOCurrent_Foreground.GetComponent<SpriteRenderer>().enabled = true;
					}
					else
					{
						// Only the y scale shrinks: frame 80 gives 1, frame 88 gives 0.5 and frame
						// 95 gives 0.0625. The divisor 16 matches the span from 80 to 96.
						float fPercentageDone = 1f-((float)(m_iCurrentFrame-c_iDyingStartFrame)/16f);
					
						this.transform.localScale = new Vector3(this.transform.localScale.x,fPercentageDone,this.transform.localScale.z);
						this.transform.position = m_v3StartingPos;
					}
				}

				// The funnel follows sine and both currents follow cosine at the same frequency,
				// so the currents sway together, a quarter cycle apart from the funnel. The
				// currents also swing twice as far (±0.25 against ±0.125).
				m_GOFunnel.transform.localPosition = new Vector3(Mathf.Sin(Time.timeSinceLevelLoad*m_fOffsetRandomizer) * c_fMaxFunnelOffsetRange,0f,0f);
				m_GOCurrent_Background.transform.localPosition = new Vector3(Mathf.Cos(Time.timeSinceLevelLoad*m_fOffsetRandomizer) * c_fMaxCurrentOffsetRange,0f,0f);
				m_GOCurrent_Foreground.transform.localPosition = new Vector3(Mathf.Cos(Time.timeSinceLevelLoad*m_fOffsetRandomizer) * c_fMaxCurrentOffsetRange,0f,0f);

			}
		}

		/// <summary>
		/// Sets the owner ID straight on m_DamageData. sDamage.Initialize does not reset
		/// i_sDOwnerID, so the value survives InitializeDamageData in Start.
		/// </summary>
		public void Initialize(int a_iOwnerID, bool a_bFaceRight, float a_fOwnerAtkWithAilment)
		{
			m_DamageData.i_sDOwnerID = a_iOwnerID;
			m_fOwnerAttackStat = a_fOwnerAtkWithAilment;
			m_fOffsetRandomizer = Random.Range(c_fMinOffsetSpeed,c_fMaxOffsetSpeed);

			if(!a_bFaceRight)
			{
				// Facing left negates each child's local x scale, which mirrors the sprites. The
				// knockback force in the damage data does not change with facing.
				m_GOFunnel.transform.localScale = new Vector3(-m_GOFunnel.transform.localScale.x,m_GOFunnel.transform.localScale.y,m_GOFunnel.transform.localScale.z);
				m_GOCurrent_Background.transform.localScale = new Vector3(-m_GOCurrent_Background.transform.localScale.x,m_GOCurrent_Background.transform.localScale.y,m_GOCurrent_Background.transform.localScale.z);
				m_GOCurrent_Foreground.transform.localScale = new Vector3(-m_GOCurrent_Foreground.transform.localScale.x,m_GOCurrent_Foreground.transform.localScale.y,m_GOCurrent_Foreground.transform.localScale.z);
			}
		}


		// PRIVATE METHODS
		void InitializeDamageData()
		{
			m_DamageData.Initialize();
			// The hitbox size is copied from this object's BoxCollider2D, so the component must
			// exist when Start runs.
			m_DamageData.f_sDHitBoxHeight = gameObject.GetComponent<BoxCollider2D>().size.y;
			m_DamageData.f_sDHitBoxWidth = gameObject.GetComponent<BoxCollider2D>().size.x;
			m_DamageData.eEl_sDElementType = eElement.eElementWind;
			m_DamageData.f_sDAttackPower = 16.5f;
			// The x knockback is fixed at -615 whichever way the hazard faces.
			m_DamageData.f_sDXAxisAtkForce = -615f;
			m_DamageData.f_sDYAxisAtkForce = 220f;
			m_DamageData.f_sDDizzyPower = 115f;
			m_DamageData.f_sDStunForce = 23f;
			m_DamageData.f_sDBlockedStunForce = 13f;
			m_DamageData.eA_sDAilmentType = eAilment.eAilMystify;
			m_DamageData.f_sDAilmentProbability = .15f;
			m_DamageData.f_sDRandomizeRange = .125f;
		}

	
		//COLLISION METHODS

		//Collide with physical bodies
		public void OnCollisionEnter2D(Collision2D a_CollidedObject)
		{
			// The already-hit check runs for every tag, but only Character contacts add IDs to the
			// list.
			if(m_lstInjuredIDs.IndexOf(a_CollidedObject.transform.GetInstanceID()) == -1 )
			{
				switch(a_CollidedObject.gameObject.tag.ToString())
				{
				case "Character":
					// Contact with the owner's own character is ignored and not recorded, so the
					// owner is never hurt.
					if(IsCollidedWithOwnerCheck(a_CollidedObject) == false)
					{
						Debug.Log("Collision with player.  Bring on the pain.");
						a_CollidedObject.gameObject.GetComponent<ERCharacter.CharacterBase>().AttemptInflictInjuryToMe(transform.position,m_DamageData,m_fOwnerAttackStat,true);
						m_lstInjuredIDs.Add(a_CollidedObject.transform.GetInstanceID());
					}
					break;


				case "Projectile":
					Debug.Log("Collision with another projectile.");
					break;


				case "Platform":
					Debug.Log("Collision with a platform.");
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
		private bool IsCollidedWithOwnerCheck(Collision2D a_CollidedObject)
		{
			// Assumes every object tagged "Character" carries a CharacterBase, and compares that
			// character's input ID with the stored owner ID.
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
			// This follows the same path as OnCollisionEnter2D, for trigger colliders.
			if(m_lstInjuredIDs.IndexOf(a_CollidedObject.transform.GetInstanceID()) == -1 )
			{
				switch(a_CollidedObject.gameObject.tag.ToString())
				{
				case "Character":
					if(IsTriggerWithOwnerCheck(a_CollidedObject) == false)
					{
						Debug.Log("Entered player trigger.  Bring on the pain.");
						a_CollidedObject.gameObject.GetComponent<ERCharacter.CharacterBase>().AttemptInflictInjuryToMe(transform.position,m_DamageData,m_fOwnerAttackStat,true);
						m_lstInjuredIDs.Add(a_CollidedObject.transform.GetInstanceID());
					}
					break;
				
				case "Projectile":
					Debug.Log("Trigger with another projectile.");
					break;
				
				case "Platform":
					Debug.Log("Trigger with a platform.");
					break;
				
				// Landscape triggers are ignored without logging.
				case "Landscape":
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

	}
}
