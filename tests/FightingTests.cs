// Jobs 4 to 8: movement, guard, normal attacks, element gauge, ailments and dizzy; and the rules they rest on.
using System.Collections.Generic;
using ERCharacter;
using ProjectileBase;
using UnityEngine;
using Xunit;

public class FightingTests
{
    /// <summary>
    /// Builds a hit that carries only an ailment and dizzy power. Initialize runs before the three
    /// assignments, so they are the last writes to those fields. A probability of 1 makes the
    /// ailment certain rather than a chance.
    /// </summary>
    private static sDamage Damage(eAilment a_Ailment, float a_fDizzyPower)
    {
        sDamage l_Damage = new sDamage();
        l_Damage.Initialize();
        l_Damage.eA_sDAilmentType = a_Ailment;
        l_Damage.f_sDAilmentProbability = 1f;
        l_Damage.f_sDDizzyPower = a_fDizzyPower;
        return l_Damage;
    }

    [Fact]
    public void Movement_WalkTurnDuckJumpAndLand_StepsSoundOnTheLandscape()
    {
        Match l_Match = new Match();
        l_Match.Place(1, -15f);
        CharacterBase l_P1 = l_Match.P(1);
        AudioSource l_Floor = l_Match.m_Stage.m_Landscape.audio;
        // Stopping it here means the isPlaying check after the walk can only be satisfied by the
        // footsteps, not by the landing sound.
        l_Floor.Stop(); //>Still sounding from the landing.
        // Ten frames of right input are enough for three checks: the walk state, movement past
        // -14.5 and the step clip on the landscape's shared audio source.
        l_Match.Hold(10, "P1 Horizontal=1");
        Assert.Equal(eCharacterState.ePSWalk, l_P1.m_PlayState);
        Assert.True(l_P1.transform.position.x > -14.5f);
        Assert.True(l_Floor.isPlaying);
        Assert.Equal("StepSFX", l_Floor.clip.name);

        // Twenty frames of left input turn him round. The turn shows three ways: the facing flag
        // clears, localScale.x of -1 mirrors the sprite, and the velocity points left.
        l_Match.Hold(20, "P1 Horizontal=-1");
        Assert.False(l_P1.getDirectionFaceRight());
        Assert.Equal(-1f, l_P1.transform.localScale.x);
        Assert.True(l_P1.rigidbody2D.velocity.x < 0f);
        l_Match.Hold(3, "P1 Vertical=-1");
        Assert.Equal(eCharacterState.ePSDuck, l_P1.m_PlayState);
        // Two frames without input return him to idle, so the duck lasts only while down is held.
        l_Match.Hold(2);
        Assert.Equal(eCharacterState.ePSIdle, l_P1.m_PlayState);

        // A single frame of Jump enters the preparation state, not the flight itself.
        l_Match.Hold(1, "P1 Jump");
        Assert.Equal(eCharacterState.ePSJumpPrep, l_P1.m_PlayState);
        // Over 90 frames of holding right, this records each distinct state in the order it first
        // appears, and the highest y reached.
        List<eCharacterState> l_lstStates = new List<eCharacterState>();
        float l_fTop = 0f, l_fX = l_P1.transform.position.x;
        for (int i = 0; i < 90; ++i)
        {
            l_Match.Hold(1, "P1 Horizontal=1");
            if (!l_lstStates.Contains(l_P1.m_PlayState)) l_lstStates.Add(l_P1.m_PlayState);
            l_fTop = System.Math.Max(l_fTop, l_P1.transform.position.y);
        }
        // Comparing the whole list checks the order as well as the members. A skipped or reordered
        // state fails, and a walk last shows that the held input resumes walking after the
        // landing.
        Assert.Equal(new[] { eCharacterState.ePSJumpPrep, eCharacterState.ePSJump, eCharacterState.ePSLanding, eCharacterState.ePSWalk }, l_lstStates);
        Assert.True(l_fTop > Match.c_fStandingY + 3f);
        Assert.True(l_P1.transform.position.x > l_fX + 5f); //>Air control.
        // A precision of 1 decimal accepts any landing that settles back at the standing height.
        Assert.Equal(Match.c_fStandingY, l_P1.transform.position.y, 1);
    }

