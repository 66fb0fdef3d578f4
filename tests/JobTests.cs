using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One test a job of ../shared/jobs.md, through the game's scripts on the stand-in's frames.
public class JobTests : Scene
{
    [Fact]
    public void RunAndJump()
    {
        Ground(0f, -0.5f, 40f, 10f);
        Index zone = Make("Index", 8f, 1f).AddComponent<Index>();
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
        Assert.Equal(10f, player.Sprite.rotation.eulerAngles.z, 2);
        Input.PressKey(KeyCode.Space);
        Engine.Run(0.3f);
        Assert.True(player.transform.position.y > 2f);
        Assert.InRange(player.Sprite.rotation.eulerAngles.z, 330f, 360f);
        Engine.Run(1.5f);
        Assert.Equal(10f, player.Sprite.rotation.eulerAngles.z, 2);
        Assert.Equal(8f, player.SpeedValue);
        Assert.Equal(20f, player.Propulsion);
    }

    [Fact]
    public void ClimbALadder()
    {
        Box(Make("Ladder", 0f, 1.5f, "Ladder"), 1f, 3f, true).gameObject.SetActive(true);
        Movement player = Runner(0f, 0.5f);
        LadderMovement ladder = player.gameObject.AddComponent<LadderMovement>();
        ladder.rb = player.GetComponent<Rigidbody2D>();
        player.gameObject.SetActive(true);
        player.transform.GetChild(0).rotation = Quaternion.Euler(0f, 0f, 30f);

        Input.SetAxis("Vertical", 1f);
        Engine.Run(0.2f);
        Assert.True(ladder.isClimbing);
        Assert.Equal(0f, ladder.rb.gravityScale);
        Assert.Equal(8f, ladder.rb.velocity.y);
        Assert.Equal(0f, player.Sprite.rotation.eulerAngles.z, 2);
        Engine.Run(0.5f);
        Assert.False(ladder.isClimbing);
        Assert.Equal(5f, ladder.rb.gravityScale);
    }

    [Fact]
    public void CameraAndPlayerManagerFollow()
    {
        GameObject manager = Make("PlayerManager", 0f, 0f, "PlayerManager");
        manager.SetActive(true);
        GameObject player = Make("Player");
        player.AddComponent<FollowPlayer>();
        player.SetActive(true);
        CameraFollow camera = Make("Camera").AddComponent<CameraFollow>();
        camera.target = manager.transform;
        camera.gameObject.SetActive(true);

        player.transform.position = new Vector3(10f, 2f);
        Engine.Frame();
        Assert.True(manager.transform.position == new Vector3(10f, 2f));
        Assert.InRange(camera.transform.position.x, 0.01f, 5f);
        Engine.Run(3f);
        Assert.True(camera.transform.position == new Vector3(10f, 2f, -10f));
    }

    [Fact]
    public void BrowseBuyEquipAndPlayWithASkin()
    {
        PlayerPrefs.SetInt("TotalCoin", 5);
        PlayerShop shop = Make("Shop").AddComponent<PlayerShop>();
        shop.totalCoin = shop.gameObject.AddComponent<TotalCoin>();
        shop.Skins = new[] { Make("Skin0"), Make("Skin1"), Make("Skin2") };
        shop.Characters = new[] { new Character { price = 0 }, new Character { price = 3 }, new Character { price = 10 } };
        shop.equip = Make("Equip");
        shop.equiped = Make("Equiped");
        shop.iconPrice = Make("Price");
        shop.priceIcon = Text();
        shop.gameObject.SetActive(true);
        Engine.Frame();

        shop.PreviousSkin();
        Assert.Equal("10", shop.priceIcon.text);
        shop.NextSkin();
        shop.NextSkin();
        Assert.Equal("3", shop.priceIcon.text);
        Assert.True(shop.Skins[1].activeInHierarchy && !shop.Skins[0].activeInHierarchy);
        shop.Paid();
        shop.isEquipedIcon();
        Engine.Frame();
        Assert.Equal(2, PlayerPrefs.GetInt("TotalCoin"));
        Assert.Equal("0,0,1,1,1,1,1,1", PlayerPrefs.GetString("pay"));
        Assert.False(shop.iconPrice.activeInHierarchy);
        Assert.True(shop.equiped.activeInHierarchy && !shop.equip.activeInHierarchy);

        SceneManager.LoadScene("Level");
        PlayerManager manager = Make("PlayerManager").AddComponent<PlayerManager>();
        manager.Players = new[] { Make("Skin0", tag: "Player"), Make("Skin1", tag: "Player"), Make("Skin2", tag: "Player") };
        manager.gameObject.SetActive(true);
        Assert.Equal("Skin1(Clone)", GameObject.FindWithTag("Player").name);
    }

    [Fact]
    public void CoinsGoIntoTheWallet()
    {
        PlayerPrefs.SetInt("TotalCoin", 4);
        GameObject panel = Make("CoinPanel");
        CoinCount count = panel.AddComponent<CoinCount>();
        count.totalCoin = panel.AddComponent<TotalCoin>();
        count.totalCoin.TotalCoinText = Text();
        count.CoincountText = Text();
        panel.SetActive(true);
        DestroyCoin coin = Trigger(0f, 0f).gameObject.AddComponent<DestroyCoin>();
        coin.coinCount = count;
        coin.gameObject.SetActive(true);
        Body("Player", 0f, 0f).SetActive(true);

        Engine.Frame();
        Assert.False(coin.gameObject);
        Assert.Equal("1", count.CoincountText.text);
        Assert.Equal("4", count.totalCoin.TotalCoinText.text);
        panel.SetActive(false);
        PlayerPrefs.FilePath = PlayerPrefs.FilePath;
        Assert.Equal(5, PlayerPrefs.GetInt("TotalCoin"));
    }

