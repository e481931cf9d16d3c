/*
 * Plays a 12-frame effect that jitters around its spawn point. Over the first 9 frames it grows
 * from a quarter of its target scale toward full scale, then holds at full scale until it is
 * destroyed. Initialize sets the target scale, and Start records the spawn frame and position used
 * by every later Update.
 */
using UnityEngine;

namespace ProjectileBase.Kaizen_Up
{
    public class Projectile_Kaizen_Up : MonoBehaviour
    {
        #region CONST
        private const int c_iMaxFrameLife = 12;
        private const float c_fGrowthStopPoint = 0.75f;
        private const float c_fCirclingPosAdjust = 0.05f;
        #endregion

        #region PUBLIC VARS
        public GameObject m_GOBackgroundSprite;
        public GameObject m_GOForegroundSprite;
        #endregion

        #region PRIVATE VARS
        private int m_iBirthFrame;
        private int m_iCurrentFrame;
        private float m_fScale = 1.0f;
        private Vector2 m_v2StartingPos = Vector2.zero;
        #endregion

        void Start()
        {
            m_iBirthFrame = Time.frameCount;
            m_iCurrentFrame = m_iBirthFrame;

            m_v2StartingPos = new Vector2(transform.position.x, transform.position.y);
        }

        void Update()
        {
            m_iCurrentFrame = Time.frameCount;

            if (m_iCurrentFrame > m_iBirthFrame + c_iMaxFrameLife)
            {
                Destroy(this.gameObject);
            }
            else
            {
                // Adding whole multiples of π each frame flips sign on alternate frames. X swings
                // to either side of the start by up to 0.05 times sin of the level time, and y
                // alternates between start ∓ 0.025, giving a shake rather than a smooth orbit.
                gameObject.transform.position = new Vector3(m_v2StartingPos.x + 
                    Mathf.Sin(Time.timeSinceLevelLoad + (m_iCurrentFrame * Mathf.PI)) * c_fCirclingPosAdjust,
                    m_v2StartingPos.y - Mathf.Cos(m_iCurrentFrame * Mathf.PI) * 0.5f * c_fCirclingPosAdjust,
                    gameObject.transform.position.z);

                // (int)(12 * 0.75) is 9, so ages 0 to 8 grow as 0.25 × scale + age/12 × scale: age
                // 8 gives about 0.92 × scale, then age 9 snaps to full scale.
                if ((m_iCurrentFrame - m_iBirthFrame) < (int)(c_iMaxFrameLife * c_fGrowthStopPoint)) 
                {
                    float l_fGrowthRatio = (float)(m_iCurrentFrame - m_iBirthFrame) / c_iMaxFrameLife;
                    float l_fCalcSize = (m_fScale * 0.25f) + l_fGrowthRatio * m_fScale;
                    gameObject.transform.localScale = new Vector3(l_fCalcSize, l_fCalcSize, l_fCalcSize);
                }
                else
                {
                    gameObject.transform.localScale = new Vector3(m_fScale, m_fScale, m_fScale);
                }
            }
        }

        public void Initialize(float a_fTransformScale, float a_fAnimationOffset)
        {
            m_fScale = a_fTransformScale;
            gameObject.transform.localScale = new Vector3(m_fScale, m_fScale, m_fScale);
        }
    }
}