    [Fact]
    public void Guard_HoldsAndDrains_AGuardedHitDrainsTheGaugeDoesLittleDamageAndStuns()
    {
        // Two hundred frames of idle regeneration fill the gauge far enough for 30 frames of
        // guarding plus a blocked drain.
        Match l_Match = new Match(200);
        l_Match.Place(1, 0f);
        // At 0.8 apart, player 2 is inside player 1's stand-attack hit box, the same gap the
        // normal-attack test uses.
        l_Match.Place(2, 0.8f);
        l_Match.Hold(1, "P2 Guard");
        Assert.Equal(eCharacterState.ePSGuard, l_Match.P(2).m_PlayState);
        float l_fGauge = l_Match.Gauge(2);
        l_Match.Hold(30, "P2 Guard");
        // Thirty frames at 20 a second drain 10 points. A precision of 0 absorbs rounding in the
        // pixel-height readout.
        Assert.Equal(l_fGauge - 10f, l_Match.Gauge(2), 0); //>20 a second.

        l_fGauge = l_Match.Gauge(2);
        // The up attack is pressed on a frame in which player 2 is still holding guard, so it
        // meets a raised guard.
        l_Match.Hold(1, "P1 Vertical=1", "P1 Attack", "P2 Guard");
        l_Match.Hold(4, "P2 Guard"); //>The up attack lands.
        Assert.Equal(eCharacterState.ePSGuard, l_Match.P(2).m_PlayState);
        Assert.InRange(l_Match.P(2).m_fHealth, 0.6f, 0.7f); //>5% of the up attack's 13.
        // Worked total: 11 + 5/3 ≈ 12.67 points below the reading taken before the attack.
        Assert.Equal(l_fGauge - 11f - 5f / 3f, l_Match.Gauge(2), 0); //>The blocked drain, and 5 frames of guard.
        l_Match.Hold(4);
        // Four frames after the button is released he is still in guard: the block stun keeps the
        // state. By eight frames he is idle.
        Assert.Equal(eCharacterState.ePSGuard, l_Match.P(2).m_PlayState); //>Stunned in guard, the button released.
        l_Match.Hold(4);
        Assert.Equal(eCharacterState.ePSIdle, l_Match.P(2).m_PlayState);
    }

    [Fact]
    public void Guard_WithTooLittleGaugeForTheHitsDrain_TheHitGoesThrough()
    {
        Match l_Match = new Match(100);
        l_Match.Place(1, 0f);
        l_Match.Place(2, 0.6f);
        l_Match.Hold(1, "P2 Guard");
        // At 0.6 apart the up attack reaches him, the same gap as the unguarded up-attack case.
        l_Match.Hold(1, "P1 Vertical=1", "P1 Attack", "P2 Guard"); //>Up attack drains 11; the gauge holds about 5.
        l_Match.Hold(4, "P2 Guard");
        Assert.Equal(eCharacterState.ePSInjured, l_Match.P(2).m_PlayState);
        // The range brackets the full 13, not the 0.65 a successful block would let through.
        Assert.InRange(l_Match.P(2).m_fHealth, 12.5f, 13.5f);
    }

