/*
 * Declares element and ailment enums with no explicit values, so each enum's first member is zero
 * and the rest follow in order.
 */
namespace ProjectileBase
{
	public enum eElement
	{
		eElementNULL,
		eElementNA,
		eElementWind,
		eElementFire,
		eElementWater,
		eElementEarth,
		eElementExistence,
		eElementPsychic,
		eElementElectric,
		eElementVoid
	}

	public enum eAilment
	{
		eAilNA,
		eAilParlyze,
		eAilBurn,
		eAilMystify,
		eAilSlump,
		eAilPoison,
		eAilBurden,
		eAilDizzy
	}
}
