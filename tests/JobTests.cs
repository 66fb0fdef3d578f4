/*
 * Drives the game's behaviours through scripted scenes. Each fact builds inactive objects with the
 * Scene helpers, wires their public fields and activates them. It then advances time with
 * Engine.Frame or Engine.Run and asserts on positions, angles, active flags, texts and
 * PlayerPrefs. Input.SetAxis and Input.PressKey are called before the frames meant to read them,
 * and Trace records positions every frame so a path, not just an end point, can be checked.
 * Several expectations fit a step of 0.02 s a frame: one frame of the eight-hour chest leaves
 * 28799.98 s saved, and a one-second platform wait spans about 50 frames.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One test a job of ../shared/jobs.md, through the game's scripts on the stand-in's frames.
public class JobTests : Scene
{
    /// <summary>
    /// Runs the player up a slope into a zone that changes its movement values, then jumps. With
    /// the Horizontal axis held, 0.2 s already gives the full speed of 5 with no ramp. The 2 s in
    /// all, at 5 units a second, carry the runner about 10 units, across the zone at x = 8, so it
    /// ends with the zone's 8 and 20.
    /// </summary>
    [Fact]
    public void RunAndJump()
    {
        // The floor's top is at y = 0 (centre -0.5, height 1) before the 10-degree tilt, and the
        // runner's 1x1 box at y = 0.5 rests on it.
        Ground(0f, -0.5f, 40f, 10f);
        Index zone = Make("Index", 8f, 1f).AddComponent<Index>();
        // The trigger is 10 tall so the runner crosses it at any height. Its values 8 and 20
        // differ from Runner's 5 and 15, which lets the last two asserts show where the values
        // came from.
        Box(zone.gameObject, 1f, 10f, true);
        zone.Speedchange = 8f;
        zone.Jumpchange = 20f;
        zone.gameObject.SetActive(true);
        Movement player = Runner(0f, 0.5f);
        player.gameObject.SetActive(true);
        Rigidbody2D rb = player.GetComponent<Rigidbody2D>();

        Input.SetAxis("Horizontal", 1f);
        Engine.Run(0.2f);
        Assert.Equal(5f, rb.velocity.x);
        // The sprite's lean equals the ground's rotation; the third argument compares to two
        // decimal places.
        Assert.Equal(10f, player.Sprite.rotation.eulerAngles.z, 2);
        // The jump key comes only after 0.2 s on the ground; a press in the air is refused (see
        // RuleTests).
        Input.PressKey(KeyCode.Space);
        Engine.Run(0.3f);
        Assert.True(player.transform.position.y > 2f);
        // eulerAngles wraps negative angles into 0..360, so 330 to 360 means a lean of up to 30
        // degrees opposite to the slope's.
        Assert.InRange(player.Sprite.rotation.eulerAngles.z, 330f, 360f);
        Engine.Run(1.5f);
        Assert.Equal(10f, player.Sprite.rotation.eulerAngles.z, 2);
        Assert.Equal(8f, player.SpeedValue);
        Assert.Equal(20f, player.Propulsion);
    }

    /// <summary>
    /// The ladder trigger spans y 0 to 3, and the player at y = 0.5 starts inside it.
    /// </summary>
    [Fact]
    public void ClimbALadder()
    {
        Box(Make("Ladder", 0f, 1.5f, "Ladder"), 1f, 3f, true).gameObject.SetActive(true);
        Movement player = Runner(0f, 0.5f);
        // LadderMovement shares the player object with Movement; its rb is wired by hand before
        // the object is activated.
        LadderMovement ladder = player.gameObject.AddComponent<LadderMovement>();
        ladder.rb = player.GetComponent<Rigidbody2D>();
        player.gameObject.SetActive(true);
        // Child 0 is the sprite that Runner made first; tilting it to 30 degrees lets the test see
        // climbing set it back to 0.
        player.transform.GetChild(0).rotation = Quaternion.Euler(0f, 0f, 30f);

        Input.SetAxis("Vertical", 1f);
        Engine.Run(0.2f);
        Assert.True(ladder.isClimbing);
        Assert.Equal(0f, ladder.rb.gravityScale);
        Assert.Equal(8f, ladder.rb.velocity.y);
        Assert.Equal(0f, player.Sprite.rotation.eulerAngles.z, 2);
        // At 8 units a second, 0.5 s lifts the player 4 units, above the ladder's top at y = 3.
        // Climbing then ends and the gravity scale returns to the 5 that Runner gave.
        Engine.Run(0.5f);
        Assert.False(ladder.isClimbing);
        Assert.Equal(5f, ladder.rb.gravityScale);
    }

    /// <summary>
    /// The manager follows the player within one frame, while the camera, which follows the
    /// manager, eases in.
    /// </summary>
    [Fact]
    public void CameraAndPlayerManagerFollow()
    {
        GameObject manager = Make("PlayerManager", 0f, 0f, "PlayerManager");
        manager.SetActive(true);
        // FollowPlayer gets no reference; its only link to the manager is the name and tag
        // PlayerManager.
        GameObject player = Make("Player");
        player.AddComponent<FollowPlayer>();
        player.SetActive(true);
        CameraFollow camera = Make("Camera").AddComponent<CameraFollow>();
        camera.target = manager.transform;
        camera.gameObject.SetActive(true);

        player.transform.position = new Vector3(10f, 2f);
        Engine.Frame();
        Assert.True(manager.transform.position == new Vector3(10f, 2f));
        // After one frame the camera has covered only part of the 10 units, between 0.01 and 5.
        Assert.InRange(camera.transform.position.x, 0.01f, 5f);
        Engine.Run(3f);
        // After 3 s the camera sits exactly on the manager and keeps its z at -10, while the
        // manager's z is 0.
        Assert.True(camera.transform.position == new Vector3(10f, 2f, -10f));
    }

    /// <summary>
    /// Skin prices are 0, 3 and 10 (see Scene.Shop), and the wallet holds 5 coins.
    /// </summary>
    [Fact]
    public void BrowseBuyEquipAndPlayWithASkin()
    {
        PlayerPrefs.SetInt("TotalCoin", 5);
        PlayerShop shop = Shop();
        Engine.Frame();

        // From skin 0, PreviousSkin wraps to the last skin, price 10; two NextSkin calls then go 2
        // → 0 → 1, price 3.
        shop.PreviousSkin();
        Assert.Equal("10", shop.priceIcon.text);
        shop.NextSkin();
        shop.NextSkin();
        Assert.Equal("3", shop.priceIcon.text);
        Assert.True(shop.Skins[1].activeInHierarchy && !shop.Skins[0].activeInHierarchy);
        // Buying skin 1 takes 3 of the 5 coins, leaving 2; the stored purchase string is compared
        // verbatim.
        shop.Paid();
        shop.isEquipedIcon();
        Engine.Frame();
        Assert.Equal(2, PlayerPrefs.GetInt("TotalCoin"));
        Assert.Equal("0,0,1,1,1,1,1,1", PlayerPrefs.GetString("pay"));
        Assert.False(shop.iconPrice.activeInHierarchy);
        Assert.True(shop.equiped.activeInHierarchy && !shop.equip.activeInHierarchy);

        // In the new scene the manager is expected to spawn the skin equipped in the shop, index
        // 1, as a clone.
        SceneManager.LoadScene("Level");
        PlayerManager manager = Make("PlayerManager").AddComponent<PlayerManager>();
        manager.Players = new[] { Make("Skin0", tag: "Player"), Make("Skin1", tag: "Player"), Make("Skin2", tag: "Player") };
        manager.gameObject.SetActive(true);
        // Make leaves the prefabs inactive, and FindWithTag returns only active objects, so the
        // object it finds here is the spawned clone.
        Assert.Equal("Skin1(Clone)", GameObject.FindWithTag("Player").name);
    }

    /// <summary>
    /// The wallet starts at 4, and the coin trigger overlaps the player's body from the first
    /// frame.
    /// </summary>
    [Fact]
    public void CoinsGoIntoTheWallet()
    {
        PlayerPrefs.SetInt("TotalCoin", 4);
        GameObject panel = Make("CoinPanel");
        CoinCount count = panel.AddComponent<CoinCount>();
        // CoinCount holds the run's count and a TotalCoin for the wallet, and each has its own
        // text.
        count.totalCoin = panel.AddComponent<TotalCoin>();
        count.totalCoin.TotalCoinText = Text();
        count.CoincountText = Text();
        panel.SetActive(true);
        DestroyCoin coin = Trigger(0f, 0f).gameObject.AddComponent<DestroyCoin>();
        coin.coinCount = count;
        coin.gameObject.SetActive(true);
        Body("Player", 0f, 0f).SetActive(true);

        Engine.Frame();
        // Assert.False on a GameObject uses Unity's bool conversion, which is false once the
        // object is destroyed.
        Assert.False(coin.gameObject);
        Assert.Equal("1", count.CoincountText.text);
        // During play the wallet text still shows 4, and only the run's counter has the coin.
        Assert.Equal("4", count.totalCoin.TotalCoinText.text);
        // Deactivating the panel is what the test expects to add the run's coin to the stored
        // wallet: 4 + 1 = 5.
        panel.SetActive(false);
        PlayerPrefs.FilePath = PlayerPrefs.FilePath;
        Assert.Equal(5, PlayerPrefs.GetInt("TotalCoin"));
    }

    /// <summary>
    /// Walks the player across four triggers in order: a coin at x = 3, thorns at 6, a win point at
    /// 9 and a save point at 12.
    /// </summary>
    [Fact]
    public void HeartsThornsAndCoins()
    {
        PlayerPrefs.SetInt("TotalCoin", 7);
        // The save point comes last, at x = 12, so the second thorn hit must move the player there
        // from x = 6.
        Trigger(12f, 0f, "SavePoint").gameObject.SetActive(true);
        GameObject coin = Trigger(3f, 0f, "Coin").gameObject;
        coin.SetActive(true);
        Trigger(6f, 0f, "Thorns").gameObject.SetActive(true);
        Trigger(9f, 0f, "WinPoint").gameObject.SetActive(true);
        PhysicCollision player = PlayerWithHearts();

        Engine.Frame();
        Assert.Equal("0", player.Coin_Count.text);
        foreach (float x in new[] { 3f, 6f, 9f, 12f })
        {
            player.transform.position = new Vector3(x, 0f);
            Engine.Frame();
        }
        Assert.Equal("1", player.Coin_Count.text);
        Assert.False(coin);
        // One thorn hit removes the third heart object and leaves Heart_Num at 1.
        Assert.False(player.Hearts[2]);
        Assert.Equal(1, player.Heart_Num);
        // 7 + 1: the coin collected on the walk is in the stored total by the time the walk ends.
        Assert.Equal(8, PlayerPrefs.GetInt("TotalCoin"));
        // Touching the thorns again, after the save point has been touched, puts the player back
        // at x = 12.
        player.transform.position = new Vector3(6f, 0f);
        Engine.Frame();
        Assert.True(player.transform.position == new Vector3(12f, 0f));
    }

    /// <summary>
    /// Without a checkpoint a hit leaves the player in place; once checkpoints are touched, it
    /// respawns at the latest one.
    /// </summary>
    [Fact]
    public void CheckpointsAndRespawn()
    {
        SavePoint flag = Trigger(5f, 0f).gameObject.AddComponent<SavePoint>();
        flag.Saved = Make("Saved");
        flag.gameObject.SetActive(true);
        ChangeSavePoint other = Trigger(10f, 0f).gameObject.AddComponent<ChangeSavePoint>();
        other.Saved = Make("Saved");
        other.gameObject.SetActive(true);
        Trigger(15f, 0f, "Obstacle").gameObject.SetActive(true);
        GameObject player = Body("Player", 0f, 0f);
        player.AddComponent<Dead>();
        Death death = player.AddComponent<Death>();
        death.Sprite = Make("Sprite", parent: player.transform);
        death.Die = Make("Die", parent: player.transform);
        player.SetActive(true);

        // The fixture cleared SavePos, so this first hit at x = 15 has nowhere to send the player;
        // 1.1 s later it is still at 15 with the sprite shown.
        player.transform.position = new Vector3(15f, 0f);
        Engine.Run(1.1f);
        Assert.True(player.transform.position == new Vector3(15f, 0f));
        Assert.True(death.Sprite.activeSelf && !death.Die.activeSelf);
        player.transform.position = new Vector3(5f, 0f);
        Engine.Frame();
        Assert.True(flag.Saved.activeInHierarchy);
        // Touching the flag at x = 5 stores its transform in the static SavePoint.SavePos.
        Assert.Equal(flag.transform, SavePoint.SavePos);
        player.transform.position = new Vector3(10f, 0f);
        Engine.Frame();
        Assert.True(other.Saved.activeInHierarchy);
        player.transform.position = new Vector3(15f, 0f);
        Engine.Frame();
        // The hit respawns the player at x = 10, the ChangeSavePoint, not at the flag at 5, and
        // swaps the sprite for the Die object.
        Assert.True(player.transform.position == new Vector3(10f, 0f));
        Assert.True(death.Die.activeSelf && !death.Sprite.activeSelf);
        // The player is moved away at once but is returned to x = 10 within 1 s, with the sprite
        // back, so a second, delayed reset follows the hit.
        player.transform.position = new Vector3(12f, 0f);
        Engine.Run(1f);
        Assert.True(player.transform.position == new Vector3(10f, 0f));
        Assert.True(death.Sprite.activeSelf && !death.Die.activeSelf);
    }

    [Fact]
    public void Enemies()
    {
        // SavePos is set here to x = -5, since the fixture clears it.
        SavePoint.SavePos = Make("Flag", -5f, 0f).transform;
        GameObject player = Body("Player", 0f, 0f);
        player.SetActive(true);
        Monsters monster = Make("Monster", 5f, 0f).AddComponent<Monsters>();
        Box(monster.gameObject);
        monster.animator = monster.gameObject.AddComponent<Animator>();
        monster.player = player;
        monster.start = Make("Start", -2f, 0f);
        monster.end = Make("End", 10f, 0f);
        monster.gameObject.SetActive(true);
        SlimeMove slime = Make("Slime", 0f, 5f).AddComponent<SlimeMove>();
        slime.Left = Make("Left", -2f, 5f);
        slime.Right = Make("Right", 2f, 5f);
        slime.gameObject.SetActive(true);

        Engine.Frame();
        Assert.True(monster.animator.GetBool("Walk"));
        // After one frame the monster walks left from x = 5 toward the player at 0 and faces it
        // with a positive x scale.
        Assert.True(monster.transform.position.x < 5f && monster.transform.localScale.x > 0f);
        var xs = new List<float>();
        for (int i = 0; i < 250; i++)
        {
            Engine.Frame();
            xs.Add(slime.transform.position.x);
        }
        // Within 250 frames the monster has reached the player, which is sent to SavePos, and has
        // stopped walking.
        Assert.True(player.transform.position == new Vector3(-5f, 0f));
        Assert.False(monster.animator.GetBool("Walk"));
        // The slime turns at both markers, -2 and 2, passing each by at most 0.1 units.
        Assert.InRange(xs.Max(), 2f, 2.1f);
        Assert.InRange(xs.Min(), -2.1f, -2f);
    }

    /// <summary>
    /// The hazards wait for the player to pass a checkpoint at x = 5, and that checkpoint has no
    /// collider.
    /// </summary>
    [Fact]
    public void TriggeredHazards()
    {
        GameObject player = Body("Player", 0f, 0f);
        player.SetActive(true);
        GameObject checkPoint = Make("CheckPoint", 5f, -1f);
        ArrowController arrow = Body("Arrow", 0f, 10f, "Untagged").AddComponent<ArrowController>();
        // The kinematic body lets the arrow be stopped by the StopPos trigger at x = 10 without
        // falling.
        arrow.GetComponent<Rigidbody2D>().isKinematic = true;
        arrow.Target = Make("Target", 50f, 10f);
        arrow.CheckPoint = checkPoint;
        arrow.gameObject.SetActive(true);
        Trigger(10f, 10f, "StopPos").gameObject.SetActive(true);
        ArrowController quick = Make("Arrow", 0f, 15f).AddComponent<ArrowController>();
        (quick.Target, quick.CheckPoint) = (Make("Target", 3f, 15f), checkPoint);
        quick.gameObject.SetActive(true);
        Spawn spawn = Make("Spawn", 0f, 20f).AddComponent<Spawn>();
        spawn.obstacle = Make("Rock");
        spawn.spawnDelay = 0.5f;
        spawn.Player = player;
        spawn.CheckPoint = checkPoint;
        spawn.gameObject.SetActive(true);
        Fire fire = Make("Fire", 0f, 30f).AddComponent<Fire>();
        fire.speed = 5f;
        fire.gameObject.SetActive(true);

        Engine.Run(0.2f);
        // With the player still at x = 0 nothing has started: the arrow hasn't moved and no rock
        // has spawned.
        Assert.True(arrow.transform.position == new Vector3(0f, 10f));
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Rock(Clone)");
        player.transform.position = new Vector3(6f, 0f);
        Engine.Run(1.1f);
        // Meeting StopPos removes the arrow's controller and leaves the arrow between x = 9 and
        // 10.
        Assert.Null(arrow.GetComponent<ArrowController>());
        Assert.InRange(arrow.transform.position.x, 9f, 10f);
        Assert.False(quick.gameObject.activeSelf);
        // Three rocks in 1.1 s with a 0.5 s delay means spawns at about 0, 0.5 and 1.0 s after the
        // player passes.
        Assert.Equal(3, Engine.Objects.Count(o => o.name == "Rock(Clone)"));
        // The fire needs no trigger: 0.2 + 1.1 = 1.3 s at speed 5 takes it 6.5 units left of x =
        // 0, checked to one decimal.
        Assert.Equal(-6.5f, fire.transform.position.x, 1);
        Engine.Run(13f);
        // By 14.3 s in all, the fire has destroyed itself.
        Assert.False(fire.gameObject);
    }

    /// <summary>
    /// The roller waits for the player to pass x = 5, then rolls left at speed 13. When it hits the
    /// player, it sends the player to the SavePoint and resets itself.
    /// </summary>
    [Fact]
    public void RollingObstacleAndPushedBlock()
    {
        SavePoint flag = Make("Flag", 0f, 0f).AddComponent<SavePoint>();
        SavePoint.SavePos = flag.transform;
        GameObject player = Body("Player", 2f, 1f);
        player.SetActive(true);
        ObstaclesController rolling = Body("Rolling", 14f, 1f, "Untagged").AddComponent<ObstaclesController>();
        rolling.GetComponent<Rigidbody2D>().isKinematic = true;
        rolling.CheckPoint = Make("CheckPoint", 5f, -1f);
        rolling.Player = player;
        rolling.direction = -1f;
        rolling.SavePoint = flag;
        rolling.gameObject.SetActive(true);
        Push block = Make("Block", 30f, 0f).AddComponent<Push>();
        Box(block.gameObject);
        block.gameObject.SetActive(true);

        Engine.Run(0.2f);
        Assert.True(rolling.transform.position == new Vector3(14f, 1f));
        player.transform.position = new Vector3(12f, 1f);
        Engine.Frame();
        Assert.Equal(13f, rolling.speed);
        Engine.Run(0.3f);
        // At 13 units a second the roller closes the 1-unit gap between the 1-wide boxes, whose
        // centres are 2 apart, in about 0.08 s, well inside 0.3 s.
        Assert.True(player.transform.position == flag.transform.position);
        Assert.True(rolling.transform.position == new Vector3(14f, 1f));
        Assert.Equal(0f, rolling.speed);

        // Overlapping the Push block for 1 s lifts it about 3 units.
        player.transform.position = new Vector3(30f, 1f);
        Engine.Run(1f);
        Assert.InRange(block.transform.position.y, 2.9f, 3.1f);
    }

    /// <summary>
    /// Three traps are set off one frame apart: a trigger trap the player overlaps, a platform the
    /// player stands on, and a spike dropped by a zone below it.
    /// </summary>
    [Fact]
    public void FallingTraps()
    {
        GameObject player = Body("Player", 0f, 5f);
        player.SetActive(true);
        fallTrap trap = Body("Trap", 0f, 5f, "Untagged").AddComponent<fallTrap>();
        trap.GetComponent<Collider2D>().isTrigger = true;
        trap.GetComponent<Rigidbody2D>().isKinematic = true;
        trap.GetComponent<Rigidbody2D>().gravityScale = 1f;
        trap.respawnPoint = Make("Respawn", 0f, 5f).transform;
        trap.gameObject.SetActive(true);
        Fallen platform = Body("Platform", 10f, 0f, "Untagged").AddComponent<Fallen>();
        platform.gameObject.SetActive(true);
        SpikeReset spike = Body("Spike", 20f, 5f, "Untagged").AddComponent<SpikeReset>();
        spike.gameObject.SetActive(true);
        SpikeFall zone = Trigger(20f, 0f).gameObject.AddComponent<SpikeFall>();
        zone.FallThisObject = spike.gameObject;
        zone.gameObject.SetActive(true);

        // When the player moves to (10, 1), its bottom at y = 0.5 meets the platform's top, also
        // at y = 0.5.
        Engine.Frame();
        player.transform.position = new Vector3(10f, 1f);
        Engine.Frame();
        player.transform.position = new Vector3(20f, 0f);
        Engine.Run(0.4f);
        Assert.True(trap.transform.position.y < 4.5f);
        Assert.True(platform.transform.position.y < 0f);
        Assert.True(spike.transform.position.y < 5f);
        // By 2 s in all, the platform and the spike are back where they began, and the spike has
        // lost the Rigidbody2D it fell with.
        Engine.Run(1.6f);
        Assert.True(platform.transform.position == new Vector3(10f, 0f));
        Assert.True(spike.transform.position == new Vector3(20f, 5f));
        Assert.Null(spike.GetComponent<Rigidbody2D>());
        // The trap returns to its respawn point only by 5.5 s in all; it is kinematic again, and
        // the respawn point is active.
        Engine.Run(3.5f);
        Assert.True(trap.transform.position == new Vector3(0f, 5f));
        Assert.True(trap.GetComponent<Rigidbody2D>().isKinematic && trap.respawnPoint.gameObject.activeSelf);
    }

    /// <summary>
    /// Row i holds the targets' world positions after frame i + 1, in the order the targets were
    /// passed.
    /// </summary>
    static List<Vector3[]> Trace(int frames, params Transform[] targets)
    {
        var trace = new List<Vector3[]>();
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
            trace.Add(targets.Select(t => t.position).ToArray());
        }
        return trace;
    }

    /// <summary>
    /// A horizontal platform gets the player from a trigger on its top, a vertical lift carries a
    /// rider, and then five point-to-point movers are traced.
    /// </summary>
    [Fact]
    public void MovingPlatformsCarryThePlayer()
    {
        GameObject floor = Make("Floor", 0f, 0f);
        X_PlatformMoving mover = floor.AddComponent<X_PlatformMoving>();
        // The floor moves between x = 0 and 5 at speed 2 and waits 1 s at each end.
        mover.objectCollider = Box(floor, 4f, 1f);
        (mover.floors, mover.pointA, mover.pointB, mover.speed, mover.waitTime) = (floor.transform, Make("A").transform, Make("B", 5f).transform, 2f, 1f);
        floor.SetActive(true);
        // The trigger child sits on top of the floor and overlaps the player at (0, 1).
        AddPlayer hand = Box(Make("Top", 0f, 1f, parent: floor.transform), 4f, 1f, true).gameObject.AddComponent<AddPlayer>();
        hand.x_PlatformMoving = mover;
        hand.gameObject.SetActive(true);
        GameObject player = Body("Player", 0f, 1f);
        player.SetActive(true);
        GameObject lift = Make("Lift", 20f, 0f);
        Y_PlatformMoving up = lift.AddComponent<Y_PlatformMoving>();
        up.objectCollider = Box(lift, 4f, 1f);
        (up.objects, up.pointA, up.pointB, up.speed, up.player) = (lift.transform, Make("A").transform, Make("B", 0f, 3f).transform, 1f, Body("Rider", 20f, 1f).GetComponent<Rigidbody2D>());
        up.player.gravityScale = 5f;
        up.player.gameObject.SetActive(true);
        lift.SetActive(true);

        List<Vector3[]> floorTrace = Trace(200, floor.transform);

        Assert.Equal(player.GetComponent<Rigidbody2D>(), mover.player);
        Assert.InRange(player.transform.position.x - floor.transform.position.x, -0.1f, 0.1f);
        // The 1 s wait at x = 5 is about 50 of the 200 frames.
        Assert.InRange(floorTrace.Count(p => p[0].x >= 5f), 49, 52);
        // At speed 1 the lift rises 3 units to B in 3 s and drops 1 unit in the fourth second,
        // ending at y = 2, which fits no pause at B.
        Assert.Equal(2f, lift.transform.position.y, 1);
        Assert.InRange(up.player.position.y - lift.transform.position.y, 0.9f, 1.1f);
        up.waitTime = 1f;
        Engine.Run(2.1f);
        up.speed = 10f;
        // With a 1 s wait and then speed 10, the rider must still stay about 1 unit above the lift
        // on every frame.
        Assert.All(Trace(25, up.player.transform, lift.transform), p => Assert.InRange(p[0].y - p[1].y, 0.9f, 1.1f));

        Transform a = Make("A").transform, b = Make("B", 2f, 2f).transform;
        // Both obstacle movers travel 2 units at speed 4, taking 0.5 s, then wait 0.5 s, which
        // makes a 2 s round trip.
        X_OstacleMoving xMover = Make("X").AddComponent<X_OstacleMoving>();
        (xMover.floors, xMover.pointA, xMover.pointB, xMover.speed, xMover.waitTime) = (xMover.transform, a, b, 4f, 0.5f);
        Y_OstacleMoving yMover = Make("Y").AddComponent<Y_OstacleMoving>();
        (yMover.objects, yMover.pointA, yMover.pointB, yMover.speed, yMover.waitTime) = (yMover.transform, a, b, 4f, 0.5f);
        MoveBetween2Point between = Make("Between").AddComponent<MoveBetween2Point>();
        (between.PointA, between.PointB) = (a.gameObject, b.gameObject);
        MovingObject turning = Make("Turning").AddComponent<MovingObject>();
        (turning.startPoint, turning.endPoint) = (a, b);
        MovingObj moved = Make("Moved").AddComponent<MovingObj>();
        (moved.pointA, moved.pointB) = (a, Make("C", 1f, 0f).transform);
        foreach (MonoBehaviour m in new MonoBehaviour[] { xMover, yMover, between, turning, moved })
        {
            m.gameObject.SetActive(true);
        }
        Input.PressKey(KeyCode.Space);
        List<Vector3[]> trace = Trace(90, xMover.transform, yMover.transform, between.transform, turning.transform);
        // The two movers stand at B together for the 0.5 s wait, about 25 frames.
        Assert.InRange(trace.Count(p => p[0].x >= 2f && p[1].y >= 2f), 25, 27);
        // At 1.8 s, the last frame, both are back at A in their second wait.
        Assert.True(trace.Last()[0].x <= 0f && trace.Last()[1].y <= 0f);
        int atB = trace.FindIndex(p => p[2] == b.position);
        Assert.True(atB > 0 && trace.Skip(atB).Any(p => p[2] == a.position));
        Assert.Contains(trace, p => p[3] == b.position);
        // MovingObject reaches b and faces back, turned 180 degrees about y.
        Assert.Equal(180f, turning.transform.rotation.eulerAngles.y, 1);
        Assert.True(moved.transform.position == moved.pointB.position);
    }

    [Fact]
    public void SpinningSwingingAndPulsingHazards()
    {
        SpikeRotate spike = Make("Spike").AddComponent<SpikeRotate>();
        WheelRotation wheel = Make("Wheel").AddComponent<WheelRotation>();
        circleTrap circle = Make("Circle").AddComponent<circleTrap>();
        MoveAround orbit = Make("Orbit", 2f, 0f).AddComponent<MoveAround>();
        orbit.Center = Make("Center");
        Swing swing = Make("Swing").AddComponent<Swing>();
        // Swing's direction field is private, so reflection sets it to 1 before activation.
        typeof(Swing).GetField("direction", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(swing, 1);
        Zoom zoom = Make("Zoom").AddComponent<Zoom>();
        foreach (MonoBehaviour m in new MonoBehaviour[] { spike, wheel, circle, orbit, swing, zoom })
        {
            m.gameObject.SetActive(true);
        }

        var scales = new List<float>();
        for (int i = 0; i < 100; i++)
        {
            Engine.Frame();
            scales.Add(zoom.transform.localScale.x);
            if (i == 24)
            {
                Assert.Equal(45f, spike.transform.rotation.eulerAngles.z, 1);
                // 235 is -125 wrapped into 0..360, so the wheel has turned as far as the circle
                // trap but the other way.
                Assert.Equal(235f, wheel.transform.rotation.eulerAngles.z, 1);
                Assert.Equal(125f, circle.transform.rotation.eulerAngles.z, 1);
                // The orbit keeps its radius of 2 around the centre at the origin and has turned
                // 100 degrees.
                Assert.True(orbit.transform.position == Quaternion.Euler(0f, 0f, 100f) * new Vector3(2f, 0f));
                Assert.Equal(30f * Mathf.Sin(1f), swing.transform.rotation.eulerAngles.z, 1);
            }
        }
        Assert.Equal(1.15f, scales.Max(), 2);
        Assert.Equal(0.9f, scales.Min(), 2);
    }

    /// <summary>
    /// A tree grows only while a player stands on it and shows its obstacle once grown; the reset
    /// zone shrinks it back.
    /// </summary>
    [Fact]
    public void GrowingTree()
    {
        GrowTree tree = Make("Tree").AddComponent<GrowTree>();
        GrowTree early = Make("Tree", 20f, 0f).AddComponent<GrowTree>();
        foreach (GrowTree t in new[] { tree, early })
        {
            Box(t.gameObject);
            t.Obstacle = Make("Obstacle");
            t.gameObject.SetActive(true);
        }
        ResetGrowTree reset = Trigger(40f, 0f).gameObject.AddComponent<ResetGrowTree>();
        reset.growTree = tree.gameObject;
        reset.gameObject.SetActive(true);
        GameObject player = Body("Player", 0f, 1f), other = Body("Other", 20f, 1f);
        player.SetActive(true);
        other.SetActive(true);

        // The other player stands on the early tree for 0.5 s and then steps away, which stops its
        // growth near 1.5.
        Engine.Run(0.5f);
        other.transform.position = new Vector3(30f, 1f);
        Engine.Run(10f);
        // Growth stops at 10, with 0.06 of overshoot allowed.
        Assert.InRange(tree.transform.localScale.x, 10f, 10.06f);
        Assert.True(tree.Obstacle.activeSelf);
        Assert.InRange(early.transform.localScale.x, 1.4f, 1.6f);
        Assert.False(early.Obstacle.activeSelf);
        player.transform.position = new Vector3(40f, 0f);
        Engine.Frame();
        // Entering the reset zone sets the tree's scale to 0.05, and the zone turns itself off.
        Assert.Equal(0.05f, tree.transform.localScale.x);
        Assert.False(reset.gameObject.activeSelf);
    }

    /// <summary>
    /// The player starts at x = 20, away from all three triggers, and the first frame alone hides
    /// the torch.
    /// </summary>
    [Fact]
    public void HideShowAndTeleport()
    {
        HideObject hide = Trigger(0f, 0f).gameObject.AddComponent<HideObject>();
        hide.HideThisObject = new[] { Make("Wall") };
        ShowTorch torch = Trigger(5f, 0f).gameObject.AddComponent<ShowTorch>();
        torch.Torch = Make("Torch");
        torch.Torch.SetActive(true);
        Teleport teleport = Trigger(10f, 0f).gameObject.AddComponent<Teleport>();
        teleport.Target = Make("Target", 50f, 5f);
        foreach (MonoBehaviour m in new MonoBehaviour[] { hide, torch, teleport })
        {
            m.gameObject.SetActive(true);
        }
        GameObject player = Body("Player", 20f, 0f);
        player.SetActive(true);

        Engine.Frame();
        Assert.True(hide.HideThisObject[0].activeSelf && !torch.Torch.activeSelf);
        foreach (float x in new[] { 0f, 5f, 10f })
        {
            player.transform.position = new Vector3(x, 0f);
            Engine.Frame();
        }
        Assert.True(!hide.HideThisObject[0].activeSelf && torch.Torch.activeSelf);
        // The teleport waits: 0.02 + 0.9 s after entering, the player is still at x = 10, and 0.1
        // s later it is at the target.
        Engine.Run(0.9f);
        Assert.True(player.transform.position == new Vector3(10f, 0f));
        Engine.Run(0.1f);
        Assert.True(player.transform.position == new Vector3(50f, 5f));
    }

    /// <summary>
    /// Contact turns the hinge limits off; about 5 s later the limits come back and the motor stops
    /// at speed 0.
    /// </summary>
    [Fact]
    public void HingedProps()
    {
        PropsReset prop = Make("Prop").AddComponent<PropsReset>();
        Box(prop.gameObject);
        HingeJoint2D hinge = prop.gameObject.AddComponent<HingeJoint2D>();
        (hinge.useLimits, hinge.useMotor, hinge.motor) = (true, true, new JointMotor2D { motorSpeed = 100f });
        prop.gameObject.SetActive(true);
        Body("Player", 0f, 1f).SetActive(true);

        Engine.Frame();
        Assert.False(hinge.useLimits);
        Engine.Run(4.9f);
        Assert.True(hinge.useMotor);
        Engine.Run(0.1f);
        Assert.True(hinge.useLimits && !hinge.useMotor && hinge.motor.motorSpeed == 0f);
    }

    [Fact]
    public void Winning()
    {
        WinGame win = Trigger(0f, 0f).gameObject.AddComponent<WinGame>();
        (win.WinPanel, win.CoinPanel) = (Make("WinPanel"), Make("CoinPanel"));
        win.CoinPanel.SetActive(true);
        win.gameObject.SetActive(true);
        Body("Player", 0f, 0f).SetActive(true);

        Engine.Frame();
        Assert.True(win.WinPanel.activeSelf && !win.CoinPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    /// <summary>
    /// Each menu button loads the scene named by its key and restores a time scale of 1; Pause,
    /// Continue and the P key set and clear 0.
    /// </summary>
    [Fact]
    public void MenusAndPause()
    {
        Mainmenu menu = Make("Menu").AddComponent<Mainmenu>();
        GameController game = menu.gameObject.AddComponent<GameController>();
        menu.gameObject.SetActive(true);

        menu.PlayGame();
        Assert.Equal("Level", Engine.LoadedScene);
        var buttons = new Dictionary<string, System.Action> { ["Level1"] = game.Level1, ["Level2"] = game.Level2, ["Level3"] = game.Level3, ["OpenChest"] = game.Chest, ["GiaoDien"] = game.MainMenu };
        foreach (var button in buttons)
        {
            // Time is zeroed before each call, so the 1 afterwards must come from the handler.
            Time.timeScale = 0f;
            button.Value();
            Assert.Equal(button.Key, Engine.LoadedScene);
            Assert.Equal(1f, Time.timeScale);
        }
        game.Pause();
        Assert.Equal(0f, Time.timeScale);
        game.Continue();
        Assert.Equal(1f, Time.timeScale);
        Make("Pause").AddComponent<Pause>().gameObject.SetActive(true);
        Input.PressKey(KeyCode.P);
        Engine.Frame();
        Assert.Equal(0f, Time.timeScale);
        Input.PressKey(KeyCode.P);
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);
        game.Quit();
        Assert.True(Engine.HasQuit);
    }

    /// <summary>
    /// One frame off the eight-hour countdown, 28800 - 0.02 s, shows as 07:59:59 and is saved on
    /// quit as 28799.98.
    /// </summary>
    [Fact]
    public void DailyChest()
    {
        Timer chest = Chest();
        Engine.Frame();
        Assert.Equal("07:59:59", chest.TimeText.text);
        Assert.False(chest.OpenButton.activeSelf);
        Application.Quit();
        Assert.Equal(28799.98f, PlayerPrefs.GetFloat("SavedTime"), 1);

        // The saved system time is set eight hours back, so the second chest finds the countdown
        // over.
        PlayerPrefs.SetString("SavedSystemTime", System.DateTime.Now.AddHours(-8).ToString("o"));
        Engine.Reset();
        PlayerPrefs.SetInt("TotalCoin", 5);
        chest = Chest();
        Engine.Frame();
        Assert.Equal("00:00:00", chest.TimeText.text);
        Assert.True(chest.OpenButton.activeSelf);
        chest.RanDomCoin();
        // The reward adds 10 to 39 coins to the 5, and the text shows only the gain.
        Assert.InRange(PlayerPrefs.GetInt("TotalCoin"), 15, 44);
        Assert.Equal(PlayerPrefs.GetInt("TotalCoin") - 5 + " Coins", chest.RandomCoinText.text);
        chest.ResetTime();
        Engine.Frame();
        Assert.Equal("07:59:59", chest.TimeText.text);
        chest.ShowPanelAfterDelay();
        Engine.Run(2.2f);
        Assert.True(chest.Panel.activeSelf);
        chest.HidePanel();
        Assert.False(chest.Panel.activeSelf);
    }

    /// <summary>
    /// The background swings between x = -1 and 1 at speed 2, and the title's colour is read after
    /// 250 frames.
    /// </summary>
    [Fact]
    public void MovingBackgroundAndRainbowText()
    {
        MoveBackground background = Make("Background").AddComponent<MoveBackground>();
        (background.speed, background.PontoDeDestino, background.PontoOriginal) = (-2f, -1f, 1f);
        background.gameObject.SetActive(true);
        ChangeTextColor title = Make("Title").AddComponent<ChangeTextColor>();
        title.text = Text();
        title.gameObject.SetActive(true);

        List<Vector3[]> trace = Trace(250, background.transform);
        Assert.InRange(trace.Min(p => p[0].x), -1f, -0.95f);
        Assert.InRange(trace.Max(p => p[0].x), 0.95f, 1f);
        Color color = title.text.color;
        // The colour is expected near r = 0, g = 1 and b = 1.
        Assert.True(color.r < 0.01f && color.g > 0.99f && color.b > 0.99f);
    }
}
