// Jobs 9 to 12: Kaizen's four wind specials and their projectiles.
using System.Collections.Generic;
using System.Linq;
using ERCharacter;
using UnityEngine;
using Xunit;

public class SpecialTests
{
    [Fact]
    public void StandSpecial_BoltSpeedsUp_HitsTheFighterItReaches_DispersesAndIsGone13FramesLater()
    {
        // One hundred fifty frames build enough gauge for the special's cost of 10.
        Match l_Match = new Match(150);
        l_Match.Place(1, -10f);
        l_Match.Place(2, -4f);
        float l_fGauge = l_Match.Gauge(1);
        l_Match.Hold(1, "P1 Special");
        l_Match.Hold(3);
        GameObject l_Bolt = l_Match.Spawned("Projectile_Kaizen_Stand").Single();
        // The bolt appears 0.625 in front of player 1, who faces right.
        Assert.Equal(-10f + 0.625f, l_Bolt.transform.position.x, 2);
        Assert.Equal(l_fGauge - 10f, l_Match.Gauge(1), 0);
        l_Match.Hold(1);
        float l_fSpeed = l_Bolt.GetComponent<Rigidbody2D>().velocity.x;
        l_Match.Hold(5);
        // The bolt's velocity is higher five frames after the first sample, so it speeds up in
        // flight.
        Assert.True(l_Bolt.GetComponent<Rigidbody2D>().velocity.x > l_fSpeed);

        int l_iFrames = 0;
        while (l_Match.P(2).m_fHealth == 0f && l_iFrames++ < 60) l_Match.Hold(1);
        Assert.Equal(eCharacterState.ePSInjured, l_Match.P(2).m_PlayState);
        Assert.True(l_Match.P(2).m_fHealth > 4.2f); //>More than its power at its starting speed.
        // On the hit the bolt stops dead and switches to its disperse sound.
        Assert.Equal(Vector2.zero, l_Bolt.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal("StandDispurseSFX", l_Bolt.GetComponent<AudioSource>().clip.name);
        l_Match.Hold(11);
        Assert.True(l_Bolt != null);
        l_Match.Hold(1);
        // The bolt is still present 11 frames after the frame it hit and is gone on the next.
        Assert.True(l_Bolt == null);

        //>A solid bolt, not a trigger: its collision hurts the fighter just the same.
        l_Match.Hold(60);
        l_Match.Place(1, -10f);
        l_Match.Place(2, -4f);
        float l_fHealth = l_Match.P(2).m_fHealth;
        l_Match.Hold(1, "P1 Special");
        l_Match.Hold(3);
        l_Bolt = l_Match.Spawned("Projectile_Kaizen_Stand").Single();
        // With isTrigger off the collider is solid, so the hit must come through a collision
        // instead of a trigger overlap.
        l_Bolt.GetComponent<BoxCollider2D>().isTrigger = false;
        l_Match.Hold(40);
        Assert.True(l_Match.P(2).m_fHealth > l_fHealth + 4f);
    }

    [Fact]
    public void StandSpecial_FacingLeft_FliesLeft_HitsEvenItsOwner_ElseIsGoneAfter90Frames()
    {
        Match l_Match = new Match(200);
        l_Match.Place(1, -5f);
        l_Match.Hold(1, "P1 Horizontal=-1");
        l_Match.Hold(1);
        l_Match.Hold(1, "P1 Special");
        l_Match.Hold(3);
        GameObject l_Bolt = l_Match.Spawned("Projectile_Kaizen_Stand").Single();
        // Worked: -5 - 0.625 = -5.625, the right-facing offset mirrored to the left.
        Assert.Equal(-5.625f, l_Bolt.transform.position.x, 1);
        Assert.Equal(-1f, l_Bolt.transform.localScale.x);
        l_Match.Hold(88);
        Assert.True(l_Bolt.transform.position.x < -10f);
        Assert.True(l_Bolt != null);
        l_Match.Hold(4); //>Its 90 frames are over.
        // Counting from the press, the bolt exists after 92 frames and is gone by 96.
        Assert.True(l_Bolt == null);

        l_Match.Hold(1, "P1 Special");
        l_Match.Hold(13);
        l_Bolt = l_Match.Spawned("Projectile_Kaizen_Stand").Single();
        // Player 1 still faces left, so a bolt flying left reaches him 1.5 units ahead. His health
        // rising shows the bolt hurts its own owner.
        l_Match.Place(1, l_Bolt.transform.position.x - 1.5f); //>In its way.
        l_Match.Hold(10);
        Assert.True(l_Match.P(1).m_fHealth > 0f);
    }

    [Fact]
    public void DuckSpecial_TornadoGrowsSwaysShrinks_HurtsEachOtherFighterOnce_NeverItsOwner_GoneAtFrame96()
    {
        Match l_Match = new Match(150);
        l_Match.Place(1, -10f);
        l_Match.Place(2, -8.7f);
        float l_fGauge = l_Match.Gauge(1);
        l_Match.Hold(1, "P1 Vertical=-1", "P1 Special");
        l_Match.Hold(23, "P1 Vertical=-1");
        GameObject l_Tornado = l_Match.Spawned("Projectile_Kaizen_Down").Single();
        // The tornado appears 1.125 in front of player 1, and the check comes 24 frames after the
        // press.
        Assert.Equal(-10f + 1.125f, l_Tornado.transform.position.x, 2);
        Assert.True(l_Tornado.transform.position.y < Stage.c_fFloorTop); //>At his feet.
        Assert.Equal(l_fGauge - 10f, l_Match.Gauge(1), 0);
        // Player 1 is put inside his own tornado and player 2 is moved out of it, so only the
        // owner is exposed while it grows.
        l_Match.Place(1, -9.3f); //>Inside his own tornado.
        l_Match.Place(2, -4f);
        l_Match.Hold(8);
        Assert.InRange(l_Tornado.transform.localScale.x, 0.1f, 0.9f);
        l_Match.Hold(9);
        Assert.Equal(Vector3.one, l_Tornado.transform.localScale); //>Full size at frame 16.
        // His health is still zero after 17 frames inside his own tornado.
        Assert.Equal(0f, l_Match.P(1).m_fHealth);

        l_Match.Place(1, -16f); //>His own hit box, at his body, stays out of the way.
        l_Match.Place(2, -8.7f);
        l_Match.Hold(2);
        float l_fHealth = l_Match.P(2).m_fHealth;
        // Back in the tornado, player 2 takes 15 to 18 damage within two frames.
        Assert.InRange(l_fHealth, 15f, 18f);
        l_Match.Place(2, -4f);
        l_Match.Hold(2);
        l_Match.Place(2, -8.7f); //>Back in: not hurt again.
        l_Match.Hold(40);
        // Leaving and re-entering, then 40 frames inside, add no damage: each fighter is hurt once
        // per tornado.
        Assert.Equal(l_fHealth, l_Match.P(2).m_fHealth);
        GameObject l_Funnel = l_Tornado.GetComponent<ProjectileBase.Kaizen_Down.Projectile_Kaizen_Down>().m_GOFunnel;
        Assert.True(l_Funnel.GetComponent<SpriteRenderer>().enabled);
        Assert.NotEqual(0f, l_Funnel.transform.localPosition.x); //>Swaying.

        l_Match.Hold(25);
        // Eighty-six frames after the spawn check, the height has begun to shrink.
        Assert.True(l_Tornado.transform.localScale.y < 1f); //>Shrinking from frame 80.
        l_Match.Hold(10);
        Assert.True(l_Tornado != null);
        l_Match.Hold(1);
        // Ninety-six frames after the spawn check it remains. The next frame removes it.
        Assert.True(l_Tornado == null);
    }

    [Fact]
    public void UpSpecial_KaizenRisesInWindParticles_AndHurtsWhoIsAroundHim()
    {
        Match l_Match = new Match(150);
        l_Match.Place(1, -10f);
        // Player 2 stands 0.5 from player 1, close enough to be hit by the rising attack.
        l_Match.Place(2, -9.5f);
        float l_fGauge = l_Match.Gauge(1);
        l_Match.Hold(1, "P1 Vertical=1", "P1 Special");
        Assert.Equal("UpSpecialSFX", l_Match.P(1).audio.clip.name);
        l_Match.Hold(16);
        Assert.InRange(l_Match.P(2).m_fHealth, 15f, 19f);
        Assert.Equal(l_fGauge - 10f, l_Match.Gauge(1), 0);

        int l_iMost = 0;
        float l_fTop = 0f;
        List<float> l_lstFirstScales = new List<float>();
        // For 40 frames this records the most particle clones alive at once, player 1's highest
        // point and the first live particle's scale each frame.
        for (int i = 0; i < 40; ++i)
        {
            l_Match.Hold(1);
            List<GameObject> l_lstParticles = l_Match.Spawned("Projectile_Kaizen_Up");
            l_iMost = System.Math.Max(l_iMost, l_lstParticles.Count);
            l_fTop = System.Math.Max(l_fTop, l_Match.P(1).transform.position.y);
            if (l_lstParticles.Count > 0) l_lstFirstScales.Add(l_lstParticles[0].transform.localScale.x);
        }
        Assert.True(l_lstFirstScales[5] > l_lstFirstScales[1]); //>The first particle grows.
        // A particle every 4 frames, each lasting 12, gives 3 alive at once. The range allows 4 on
        // the frames where one is born as another ends.
        Assert.InRange(l_iMost, 3, 4); //>One every 4 frames, each gone after 12.
        Assert.True(l_fTop > Match.c_fStandingY + 1f);
        l_Match.Hold(20);
        // Twenty frames after the loop, no particle remains.
        Assert.Empty(l_Match.Spawned("Projectile_Kaizen_Up"));
    }

    [Fact]
    public void JumpSpecial_BoltFliesDownAndForward_SparesItsOwner_HitsAFighter_DispersesOnTheFloor()
    {
        Match l_Match = new Match(200);
        l_Match.Place(1, -10f);
        l_Match.Hold(1, "P1 Jump");
        // Thirteen frames into the jump he is airborne, so the special press becomes the jump
        // special.
        l_Match.Hold(12);
        float l_fGauge = l_Match.Gauge(1);
        l_Match.Hold(1, "P1 Special");
        l_Match.Hold(4);
        GameObject l_Bolt = l_Match.Spawned("Projectile_Kaizen_Jump").Single();
        Assert.Equal(l_Match.P(1).transform.position.x + 1.25f, l_Bolt.transform.position.x, 1);
        Assert.Equal(l_fGauge - 10f, l_Match.Gauge(1), 0);
        l_Match.Hold(2);
        Vector2 l_v2Velocity = l_Bolt.GetComponent<Rigidbody2D>().velocity;
        Assert.True(l_v2Velocity.x > 0f);
        // Equal magnitudes with a negative y give a 45-degree downward slope, forward and down.
        Assert.Equal(-l_v2Velocity.x, l_v2Velocity.y, 3); //>315 degrees.

        l_Match.Place(1, l_Bolt.transform.position.x, l_Bolt.transform.position.y); //>Its owner: spared.
        // Player 2 is put 0.8 ahead and 0.8 below the bolt, on its 45-degree path. The loop is
        // capped at 10 frames.
        l_Match.Place(2, l_Bolt.transform.position.x + 0.8f, l_Bolt.transform.position.y - 0.8f);
        int l_iFrames = 0;
        while (l_Match.P(2).m_fHealth == 0f && l_iFrames++ < 10) l_Match.Hold(1);
        Assert.Equal(0f, l_Match.P(1).m_fHealth);
        Assert.True(l_Match.P(2).m_fHealth > 4.5f);
        Assert.Equal(Vector2.zero, l_Bolt.GetComponent<Rigidbody2D>().velocity);
        l_Match.Hold(13);
        Assert.True(l_Bolt == null);

        //>Facing left, onto the floor.
        l_Match.Hold(60);
        l_Match.Place(1, -10f);
        l_Match.Hold(1, "P1 Jump");
        // Six frames of left input in the air turn him to face left before the special.
        l_Match.Hold(6, "P1 Horizontal=-1");
        l_Match.Hold(1, "P1 Special");
        l_Match.Hold(6);
        l_Bolt = l_Match.Spawned("Projectile_Kaizen_Jump").Single();
        l_v2Velocity = l_Bolt.GetComponent<Rigidbody2D>().velocity;
        Assert.True(l_v2Velocity.x < 0f);
        Assert.Equal(l_v2Velocity.x, l_v2Velocity.y, 3); //>225 degrees.
        l_iFrames = 0;
        while (l_Bolt.GetComponent<Rigidbody2D>().velocity.y < 0f && l_iFrames++ < 60) l_Match.Hold(1);
        Assert.True(l_Bolt.transform.position.y < Stage.c_fFloorTop + 0.2f); //>Stopped on the floor.
        l_Match.Hold(13);
        // Thirteen frames after stopping on the floor, the bolt is gone, the same span as after a
        // hit.
        Assert.True(l_Bolt == null);
    }
}
