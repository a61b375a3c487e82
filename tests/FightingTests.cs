/*
 * Checks arrows, melee strikes and the health bar between players built by Player at given
 * positions. Shots and strikes start by calling the animation-event methods on a player's
 * AnimatorRef directly, and hits are delivered with SendMessage("OnCollisionEnter") rather than by
 * a physics step. Only the copy whose PhotonView is owned here shoots or deals damage, which the
 * tests check by clearing isMine.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FightingTests : SceneTest
{
    /// <summary>
    /// Find gives null when no object named Arrow exists, which the last test relies on.
    /// </summary>
    static GameObject Shoot(NetworkPlayer me)
    {
        me.GetComponentInChildren<AnimatorRef>().ShotRef();
        return GameObject.Find("Arrow");
    }

    /// <summary>Me and an enemy 10 ahead, with the Arrow prefab, after the first frame.</summary>
    static (NetworkPlayer, NetworkPlayer) Duel()
    {
        // The enemy stands 10 ahead along z, and the Arrow prefab exists before the first frame.
        NetworkPlayer me = Player("me", new Vector3(0, 0, 0));
        NetworkPlayer enemy = Player("enemy", new Vector3(0, 0, 10));
        ArrowPrefab();
        Loop.Step();
        return (me, enemy);
    }

    [Fact]
    public void AnArrowCarriesTheShootersDamageAndHurtsTheHitPlayer()
    {
        (NetworkPlayer me, NetworkPlayer enemy) = Duel();

        GameObject arrow = Shoot(me);
        // The arrow takes the shooter's damage of 25 and form 3.
        Assert.Equal((25f, 3), (arrow.GetComponent<ArrowController>().damage, arrow.GetComponent<ArrowController>().formId));
        // It starts 1 ahead of the shooter and flies at 30 along the shooter's forward axis.
        Assert.Equal(new Vector3(0, 0, 1), arrow.transform.position);
        Assert.Equal(new Vector3(0, 0, 30), arrow.GetComponent<Rigidbody>().velocity);
        Loop.Step();
        // The arrow's collider stays off in its first frame and is on once another 0.06 s have
        // passed.
        Assert.False(arrow.GetComponent<BoxCollider>().enabled);
        Loop.Run(0.06f);
        Assert.True(arrow.GetComponent<BoxCollider>().enabled);

        arrow.SendMessage("OnCollisionEnter", new Collision(enemy.gameObject));
        // One hit takes 25 of 100 hp, so the bar fills to 75 / 100 = 0.75, and the arrow is
        // destroyed.
        Assert.Equal(75, enemy.hp);
        Assert.Equal(0.75f, enemy.hpBar.hpbar.fillAmount);
        Assert.Null(GameObject.Find("Arrow"));
    }

    [Fact]
    public void AnArrowHurtsBeastsStopsOnAnythingElseAndEndsAfterTwentySeconds()
    {
        NetworkPlayer me = Player("me", new Vector3(0, 0, 0));
        var beast = Program.Make("Wolf", null, typeof(PhotonView), typeof(Beast));
        beast.tag = "Beast";
        beast.SetActive(true);
        ArrowPrefab();
        Loop.Step();

        Shoot(me).SendMessage("OnCollisionEnter", new Collision(beast));
        // A hit on an object tagged Beast hands the 25 damage to its Beast component.
        Assert.Equal(25, beast.GetComponent<Beast>().damage);
        Assert.Null(GameObject.Find("Arrow"));

        GameObject arrow = Shoot(me);
        GameObject halo = arrow.GetComponent<ArrowController>().halo;
        Assert.Same(arrow, halo.transform.parent.gameObject);
        // Any other object stops the arrow: its child halo is switched off and the arrow
        // destroyed.
        arrow.SendMessage("OnCollisionEnter", new Collision(Program.Make("Tree", null)));
        Assert.False(halo.activeSelf);
        Assert.Null(GameObject.Find("Arrow"));

        Shoot(me);
        // The arrow still exists at 19.9 s and is gone by 20.1 s.
        Loop.Run(19.9f);
        Assert.NotNull(GameObject.Find("Arrow"));
        Loop.Run(0.2f);
        Assert.Null(GameObject.Find("Arrow"));
    }

    [Fact]
    public void OnlyTheOwnersCopyShootsAndHits()
    {
        (NetworkPlayer me, NetworkPlayer enemy) = Duel();

        GameObject arrow = Shoot(me);
        // A copy not owned here outlives the 20 s life and does no damage on a hit.
        arrow.GetComponent<PhotonView>().isMine = false;
        Loop.Run(21);
        arrow.SendMessage("OnCollisionEnter", new Collision(enemy.gameObject));
        Assert.Equal(100, enemy.hp);
        Assert.NotNull(GameObject.Find("Arrow"));

        // The old arrow is destroyed first so that Find could only see a new one; a player not
        // owned here shoots nothing.
        UnityEngine.Object.Destroy(arrow);
        enemy.photonView.isMine = false;
        Assert.Null(Shoot(enemy));
    }

    [Fact]
    public void AStrikeHitsWhatStandsWithinReach()
    {
        NetworkPlayer me = Player("me", new Vector3(0, 0, 0));
        NetworkPlayer enemy = Player("enemy", new Vector3(0, 0, 2.5f));
        Loop.Step();

        me.GetComponentInChildren<AnimatorRef>().AttackRef();
        // A strike reaches the enemy 2.5 ahead and takes 25 hp; at 4 away it misses and hp stays
        // 75.
        Assert.Equal(75, enemy.hp);

        enemy.transform.position = new Vector3(0, 0, 4);
        me.GetComponentInChildren<AnimatorRef>().AttackRef();
        Assert.Equal(75, enemy.hp);
    }

    [Fact]
    public void TheHpBarTurnsWithMesYawOnly()
    {
        NetworkPlayer me = Player("me", new Vector3(0, 0, 0));
        Loop.Step();
        me.transform.rotation = Quaternion.Euler(30, 90, 0);
        Loop.Step();

        Vector3 bar = me.hpBar.transform.eulerAngles;
        // Rounding and then taking the remainder by 360 folds values such as 359.99 and 360 into
        // 0; the pitch of 30 is dropped and only the yaw of 90 is kept.
        Assert.Equal(new[] { 0.0, 90, 0 }, new[] { bar.x, bar.y, bar.z }.Select(angle => Math.Round(angle) % 360));
    }
}
