// Test helper: a match on the example's stage, driven through its runner, and what its screen shows.
using System.Collections.Generic;
using System.Linq;
using ERCharacter;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Engine and Program are reached statically and shared by every match, so the assembly runs its
/// tests one at a time.
/// </summary>
public class Match
{
    public const float c_fStandingY = Stage.c_fFloorTop + 0.375f; //>Idle collider resting on the floor.

    public Stage m_Stage;

    //>A new match, held until both fighters have landed and stand idle.
    public Match(int a_iFrames = 60, int a_iSeed = Stage.c_iSeed)
    {
        m_Stage = new Stage(a_iSeed);
        Hold(a_iFrames);
    }

    public void Hold(int a_iFrames, params string[] a_sInputs)
    {
        Program.Hold(a_iFrames, a_sInputs);
    }

    public CharacterBase P(int a_iPlayer)
    {
        return m_Stage.Fighter(a_iPlayer);
    }

    //>Stands the fighter at x on the floor, at rest.
    public void Place(int a_iPlayer, float a_fX, float a_fY = c_fStandingY)
    {
        P(a_iPlayer).transform.position = new Vector3(a_fX, a_fY, 0f);
        P(a_iPlayer).rigidbody2D.velocity = Vector2.zero;
    }

    public List<GameObject> Spawned(string a_sName)
    {
        // Unity names an instantiated copy after its prefab with "(Clone)" appended, so only
        // spawned copies match.
        return Engine.Spawned.Where(l_GO => l_GO.name == a_sName + "(Clone)").ToList();
    }

    #region SCREEN
    //>The player's HUD column, as CharacterBase.OnGUI places it.
    private static float Column(int a_iPlayer) { return Stage.c_iScreenWidth / 6f * a_iPlayer; }

    public GUIDrawn HealthLabel(int a_iPlayer)
    {
        // The "1P" and "2P" labels are excluded by text, and the health label sits 24 px right of
        // its column. Single throws unless exactly one label matches.
        return Engine.Drawn.Single(l_D => l_D.text != null && l_D.text != "1P" && l_D.text != "2P" && l_D.rect.x == Column(a_iPlayer) + 24f);
    }

    public GUIDrawn GaugeFill(int a_iPlayer)
    {
        // The fill is told from the frame by its texCoords.x, which is 0.5 here and 0 for the
        // frame.
        return Engine.Drawn.Single(l_D => l_D.texture == "ElementalGaugeGUI" && l_D.texCoords.x == 0.5f && l_D.rect.x == Column(a_iPlayer));
    }

    public GUIDrawn GaugeFrame(int a_iPlayer)
    {
        return Engine.Drawn.Single(l_D => l_D.texture == "ElementalGaugeGUI" && l_D.texCoords.x == 0f && l_D.rect.x == Column(a_iPlayer));
    }

    //>The gauge in points, read off the fill's height (64 px for 100).
    public float Gauge(int a_iPlayer)
    {
        // A 32 px fill reads as 50 points.
        return GaugeFill(a_iPlayer).rect.height / 64f * 100f;
    }

    public GUIDrawn AilmentIcon(int a_iPlayer)
    {
        // This returns null when the fighter has no ailment. The next player's column bounds the
        // search.
        return Engine.Drawn.SingleOrDefault(l_D => l_D.texture == "AilmentGUI" && l_D.rect.x >= Column(a_iPlayer) && l_D.rect.x < Column(a_iPlayer + 1));
    }
    #endregion
}
