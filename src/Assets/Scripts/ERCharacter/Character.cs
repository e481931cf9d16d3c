/*
 * Declares two enums, one for character states and one for player input styles; members count up
 * from zero in declaration order.
 */
using UnityEngine;
using ProjectileBase;

namespace ERCharacter
{
	public enum eCharacterState
	{
		ePSIdle = 0,
		ePSWalk,
		ePSGuard,
		ePSDuck,
		ePSJumpPrep,
		ePSJump,
		ePSInjured,
		ePSStandAttack,
		ePSDuckAttack,
		ePSUpAttack,
		ePSJumpAttack,
		ePSStandSpecial,
		ePSDuckSpecial,
		ePSUpSpecial,
		ePSJumpSpecial,
		ePSFaint,
		ePSLanding
	};

	public enum ePlayerInputStyle
	{
		ePSNoInput = 0,
		ePSStandard,
		ePSSpecial,
		ePSPause
	}
}
