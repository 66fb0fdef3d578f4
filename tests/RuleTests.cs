/*
 * Checks the edge cases the job scenarios depend on: a jump in mid-air, a purchase the wallet
 * can't cover, a hit on the last heart, and pause. Each fact advances frames, except the death
 * check, which waits on the wall clock.
 */
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests : Scene
{
    [Fact]
    public void JumpIsRefusedOffTheGround()
    {
        // No ground is built, so this runner falls, and the Space press must leave velocity.y
        // negative.
        Movement player = Runner(0f, 10f);
        player.gameObject.SetActive(true);
        Engine.Run(0.2f);
        Input.PressKey(KeyCode.Space);
        Engine.Frame();
        Assert.True(player.rb.velocity.y < 0f);
    }

    [Fact]
    public void PaidWithTooFewCoinsChangesNothing()
    {
        PlayerPrefs.SetInt("TotalCoin", 5);
        PlayerShop shop = Shop();
        Engine.Frame();
        // PreviousSkin selects skin 2, priced 10, which 5 coins can't buy.
        shop.PreviousSkin();
        shop.Paid();
        Assert.Equal(5, shop.totalCoin.totalCoin);
        Assert.False(PlayerPrefs.HasKey("pay"));
        Engine.Frame();
        Assert.True(shop.iconPrice.activeSelf);
    }

    [Fact]
    public void TheLastHeartEndsInDeathNotARespawn()
    {
        Trigger(0f, 0f, "SavePoint").gameObject.SetActive(true);
        Trigger(6f, 0f, "Thorns").gameObject.SetActive(true);
        PhysicCollision player = PlayerWithHearts();
        // Heart_Num 0 is the last heart, so the thorns leave the player at x = 6 with Dead shown,
        // instead of respawning it at the save point.
        player.Heart_Num = 0;
        Engine.Frame();
        player.transform.position = new Vector3(6f, 0f);
        Engine.Frame();
        Assert.True(player.transform.position == new Vector3(6f, 0f));
        Assert.True(player.Dead.activeSelf && !player.Sprite.activeSelf);
        // Time.timeScale should reach 0 only after at least 0.9 s of real time, polled for up to 5
        // s.
        var clock = Stopwatch.StartNew();
        while (Time.timeScale > 0f && clock.ElapsedMilliseconds < 5000)
        {
            Thread.Sleep(10);
        }
        Assert.InRange(clock.ElapsedMilliseconds, 900, 5000);
    }

    [Fact]
    public void APausedGameFreezesMovementAndTimers()
    {
        Make("Pause").AddComponent<Pause>().gameObject.SetActive(true);
        Fire fire = Make("Fire").AddComponent<Fire>();
        fire.speed = 5f;
        fire.gameObject.SetActive(true);
        Zoom zoom = Make("Zoom").AddComponent<Zoom>();
        zoom.gameObject.SetActive(true);
        Engine.Run(0.1f);

        Input.PressKey(KeyCode.P);
        Engine.Frame();
        Vector3 position = fire.transform.position, scale = zoom.transform.localScale;
        Engine.Run(20f);
        Assert.True(fire.gameObject && fire.transform.position == position && zoom.transform.localScale == scale);
        Input.PressKey(KeyCode.P);
        Engine.Run(0.1f);
        Assert.True(fire.transform.position.x < position.x && zoom.transform.localScale != scale);
    }
}
