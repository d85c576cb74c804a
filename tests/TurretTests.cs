/*
 * Tests TurretScript through the stub engine by adding tagged colliders, stepping physics or
 * sending trigger messages, then checking animator flags, spawned shots, lives, score and barrel
 * placement.
 */
using UnityEngine;
using Xunit;

public class TurretTests
{
    TurretScript turret;

    public TurretTests()
    {
        // The scene is one static list shared by all tests, so each test first destroys every
        // GameObject and then builds its own turret.
        foreach (var transform in GameObject.FindObjectsOfType<Transform>())
            GameObject.Destroy(transform.gameObject);
        turret = Example.Turret();
    }

    [Theory, InlineData(-3), InlineData(3)]
    public void FiresAtPlayerOnEitherSide(int player)
    {
        Example.Put("Player", player);
        Example.Put("Wall", -player);
        Example.Run(0.02f);
        var animator = turret.GetComponent<Animator>();
        Assert.True(animator.GetBool("IsAggro"));
        Assert.Equal(player < 0, animator.GetBool("FaceLeft"));
        var shot = Assert.Single(GameObject.FindObjectsOfType<ShotScript>());
        Assert.Equal(Math.Sign(player), shot.dirInt);
        Assert.Equal("Turret", shot.doNotHit);
        Assert.Equal(player < 0, shot.GetComponent<SpriteRenderer>().flipX);
        Assert.Same(turret.turretShootSound, turret.GetComponent<AudioSource>().clip);
    }

    [Fact]
    public void ThirdShotDestroysTurretForTenPoints()
    {
        var score = ScoreScript.scoreValue;
        // Each pair is the tag of a collider hitting the turret and the lives expected afterwards:
        // a Player hit leaves them at 2, and extra shots keep them at 0.
        foreach (var (tag, lives) in new[] { ("Shot", 2), ("Player", 2), ("Shot", 1), ("Shot", 0), ("Shot", 0) })
        {
            turret.gameObject.SendMessage("OnTriggerEnter", Example.Put(tag, 9).GetComponent<Collider>());
            Assert.Equal(lives, turret.numTurretLives);
        }
        Assert.Empty(GameObject.FindObjectsOfType<TurretScript>());
        // scoreValue is static and outlives tests, so the check is against the value captured at
        // the start.
        Assert.Equal(score + 10, ScoreScript.scoreValue);
    }

    [Fact]
    public void FlippedSpriteMirrorsBarrel()
    {
        turret.GetComponent<SpriteRenderer>().flipY = true;
        var barrel = turret.transform.GetChild(0);
        barrel.position = new Vector3(0, 0.25f);
        Example.Run(0.02f);
        Assert.Equal(-0.25f, barrel.position.y);
    }
}
