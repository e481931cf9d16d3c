/*
 * Each frame, averages the positions of every player-controlled character and sends that point to
 * GameplayCamera, along with a rectangle bounding those characters. OnGUI draws a "1P"-style label
 * over each player character. It converts the world position to viewport coordinates and then to
 * GUI pixels, and keeps the label on screen near the edges when the character leaves the view.
 * Both inspector references must be set. Character objects and input styles are read from
 * CharacterManager by slot index, so the two arrays must line up slot for slot.
 */
using UnityEngine;
using ERCharManager;

public class GameplayManager : MonoBehaviour
{
    #region CONST
    private const float c_fLabelTopLimit = 0.90f;
    private const float c_fLabelBottomLimit = 0.0125f;
    private const float c_fLabelWidth = 24.0f;
    private const float c_fLabelHeight = 24.0f;
    private const float c_fLabelYAxisShift = 48.0f;
    private const float c_fLabelLeftLimit = 0.05f;
    private const float c_fLabelRightLimit = 0.95f;
    private const float c_fLabelXAxisShift = 12.0f;
    #endregion

    public CharacterManager m_CharacterManager;
    public GameplayCamera m_Camera;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        UpdateCameraPosition();
    }

    void OnGUI()
    {
        // Depth 0 is lower than CharacterManager's GUI depth of 5, so these labels draw on top of
        // its portraits.
        GUI.depth = 0;
        eCMInput[] l_InputArray = m_CharacterManager.getInputStyleArray();
        // Four slots are assumed here, matching CharacterManager's slot count; empty slots are
        // skipped by the null check.
        for (int i = 0; i < 4; ++i)
        {
            GameObject l_GObject = m_CharacterManager.getCharacterArray(i);
            if (l_GObject != null && l_InputArray[i] == eCMInput.eCMIPlayer)
            {
                // Slot index 0 formats as "1P", slot 1 as "2P".
                string l_PlayerText = string.Format("{0:n0}P", i + 1);

                // Viewport x and y run from 0 to 1 across the visible area, and go outside that
                // range when the character is off view.
                Vector3 l_v3LabelPos = m_Camera.camera.WorldToViewportPoint(l_GObject.transform.position);
                // X inside 0.05 to 0.95 scales straight to pixels (0.5 on an 800-wide screen gives
                // 400); outside that range it is pinned at 5% or 95% of the width.
                if (l_v3LabelPos.x < c_fLabelLeftLimit)
                {
                    l_v3LabelPos.x = c_fLabelLeftLimit * Screen.width;
                }
                else if (l_v3LabelPos.x > c_fLabelRightLimit)
                {
                    l_v3LabelPos.x = c_fLabelRightLimit * Screen.width;
                }
                else
                {
                    l_v3LabelPos.x = l_v3LabelPos.x * Screen.width;
                }

                // Viewport y grows upward but GUI y grows downward, so the value is flipped as (1
                // - y) * height: y 0.25 on a 600-high screen gives 450. Below 0.0125 the label
                // sticks at the bottom edge; above 0.9 it stays 10% down from the top.
                if (l_v3LabelPos.y < c_fLabelBottomLimit)
                {
                    l_v3LabelPos.y = (1.0f - c_fLabelBottomLimit) * Screen.height;
                }
                else if (l_v3LabelPos.y > c_fLabelTopLimit)
                {
                    l_v3LabelPos.y = (1.0f - c_fLabelTopLimit) * Screen.height;
                }
                else
                {
                    l_v3LabelPos.y = (-l_v3LabelPos.y + 1.0f) * Screen.height;
                }
                // Shifting left 12 and up 48 centres the 24-pixel-wide label horizontally on the
                // character and places it above them.
                GUI.Label(new Rect(l_v3LabelPos.x - c_fLabelXAxisShift, l_v3LabelPos.y - c_fLabelYAxisShift,
                    c_fLabelWidth, c_fLabelHeight), l_PlayerText);
            }
        }
    }

    private void UpdateCameraPosition()
    {
        // The first pass only detects whether any slot is player-controlled; the second pass does
        // the summing.
        bool l_bUserExists = false;
        eCMInput[] l_InputArray = m_CharacterManager.getInputStyleArray();
        for (int i = 0; i < l_InputArray.Length; ++i)
        {
            if (l_InputArray[i] == eCMInput.eCMIPlayer)
            {
                l_bUserExists = true;
            }
        }

        // The bounding rect starts at zero size and is seeded by the first player found.
        Rect l_ExtremePoints = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
        Vector3 l_AveragePos = Vector3.zero;

        int l_iExistingUsers = 0;
        if (l_bUserExists)
        {
            for (int i = 0; i < l_InputArray.Length; ++i)
            {
                if (l_InputArray[i] == eCMInput.eCMIPlayer)
                {
                    l_iExistingUsers++;
                    GameObject l_GObject = m_CharacterManager.getCharacterArray(i);
                    // Z is held at -10, keeping the camera in front of characters that
                    // CharacterManager spawns at z 0.
                    l_AveragePos = new Vector3(l_AveragePos.x + l_GObject.transform.position.x,
                        l_AveragePos.y + l_GObject.transform.position.y, -10.0f);
                    // The first player makes a zero-size rect at their own point, and each later
                    // player widens it. Unity's xMin/yMin setters move only that edge, so the
                    // opposite edges stay where they are.
                    if (l_iExistingUsers == 1)
                    {
                        l_ExtremePoints = new Rect(l_GObject.transform.position.x, l_GObject.transform.position.y,
                            0.0f, 0.0f);
                    }
                    else
                    {
                        if (l_ExtremePoints.xMin > l_GObject.transform.position.x)
                        {
                            l_ExtremePoints.xMin = l_GObject.transform.position.x;
                        }
                        if (l_ExtremePoints.yMin > l_GObject.transform.position.y)
                        {
                            l_ExtremePoints.yMin = l_GObject.transform.position.y;
                        }
                        if (l_ExtremePoints.xMax < l_GObject.transform.position.x)
                        {
                            l_ExtremePoints.xMax = l_GObject.transform.position.x;
                        }
                        if (l_ExtremePoints.yMax < l_GObject.transform.position.y)
                        {
                            l_ExtremePoints.yMax = l_GObject.transform.position.y;
                        }
                    }
                }
            }
        }

        // The summed x and y are divided by the player count; with players at x 2 and x 6, the
        // camera target x is 4.
        l_AveragePos = new Vector3(l_AveragePos.x / l_iExistingUsers, l_AveragePos.y / l_iExistingUsers, -10.0f);

        m_Camera.UpdateCameraPosition(l_AveragePos, l_ExtremePoints);
    }
}
