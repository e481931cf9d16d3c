/*
 * Pushes eight assigned fragment objects outward from their current positions every frame, then
 * destroys the whole effect object after a fixed number of frames. Fragments 1 to 4 move upward
 * and 5 to 8 mirror them downward, and each fragment pairs one slow and one fast axis so the eight
 * paths fan out in different directions.
 */
using UnityEngine;

public class DeathExplosion : MonoBehaviour {

	   /// <summary>
	   /// Base speed in world units per second; Update divides it into a 33 unit/s and a 66 unit/s
	   /// component.
	   /// </summary>
	   const float c_fExplosionSpeed = 99f;
    /// <summary>
    /// Counted in rendered frames, not seconds, so the effect lasts longer in real time at low
    /// frame rates.
    /// </summary>
    const int c_iLifeSpan = 30;

	   public GameObject m_Fragment1;
	   public GameObject m_Fragment2;
	   public GameObject m_Fragment3;
	   public GameObject m_Fragment4;
	   public GameObject m_Fragment5;
	   public GameObject m_Fragment6;
	   public GameObject m_Fragment7;
	   public GameObject m_Fragment8;

	   int m_iBirthFrame;
	   int m_iCurrentFrame;

	   // Use this for initialization
	   void Start () {
	   	// Start and the first Update fall on the same frame, so the lifespan test counts from
	   	// here.
	   	m_iBirthFrame = Time.frameCount;
	   	m_iCurrentFrame = m_iBirthFrame;
	   }
	   
	   // Update is called once per frame
	   void Update () {

	   	m_iCurrentFrame = Time.frameCount;

	   	// With birth at frame 100 the object is destroyed on frame 130; the return stops the
	   	// fragments from moving on that frame.
	   	if(m_iCurrentFrame >= m_iBirthFrame + c_iLifeSpan)
	   	{
	   		Destroy(gameObject);
	   		return;
	   	}

	   	// For example, with deltaTime 0.02 the slow step is 0.66 units and the fast step is 1.32
	   	// units per frame.
	   	float fCurrentExplosionSpeed1 = c_fExplosionSpeed/3f * Time.deltaTime;
	   	float fCurrentExplosionSpeed2 = c_fExplosionSpeed/1.5f * Time.deltaTime;

	   	// The two-argument Vector3 constructor sets z to 0, so each fragment is placed on the z =
	   	// 0 plane.
	   	m_Fragment1.transform.position = new Vector3(m_Fragment1.transform.position.x- fCurrentExplosionSpeed2, m_Fragment1.transform.position.y + fCurrentExplosionSpeed1);
	   	m_Fragment2.transform.position = new Vector3(m_Fragment2.transform.position.x- fCurrentExplosionSpeed1, m_Fragment2.transform.position.y + fCurrentExplosionSpeed2);
	   	m_Fragment3.transform.position = new Vector3(m_Fragment3.transform.position.x+ fCurrentExplosionSpeed1, m_Fragment3.transform.position.y + fCurrentExplosionSpeed2);
	   	m_Fragment4.transform.position = new Vector3(m_Fragment4.transform.position.x+ fCurrentExplosionSpeed2, m_Fragment4.transform.position.y + fCurrentExplosionSpeed1);
	   	// Fragments 5 to 8 mirror 1 to 4 across the horizontal axis by subtracting on y instead of
	   	// adding.
	   	m_Fragment5.transform.position = new Vector3(m_Fragment5.transform.position.x- fCurrentExplosionSpeed2, m_Fragment5.transform.position.y - fCurrentExplosionSpeed1);
	   	m_Fragment6.transform.position = new Vector3(m_Fragment6.transform.position.x- fCurrentExplosionSpeed1, m_Fragment6.transform.position.y - fCurrentExplosionSpeed2);
	   	m_Fragment7.transform.position = new Vector3(m_Fragment7.transform.position.x+ fCurrentExplosionSpeed1, m_Fragment7.transform.position.y - fCurrentExplosionSpeed2);
	   	m_Fragment8.transform.position = new Vector3(m_Fragment8.transform.position.x+ fCurrentExplosionSpeed2, m_Fragment8.transform.position.y - fCurrentExplosionSpeed1);

	   }
}
