// Jobs 1 to 3 and 13: match start, camera and labels, HUD, faint and respawn.
using System.Linq;
using ERCharacter;
using ProjectileBase;
using UnityEngine;
using Xunit;

public class MatchTests
{
    private static readonly Vector2[] s_v2Spawns = { new Vector2(5.5f, 7f), new Vector2(-2.75f, 4f), new Vector2(-9.5f, 15.25f),
                                                     new Vector2(-2f, 8.5f), new Vector2(-17f, 8.5f), new Vector2(-15.5f, 4f) };

    /// <summary>
    /// Returns the index of the spawn point at this position, or -1 if none matches. The x must
    /// match exactly, and the y may differ by under 0.05.
    /// </summary>
    private static int SpawnIndex(Vector3 a_v3Position)
    {
        //>One physics step of falling at most.
        return System.Array.FindIndex(s_v2Spawns, l_S => l_S.x == a_v3Position.x && System.Math.Abs(l_S.y - a_v3Position.y) < 0.05f);
    }

    [Fact]
    public void MatchStart_TwoKaizenAtDifferentSpawnPoints_LandIdle_PortraitsDrawn()
    {
        // Each seed from 1 to 8 gives a match held just one frame, so the fighters are still at
        // their spawn points. Both must be found, and at different points.
        for (int l_iSeed = 1; l_iSeed <= 8; ++l_iSeed)
        {
            Match l_Match = new Match(1, l_iSeed);
            int l_iSpawn1 = SpawnIndex(l_Match.P(1).transform.position), l_iSpawn2 = SpawnIndex(l_Match.P(2).transform.position);
            Assert.True(l_iSpawn1 >= 0 && l_iSpawn2 >= 0);
            Assert.NotEqual(l_iSpawn1, l_iSpawn2);
        }

        Match l_Game = new Match(60);
        for (int i = 1; i <= 2; ++i)
        {
            Assert.IsType<Kaizen>(l_Game.P(i));
            Assert.Equal(i, l_Game.P(i).getInputID());
            Assert.Equal(eCharacterState.ePSIdle, l_Game.P(i).m_PlayState);
            // Two decimals of precision accept any resting height at the standing y.
            Assert.Equal(Match.c_fStandingY, l_Game.P(i).transform.position.y, 2);
        }
        // No third fighter exists.
        Assert.Null(l_Game.P(3));
        // Both large portraits draw the same region of the sheet, since both fighters are Kaizen.
        Assert.Equal(2, Engine.Drawn.Count(l_D => l_D.texture == "LargeCharGUI" && l_D.texCoords.Equals(new Rect(0f, 0.5f, 0.25f, 0.5f))));
        Assert.Equal(2, Engine.Drawn.Count(l_D => l_D.texture == "SmallCharGUI"));
    }

    [Fact]
    public void Camera_EasesTowardThePlayersAverageInsideItsLimits_LabelsStayOnScreen()
    {
        Match l_Match = new Match(1);
        Camera l_Camera = l_Match.m_Stage.m_Camera.camera;
        // Orthographic size is half the view height in world units. The expected value makes the
        // screen height 32 pixels per unit.
        Assert.Equal(Stage.c_iScreenHeight / 2f / 32f, l_Camera.orthographicSize);

        //>Player 1 far off to the left: his label is held at the screen's edge.
        l_Match.Place(1, -19f);
        l_Match.Place(2, -2f);
        l_Match.Hold(1);
        GUIDrawn l_Label1 = Engine.Drawn.Single(l_D => l_D.text == "1P");
        // The label is clamped to 5% of the screen width, less 12, even though the player stands
        // further left.
        Assert.Equal(0.05f * Stage.c_iScreenWidth - 12f, l_Label1.rect.x);
        // Player 2's label is drawn past that edge, so the clamp holds only for a player outside
        // the view.
        Assert.Contains(Engine.Drawn, l_D => l_D.text == "2P" && l_D.rect.x > 0.05f * Stage.c_iScreenWidth);

        float l_fStartX = l_Camera.transform.position.x;
        l_Match.Place(1, -6f);
        l_Match.Place(2, -2f);
        l_Match.Hold(60);
        Vector3 l_v3Camera = l_Camera.transform.position;
        // The players' average x is -4. After 60 frames the camera lies between -4 and one unit
        // short of its start, so it eases rather than jumps.
        Assert.InRange(l_v3Camera.x, -4f, l_fStartX - 1f); //>Toward x -4, not there yet.
        Assert.Equal(7.75f, l_v3Camera.y, 3); //>Players below the lowest camera height.

        l_Match.Place(1, -19f);
        l_Match.Place(2, -18f);
        // Their average is -18.5, beyond the limit. After 600 frames the camera rests at the limit
        // of -10 instead.
        l_Match.Hold(600);
        Assert.InRange(l_Camera.transform.position.x, -10f, -9.9f); //>The left limit.
    }

