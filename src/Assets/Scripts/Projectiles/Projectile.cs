/*
 * Defines sDamage, the hit description that projectiles fill in and pass to
 * CharacterBase.AttemptInflictInjuryToMe, plus a Projectile component with empty Start and Update.
 */
using UnityEngine;

namespace ProjectileBase
{
	public struct sDamage
	{
		/// <summary>
		/// Not touched by Initialize, so it keeps any value set before or after that call.
		/// </summary>
		public int i_sDOwnerID;
		public Vector3 v3_sDLocalPosition;
		public float f_sDHitBoxWidth;
		public float f_sDHitBoxHeight;
		public eElement eEl_sDElementType;
		public float f_sDAttackPower;
		public float f_sDXAxisAtkForce;
		public float f_sDYAxisAtkForce;
		public float f_sDDizzyPower;
		public float f_sDStunForce;
		public float f_sDBlockedStunForce;
		public float f_sDBlockedElementalDrain;
		public eAilment eA_sDAilmentType;
		public float f_sDAilmentProbability;
		public float f_sDRandomizeRange;

		/// <summary>
		/// Resets every field except i_sDOwnerID and f_sDBlockedElementalDrain. It leaves the
		/// randomize range at 0.0625 rather than 0.
		/// </summary>
		public void Initialize()
		{
			v3_sDLocalPosition = Vector3.zero;
			f_sDHitBoxHeight = 0f;
			f_sDHitBoxWidth = 0f;
			eEl_sDElementType = eElement.eElementNULL;
			f_sDAttackPower = 0f;
			f_sDXAxisAtkForce = 0f;
			f_sDYAxisAtkForce = 0f;
			f_sDDizzyPower = 0f;
			f_sDStunForce = 0f;
			f_sDBlockedStunForce = 0f;
			eA_sDAilmentType = eAilment.eAilNA;
			f_sDAilmentProbability = 0f;
			f_sDRandomizeRange = .0625f;
		}
	}

	public class Projectile : MonoBehaviour
	{
	    // Use this for initialization
	    void Start () {
	    
	    }
	    
	    // Update is called once per frame
	    void Update () {
	    
	    }
	}
}