    [Fact]
    public void NormalAttacks_StandDuckUpAndJump_EachInjureAFighterInTheHitBoxOnce()
    {
        Match l_Match = new Match();
        CharacterBase l_P2 = l_Match.P(2);

        //>Stand attack.
        l_Match.Place(1, 0f);
        l_Match.Place(2, 0.8f);
        // The button is pressed for one frame. After four frames of start-up the hit has landed.
        l_Match.Hold(1, "P1 Attack");
        l_Match.Hold(4);
        Assert.Equal(eCharacterState.ePSInjured, l_P2.m_PlayState);
        Assert.InRange(l_P2.m_fHealth, 4.8f, 5.2f);
        l_Match.Hold(1);
        // Player 2 stands to the right, so knockback away from the attacker means a positive x
        // velocity.
        Assert.True(l_P2.rigidbody2D.velocity.x > 0f); //>Away from the attacker.
        Assert.Equal("StandAttackSFX", l_Match.P(1).audio.clip.name);
        Assert.True(l_Match.P(1).audio.isPlaying);
        l_Match.Hold(9);
        // Nine more frames with player 2 still in range leave his health unchanged, so each attack
        // hits a fighter only once.
        Assert.InRange(l_P2.m_fHealth, 4.8f, 5.2f); //>Once per attack.
        l_Match.Hold(60);
        Assert.Equal(eCharacterState.ePSIdle, l_P2.m_PlayState);

        //>Up attack.
        float l_fHealth = l_P2.m_fHealth;
        l_Match.Place(1, 0f);
        l_Match.Place(2, 0.6f);
        l_Match.Hold(1, "P1 Vertical=1", "P1 Attack");
        l_Match.Hold(4);
        Assert.True(l_P2.m_fHealth - l_fHealth > 12f);
        l_Match.Hold(1);
        Assert.True(l_P2.rigidbody2D.velocity.y > 0f);
        Assert.Equal("UpAttackSFX", l_Match.P(1).audio.clip.name);
        l_Match.Hold(90);

        //>Jump attack: from above.
        l_fHealth = l_P2.m_fHealth;
        l_Match.Place(2, 0.2f);
        // Player 1 starts 1.7 above standing height and over player 2. One idle frame lets him be
        // airborne, so the attack press becomes a jump attack.
        l_Match.Place(1, 0f, Match.c_fStandingY + 1.7f);
        l_Match.Hold(1);
        l_Match.Hold(1, "P1 Attack");
        Assert.Equal(eCharacterState.ePSJumpAttack, l_Match.P(1).m_PlayState);
        l_Match.Hold(12);
        Assert.True(l_P2.m_fHealth - l_fHealth > 15f);
        Assert.Equal("JumpAttackSFX", l_Match.P(1).audio.clip.name);
        l_Match.Hold(90);

        //>Duck attack: low, so at the floor's edge at a fighter below it.
        l_fHealth = l_P2.m_fHealth;
        l_Match.Place(1, Stage.c_fFloorRight - 0.1f);
        l_Match.Hold(1, "P1 Vertical=-1");
        l_Match.Hold(1, "P1 Vertical=-1", "P1 Attack");
        l_Match.Hold(7, "P1 Vertical=-1");
        // Player 2 is placed past the floor's right edge and below its top only one frame before
        // the check. That gives him a single physics step to fall, and only a low hit box reaching
        // over the edge can touch him there.
        l_Match.Place(2, Stage.c_fFloorRight + 0.4f, Stage.c_fFloorTop - 0.4f);
        l_Match.Hold(1, "P1 Vertical=-1");
        Assert.True(l_P2.m_fHealth - l_fHealth > 9f);
        Assert.Equal("DuckAttackSFX", l_Match.P(1).audio.clip.name);
    }

    [Fact]
    public void Attack_WithNobodyInTheHitBox_HurtsNobody()
    {
        Match l_Match = new Match();
        // Ten units apart is far beyond the 0.8 used for hits. Fifteen frames cover the start-up
        // and the active frames.
        l_Match.Place(1, -10f);
        l_Match.Place(2, 0f);
        l_Match.Hold(1, "P1 Attack");
        l_Match.Hold(15);
        Assert.Equal(0f, l_Match.P(2).m_fHealth);
        // Checking the attacker too shows that the swing does not hurt its owner.
        Assert.Equal(0f, l_Match.P(1).m_fHealth);
    }

    [Fact]
    public void ElementGauge_RegeneratesInIdle_ASpecialCosts10_ThenOnlySlowlyInTheBreather()
    {
        Match l_Match = new Match(150);
        l_Match.Place(1, -15f);
        float l_fGauge = l_Match.Gauge(1);
        l_Match.Hold(60);
        // Sixty frames at 12.5 a second give 12.5 points, read to 1 decimal.
        Assert.Equal(l_fGauge + 12.5f, l_Match.Gauge(1), 1); //>12.5 a second.

        l_fGauge = l_Match.Gauge(1);
        l_Match.Hold(1, "P1 Special");
        l_Match.Hold(3);
        // The cost is read three frames after the press, once the special has started.
        Assert.Equal(l_fGauge - 10f, l_Match.Gauge(1), 0);
        l_Match.Hold(60);
        // Worked: 60 frames at 2 a second add 2, leaving the gauge between 10 and 8 below the
        // earlier reading. At the idle rate it would instead be 2.5 above it.
        Assert.InRange(l_Match.Gauge(1), l_fGauge - 10f, l_fGauge - 8f); //>2 a second for 90 frames.
    }