    [Fact]
    public void Hud_HealthGrowsAndFlaresOnAHit_GaugeFillsUp_AilmentIconShrinks_KOWhenFainted()
    {
        Match l_Match = new Match(90);
        Assert.Equal("    0.0%", l_Match.HealthLabel(2).text);
        Assert.Equal(12, l_Match.HealthLabel(2).fontSize);
        float l_fGauge = l_Match.GaugeFill(2).rect.height;
        l_Match.Hold(30);
        Assert.True(l_Match.GaugeFill(2).rect.height > l_fGauge);

        l_Match.Place(1, 0f);
        l_Match.Place(2, 0.8f);
        l_Match.Hold(1, "P1 Attack");
        l_Match.Hold(4); //>Start-up; the hit lands on the first active frame.
        GUIDrawn l_Health = l_Match.HealthLabel(2);
        // The invariant culture parses the '.' decimal point whatever the machine's locale.
        Assert.InRange(float.Parse(l_Health.text.TrimEnd('%'), System.Globalization.CultureInfo.InvariantCulture), 4.8f, 5.2f);
        Assert.True(l_Health.fontSize > 12);
        l_Match.Hold(4);
        Assert.Equal(12, l_Match.HealthLabel(2).fontSize);
        // Four frames later the font size is back to 12, but the colour still carries the tint.
        Assert.NotEqual(Color.white, l_Match.HealthLabel(2).color); //>Tinted toward yellow.

        // The hit is built like FightingTests.Damage but without setting a dizzy power, so that
        // field keeps the value Initialize gives it.
        sDamage l_Burn = new sDamage();
        l_Burn.Initialize();
        l_Burn.eA_sDAilmentType = eAilment.eAilBurn;
        l_Burn.f_sDAilmentProbability = 1f;
        l_Match.P(1).AttemptInflictInjuryToMe(Vector3.zero, l_Burn, 100f, false);
        l_Match.Hold(1);
        Assert.Equal(64f, l_Match.AilmentIcon(1).rect.width);
        l_Match.Hold(37);
        Assert.InRange(l_Match.AilmentIcon(1).rect.width, 17f, 63f);
        l_Match.Hold(10);
        // Worked: the width starts at 64, is in between after 38 frames, and reaches 16 after 48.
        Assert.Equal(16f, l_Match.AilmentIcon(1).rect.width);

        l_Match.Hold(1, "Alpha2");
        Assert.Equal("K.O.", l_Match.HealthLabel(2).text);
    }

    [Fact]
    public void Faint_KeyFaintsThePlayer_ExplosionFliesApartHisWay_HeRespawnsAsANewKaizen()
    {
        Match l_Match = new Match(60);
        // Three frames of left input turn player 1 to face left, and ten idle frames let him
        // settle before the faint.
        l_Match.Hold(3, "P1 Horizontal=-1");
        l_Match.Hold(10);
        CharacterBase l_OldBody = l_Match.P(1), l_Other = l_Match.P(2);

        l_Match.Hold(1, "Alpha1");
        Assert.Equal(eCharacterState.ePSFaint, l_OldBody.m_PlayState);
        Assert.Equal("K.O.", l_Match.HealthLabel(1).text);
        l_Match.Hold(12);
        Assert.True(l_OldBody.GetComponent<SpriteRenderer>().color.r < 1f); //>Fading out.
        l_Match.Hold(11);
        // Twenty-three frames after the key there is still no explosion clone.
        Assert.Empty(l_Match.Spawned("KaizenDeath"));

        l_Match.Hold(1); //>24 frames after the key.
        GameObject l_Explosion = l_Match.Spawned("KaizenDeath").Single();
        Assert.Equal(-1f, l_Explosion.transform.localScale.x); //>He faced left.
        // The old body has been destroyed, which Unity's == null reports.
        Assert.True(l_OldBody == null);
        CharacterBase l_NewBody = l_Match.P(1);
        Assert.NotSame(l_OldBody, l_NewBody);
        Assert.Equal(1, l_NewBody.getInputID());
        // The new body has the same input ID and appears at one of the six spawn points.
        Assert.True(SpawnIndex(l_NewBody.transform.position) >= 0);

        DeathExplosion l_Fragments = l_Explosion.GetComponent<DeathExplosion>();
        l_Match.Hold(10);
        // Fragment 1 flies left and fragment 8 flies down, each more than one unit from the
        // explosion's centre.
        Assert.True(l_Fragments.m_Fragment1.transform.position.x < l_Explosion.transform.position.x - 1f);
        Assert.True(l_Fragments.m_Fragment8.transform.position.y < l_Explosion.transform.position.y - 1f);
        l_Match.Hold(20);
        Assert.Single(l_Match.Spawned("KaizenDeath"));
        l_Match.Hold(1);
        // The explosion lasts exactly 31 frames: present 30 frames after it appears, gone on the
        // 31st.
        Assert.Empty(l_Match.Spawned("KaizenDeath"));

        l_Match.Hold(60);
        Assert.Equal(eCharacterState.ePSIdle, l_NewBody.m_PlayState);
        Assert.Same(l_Other, l_Match.P(2));
        // Player 2 is the same object and still has no damage, so the faint and respawn leave him
        // untouched.
        Assert.Equal(0f, l_Other.m_fHealth);
    }
}
