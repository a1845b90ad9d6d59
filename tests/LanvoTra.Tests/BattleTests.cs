/*
 * Drives a CSBullet2 and a CSProjectile through fixed EngineLoop steps and checks where they are
 * part way through and whether they are gone at the end. The constructor resets the shared loop
 * before each test. The xUnit collection "engine" keeps the classes that use the loop from running
 * in parallel on it.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class BattleTests
{
    public BattleTests() { EngineLoop.Reset(); }

    [Fact]
    public void DirectShotFliesAboveGroundToItsTargetAndIsGone()
    {
        var bullet = new GameObject("Shot").AddComponent<CSBullet2>();
        bullet.SetBAParameter(new BActionParameter { IsProjectileEventEnable = true });
        bullet.Fire_MoveDirect(new Vector3(10f, 0f, 0f), 2f);
        // Eight steps of 0.05 s give 0.4 s of flight. The shot keeps the height of 2 it was fired
        // at and lies somewhere between its start and the target at x = 10.
        for (int i = 0; i < 8; i++) EngineLoop.Step(0.05f);
        Assert.Equal(2f, bullet.transform.position.y);
        Assert.InRange(bullet.transform.position.x, 1f, 9f);

        for (int i = 0; i < 20; i++) EngineLoop.Step(0.05f);
        // After 1.4 s in all, the shot has arrived and destroyed itself, which the Unity-style ==
        // null comparison reports.
        Assert.True(bullet == null);
    }

    [Fact]
    public void TwoLegShotTurnsAtTheBendPointTowardTheTarget()
    {
        var bullet = new GameObject("Shot").AddComponent<CSBullet2>();
        bullet.Fire_MoveByOnePoint(new Vector3(-10f, 0f, 0f), 3f, 4f, 2f, CSEasyingFns.EasingType.linear);
        float highest = 0f, leftmost = 0f;
        // Position is sampled before each step, and the loop ends early once the bullet is
        // destroyed, so the extremes cover its whole flight.
        for (int i = 0; i < 40 && bullet != null; i++)
        {
            highest = Mathf.Max(highest, bullet.transform.position.y);
            leftmost = Mathf.Min(leftmost, bullet.transform.position.x);
            EngineLoop.Step(0.05f);
        }
        Assert.InRange(highest, 3.7f, 4f);
        Assert.InRange(leftmost, -10f, -9f);
        Assert.True(bullet == null);
    }

    [Fact]
    public void LinearProjectileChasesItsTargetAtItsSpeed()
    {
        var target = new GameObject("Enemy");
        target.transform.position = new Vector3(10f, 0f, 0f);
        var shot = new GameObject("Arrow");
        shot.AddComponent<Rigidbody>();
        var projectile = shot.AddComponent<CSProjectile>();
        projectile.Target = target;
        projectile.MoveState = Projectile_Motion.LINEAR;
        projectile.Velocity = 5f;

        EngineLoop.Step(0.5f);
        // Velocity 5 for 0.5 s gives 2.5 along x toward the target at x = 10; precision 1 compares
        // to one decimal place.
        Assert.Equal(2.5f, shot.transform.position.x, 1);
        // The target now sits straight above the shot, so one second at speed 5 moves the shot 5
        // up and leaves x at 2.5. The shot steers to the target's new position each step.
        target.transform.position = new Vector3(2.5f, 10f, 0f);
        EngineLoop.Step(1f);
        Assert.Equal(2.5f, shot.transform.position.x, 1);
        Assert.Equal(5f, shot.transform.position.y, 1);
    }
}