    [Fact]
    public void Special_WithoutEnoughGauge_FailsEmptiesTheGaugeAndFlashesIt()
    {
        // The test relies on 70 frames leaving the gauge above zero but short of the special's
        // cost of 10.
        Match l_Match = new Match(70);
        Assert.True(l_Match.Gauge(1) > 0f);
        l_Match.Hold(1, "P1 Special");
        Assert.Equal(eCharacterState.ePSIdle, l_Match.P(1).m_PlayState);
        Assert.Equal(0f, l_Match.Gauge(1), 1);
        Assert.Equal(Color.black, l_Match.GaugeFrame(1).color);
        // Player 2's frame stays white, so the black flash is player 1's alone. Twelve frames
        // later player 1's frame is white again.
        Assert.Equal(Color.white, l_Match.GaugeFrame(2).color);
        l_Match.Hold(12);
        Assert.Equal(Color.white, l_Match.GaugeFrame(1).color);
        // No bolt clone is spawned, so the failed special launches nothing.
        Assert.Empty(l_Match.Spawned("Projectile_Kaizen_Stand"));
    }

    [Fact]
    public void Ailments_OneAtATime_DizzyOverrides_EachEndsAfter300Frames()
    {
        Match l_Match = new Match();
        CharacterBase l_P1 = l_Match.P(1);
        l_P1.AttemptInflictInjuryToMe(Vector3.zero, Damage(eAilment.eAilBurn, 0f), 100f, false);
        l_Match.Hold(1);
        // This region of the ailment sheet is what the HUD draws once burn is inflicted.
        Assert.Equal(new Rect(0.5f, 0.5f, 0.25f, 0.5f), l_Match.AilmentIcon(1).texCoords);
        l_P1.AttemptInflictInjuryToMe(Vector3.zero, Damage(eAilment.eAilSlump, 0f), 100f, false);
        // Slump inflicted on top of burn does not replace it. After 299 frames the burn icon is
        // still shown.
        l_Match.Hold(298);
        Assert.Equal(new Rect(0.5f, 0.5f, 0.25f, 0.5f), l_Match.AilmentIcon(1).texCoords); //>Still burning.
        l_Match.Hold(1);
        // At frame 300 the icon is gone, and the slump that was refused does not appear in its
        // place.
        Assert.Null(l_Match.AilmentIcon(1));

        l_P1.AttemptInflictInjuryToMe(Vector3.zero, Damage(eAilment.eAilSlump, 0f), 100f, false);
        l_P1.AttemptInflictInjuryToMe(Vector3.zero, Damage(eAilment.eAilNA, 251f), 100f, false); //>Past the dizzy limit of 250.
        l_Match.Hold(1);
        // Slump was taken first here, yet the dizzy icon region replaces it.
        Assert.Equal(new Rect(0.75f, 0f, 0.25f, 0.5f), l_Match.AilmentIcon(1).texCoords);
    }