    [Fact]
    public void HeartsThornsAndCoins()
    {
        PlayerPrefs.SetInt("TotalCoin", 7);
        Trigger(0f, 0f, "SavePoint").gameObject.SetActive(true);
        GameObject coin = Trigger(3f, 0f, "Coin").gameObject;
        coin.SetActive(true);
        Trigger(6f, 0f, "Thorns").gameObject.SetActive(true);
        Trigger(9f, 0f, "WinPoint").gameObject.SetActive(true);
        PhysicCollision player = PlayerWithHearts();

        Engine.Frame();
        Assert.Equal("0", player.Coin_Count.text);
        foreach (float x in new[] { 3f, 6f, 9f })
        {
            player.transform.position = new Vector3(x, 0f);
            Engine.Frame();
        }
        Assert.Equal("1", player.Coin_Count.text);
        Assert.False(coin);
        Assert.False(player.Hearts[2]);
        Assert.Equal(1, player.Heart_Num);
        Assert.Equal(8, PlayerPrefs.GetInt("TotalCoin"));
        player.transform.position = new Vector3(6f, 0f);
        Engine.Frame();
        Assert.True(player.transform.position == Vector3.zero);
    }

    protected static PhysicCollision PlayerWithHearts()
    {
        GameObject body = Body("Player", 0f, 0f);
        PhysicCollision player = body.AddComponent<PhysicCollision>();
        player.Sprite = Make("Sprite");
        player.Dead = Make("Dead");
        player.Coin_Count = Text();
        player.Hearts = new List<GameObject> { Make("Heart"), Make("Heart"), Make("Heart") };
        body.SetActive(true);
        return player;
    }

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

        player.transform.position = new Vector3(5f, 0f);
        Engine.Frame();
        Assert.True(flag.Saved.activeInHierarchy);
        Assert.Equal(flag.transform, SavePoint.SavePos);
        player.transform.position = new Vector3(10f, 0f);
        Engine.Frame();
        Assert.True(other.Saved.activeInHierarchy);
        player.transform.position = new Vector3(15f, 0f);
        Engine.Frame();
        Assert.True(player.transform.position == new Vector3(10f, 0f));
        Assert.True(death.Die.activeSelf && !death.Sprite.activeSelf);
        player.transform.position = new Vector3(12f, 0f);
        Engine.Run(1f);
        Assert.True(player.transform.position == new Vector3(10f, 0f));
        Assert.True(death.Sprite.activeSelf && !death.Die.activeSelf);
    }

    [Fact]
    public void Enemies()
    {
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
        Assert.True(monster.transform.position.x < 5f && monster.transform.localScale.x > 0f);
        var xs = new List<float>();
        for (int i = 0; i < 250; i++)
        {
            Engine.Frame();
            xs.Add(slime.transform.position.x);
        }
        Assert.True(player.transform.position == new Vector3(-5f, 0f));
        Assert.False(monster.animator.GetBool("Walk"));
        Assert.InRange(xs.Max(), 2f, 2.1f);
        Assert.InRange(xs.Min(), -2.1f, -2f);
    }

    [Fact]
    public void TriggeredHazards()
    {
        GameObject player = Body("Player", 0f, 0f);
        player.SetActive(true);
        GameObject checkPoint = Make("CheckPoint", 5f, -1f);
        ArrowController arrow = Body("Arrow", 0f, 10f, "Untagged").AddComponent<ArrowController>();
        arrow.GetComponent<Rigidbody2D>().isKinematic = true;
        arrow.Target = Make("Target", 50f, 10f);
        arrow.CheckPoint = checkPoint;
        arrow.gameObject.SetActive(true);
        Trigger(10f, 10f, "StopPos").gameObject.SetActive(true);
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
        Assert.True(arrow.transform.position == new Vector3(0f, 10f));
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Rock(Clone)");
        player.transform.position = new Vector3(6f, 0f);
        Engine.Run(1.1f);
        Assert.Null(arrow.GetComponent<ArrowController>());
        Assert.InRange(arrow.transform.position.x, 9f, 10f);
        Assert.Equal(3, Engine.Objects.Count(o => o.name == "Rock(Clone)"));
        Assert.Equal(-6.5f, fire.transform.position.x, 1);
        Engine.Run(13f);
        Assert.False(fire.gameObject);
    }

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
        Assert.True(player.transform.position == flag.transform.position);
        Assert.True(rolling.transform.position == new Vector3(14f, 1f));
        Assert.Equal(0f, rolling.speed);

        player.transform.position = new Vector3(30f, 1f);
        Engine.Run(1f);
        Assert.InRange(block.transform.position.y, 2.9f, 3.1f);
    }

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

        Engine.Frame();
        player.transform.position = new Vector3(10f, 1f);
        Engine.Frame();
        player.transform.position = new Vector3(20f, 0f);
        Engine.Run(0.4f);
        Assert.True(trap.transform.position.y < 4.5f);
        Assert.True(platform.transform.position.y < 0f);
        Assert.True(spike.transform.position.y < 5f);
        Engine.Run(1.6f);
        Assert.True(platform.transform.position == new Vector3(10f, 0f));
        Assert.True(spike.transform.position == new Vector3(20f, 5f));
        Assert.Null(spike.GetComponent<Rigidbody2D>());
        Engine.Run(3.5f);
        Assert.True(trap.transform.position == new Vector3(0f, 5f));
        Assert.True(trap.GetComponent<Rigidbody2D>().isKinematic && trap.respawnPoint.gameObject.activeSelf);
    }
}
