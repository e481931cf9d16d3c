/*
 * Keeps the camera inside a fixed rectangle while it follows a target point, and sizes the
 * orthographic view from the screen height. GameplayManager passes in the target each frame, and
 * the camera eases toward it after clamping. The limits are set in Awake, so they must be in place
 * before the first UpdateCameraPosition call.
 */
using UnityEngine;

public class GameplayCamera : MonoBehaviour
{
    #region CONSTS
    private const float c_fPixelTileSize = 32.0f;
    #endregion

    #region PRIVATE VARS
    private float m_fXMaxLimit;
    private float m_fXMinLimit;
    private float m_fYMaxLimit;
    private float m_fYMinLimit;
    #endregion

    #region UNITY CALLED FUNCTIONS
    public void Awake()
    {
        // Orthographic size is half the view height in world units, so dividing by 32 gives one
        // world unit per 32 pixels; a 640-pixel-tall screen gives 10, a view 20 units tall.
        camera.orthographicSize = Screen.height / 2.0f / c_fPixelTileSize;
        Debug.Log("Orthographic Size set to: " + camera.orthographicSize.ToString());
        m_fXMaxLimit = 6.0f;
        m_fXMinLimit = -10.0f;
        m_fYMaxLimit = 13.50f;
        m_fYMinLimit = 7.75f;
    }

    void Start()
    {
        Application.targetFrameRate = 60;
    }

    // Update is called once per frame
    void Update()
    {
    }
    #endregion

    public void UpdateCameraPosition(Vector3 a_AveragePos, Rect a_ExtremePos)
    {
        Vector3 l_v3CamPos = a_AveragePos;

        if (l_v3CamPos.x < m_fXMinLimit)
        {
            l_v3CamPos.x = m_fXMinLimit;
        }
        else if (l_v3CamPos.x > m_fXMaxLimit)
        {
            l_v3CamPos.x = m_fXMaxLimit;
        }

        if (l_v3CamPos.y < m_fYMinLimit)
        {
            l_v3CamPos.y = m_fYMinLimit;
        }
        else if (l_v3CamPos.y > m_fYMaxLimit)
        {
            l_v3CamPos.y = m_fYMaxLimit;
        }

        

        // Using Time.deltaTime as the lerp fraction moves the camera a small share of the
        // remaining gap each frame (about 1/60 at 60 fps), so it trails the target instead of
        // snapping.
        transform.position = Vector3.Lerp(transform.position, l_v3CamPos, Time.deltaTime);
    }
} // class GameplayCamera : MonoBehaviour