    [Fact]
    public void Dizzy_EndsAsItDrains_ButtonPressesShakeItOffSooner()
    {
        Match l_Match = new Match();
        for (int i = 1; i <= 2; ++i)
        {
            // Both fighters are made dizzy with the same 251, so player 2 serves as the
            // undisturbed control.
            l_Match.P(i).AttemptInflictInjuryToMe(Vector3.zero, Damage(eAilment.eAilNA, 251f), 100f, false);
        }
        // Alternating pressed and empty frames gives 12 separate presses over 24 frames, rather
        // than one long hold.
        for (int i = 0; i < 12; ++i)
        {
            l_Match.Hold(1, "P1 Attack");
            l_Match.Hold(1);
        }
        Assert.Null(l_Match.AilmentIcon(1));
        Assert.NotNull(l_Match.AilmentIcon(2));
        l_Match.Hold(276);
        Assert.NotNull(l_Match.AilmentIcon(2));
        l_Match.Hold(4);
        // Worked: 251 / 50 ≈ 5.02 seconds ≈ 301 frames. After 24 + 276 = 300 frames the icon
        // remains; by 304 it is gone.
        Assert.Null(l_Match.AilmentIcon(2)); //>251 at 50 a second.

        //>A hit that lands clears the attacker's dizzy.
        l_Match.Place(1, 0f);
        l_Match.Place(2, 0.8f);
        l_Match.P(1).AttemptInflictInjuryToMe(Vector3.zero, Damage(eAilment.eAilNA, 200f), 100f, false);
        // Thirty frames pass before the attack, and that attack lands on player 2.
        l_Match.Hold(30);
        l_Match.Hold(1, "P1 Attack");
        l_Match.Hold(4);
        Assert.Equal(eCharacterState.ePSInjured, l_Match.P(2).m_PlayState);
        l_Match.P(1).AttemptInflictInjuryToMe(Vector3.zero, Damage(eAilment.eAilNA, 100f), 100f, false);
        l_Match.Hold(1);
        Assert.Null(l_Match.AilmentIcon(1)); //>200 and 100 would pass the limit.
    }

    [Fact]
    public void AilmentEffects_SlowWalking_WeakenAttacks_Regeneration_AndJumps()
    {
        Match l_Match = new Match(150);
        CharacterBase l_P1 = l_Match.P(1), l_P2 = l_Match.P(2);

        //>Slump quarters the gauge's regeneration.
        l_P1.AttemptInflictInjuryToMe(Vector3.zero, Damage(eAilment.eAilSlump, 0f), 100f, false);
        l_Match.Hold(10);
        float l_fGauge = l_Match.Gauge(1);
        l_Match.Hold(60);
        Assert.Equal(l_fGauge + 12.5f / 4f, l_Match.Gauge(1), 1);
        // Only one ailment holds at a time, so 300 frames let slump end before the next ailment is
        // inflicted.
        l_Match.Hold(300);

        //>Paralyze halves the walking speed.
        l_P1.AttemptInflictInjuryToMe(Vector3.zero, Damage(eAilment.eAilParlyze, 0f), 100f, false);
        l_Match.Place(1, -15f);
        l_Match.Hold(40, "P1 Horizontal=1");
        // Forty frames let the walk reach full speed. Half of 16.5 is 8.25, inside 8 to 9.
        Assert.InRange(l_P1.rigidbody2D.velocity.x, 8f, 9f); //>16.5 when well.
        l_Match.Hold(300);

        //>Burn halves the physical attack.
        l_P1.AttemptInflictInjuryToMe(Vector3.zero, Damage(eAilment.eAilBurn, 0f), 100f, false);
        l_Match.Hold(10);
        l_Match.Place(1, 0f);
        l_Match.Place(2, 0.8f);
        l_Match.Hold(1, "P1 Attack");
        l_Match.Hold(4);
        // Player 2's health starts at zero. Half the stand attack's ~5 is ~2.5, hence the range
        // 2.4 to 2.6.
        Assert.InRange(l_P2.m_fHealth, 2.4f, 2.6f);
        l_Match.Hold(300);

        //>Burden weakens the jump.
        l_P1.AttemptInflictInjuryToMe(Vector3.zero, Damage(eAilment.eAilBurden, 0f), 100f, false);
        l_Match.Hold(10);
        l_Match.Hold(1, "P1 Jump");
        float l_fTop = 0f;
        // The highest y over 60 frames after the jump press is taken as the peak of the jump.
        for (int i = 0; i < 60; ++i)
        {
            l_Match.Hold(1);
            l_fTop = System.Math.Max(l_fTop, l_P1.transform.position.y);
        }
        Assert.InRange(l_fTop - Match.c_fStandingY, 1f, 3f); //>About 5.7 unburdened.
    }
}
