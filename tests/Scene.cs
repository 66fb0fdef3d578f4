/*
 * Base fixture for the test classes. Its constructor resets the Engine world, clears the static
 * SavePoint.SavePos and points PlayerPrefs at a new temporary file, which Dispose deletes; xUnit
 * builds one instance per test, so each fact starts clean. The assembly attribute turns off
 * parallel runs, since Engine, Input, Time and PlayerPrefs are static and shared by every fact.
 * The helpers build objects inactive, attach colliders, bodies and wired components, and activate
 * them when done.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test gets a fresh world and a fresh PlayerPrefs file, and builds its objects as a scene would.
public abstract class Scene : IDisposable
{
    protected Scene()
    {
        Engine.Reset();
        // SavePos is static and outlives a test; if it stayed set, an earlier test's checkpoint
        // would decide where this one respawns.
        SavePoint.SavePos = null;
        PlayerPrefs.FilePath = Path.GetTempFileName();
    }

    public void Dispose() => File.Delete(PlayerPrefs.FilePath);

    // Inactive while its fields are set; the test activates it.
    protected static GameObject Make(string name, float x = 0f, float y = 0f, string tag = "Untagged", Transform parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.SetActive(false);
        go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y);
        return go;
    }

    protected static Collider2D Box(GameObject go, float width = 1f, float height = 1f, bool trigger = false)
    {
        Collider2D box = go.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    protected static Collider2D Trigger(float x, float y, string tag = "Untagged") => Box(Make("Zone", x, y, tag), 1f, 1f, true);

    // A body with a 1x1 box; no gravity unless a test gives it.
    protected static GameObject Body(string name, float x, float y, string tag = "Player")
    {
        GameObject go = Make(name, x, y, tag);
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box(go);
        return go;
    }

    // The player as the level's prefab has it: the sprite child first, the ground check at its feet.
    protected static Movement Runner(float x, float y)
    {
        GameObject player = Body("Player", x, y);
        player.GetComponent<Rigidbody2D>().gravityScale = 5f;
        Movement movement = player.AddComponent<Movement>();
        Make("Sprite", x, y, parent: player.transform).SetActive(true);
        // Half a unit below the centre, the ground check sits at the bottom edge of the 1x1 box.
        GameObject check = Make("GroundCheck", x, y - 0.5f, parent: player.transform);
        check.SetActive(true);
        movement.GroundCheckTransform = check.transform;
        // Ground puts floors on the Ground layer, so this mask lets the check see them.
        movement.GroundMask = 1 << LayerMask.NameToLayer("Ground");
        movement.SpeedValue = 5f;
        movement.Propulsion = 15f;
        return movement;
    }

    protected static GameObject Ground(float x, float y, float width, float rotation = 0f)
    {
        GameObject ground = Make("Ground", x, y);
        ground.layer = LayerMask.NameToLayer("Ground");
        ground.transform.rotation = Quaternion.Euler(0f, 0f, rotation);
        Box(ground, width, 1f);
        ground.SetActive(true);
        return ground;
    }

    protected static TMPro.TextMeshProUGUI Text() => Make("Text").AddComponent<TMPro.TextMeshProUGUI>();

    protected static PlayerShop Shop()
    {
        PlayerShop shop = Make("Shop").AddComponent<PlayerShop>();
        shop.totalCoin = shop.gameObject.AddComponent<TotalCoin>();
        shop.Skins = new[] { Make("Skin0"), Make("Skin1"), Make("Skin2") };
        // Prices follow the skin index: skin 0 is free, then 3, then 10.
        shop.Characters = new[] { new Character { price = 0 }, new Character { price = 3 }, new Character { price = 10 } };
        shop.equip = Make("Equip");
        shop.equiped = Make("Equiped");
        shop.iconPrice = Make("Price");
        shop.priceIcon = Text();
        shop.gameObject.SetActive(true);
        return shop;
    }

    protected static PhysicCollision PlayerWithHearts()
    {
        GameObject body = Body("Player", 0f, 0f);
        PhysicCollision player = body.AddComponent<PhysicCollision>();
        player.Sprite = Make("Sprite", parent: body.transform);
        player.Sprite.SetActive(true);
        player.Dead = Make("Dead", parent: body.transform);
        player.Coin_Count = Text();
        // Three heart objects; the tests expect the third to go first.
        player.Hearts = new System.Collections.Generic.List<GameObject> { Make("Heart"), Make("Heart"), Make("Heart") };
        body.SetActive(true);
        return player;
    }

    protected static Timer Chest()
    {
        GameObject go = Make("Chest");
        Timer chest = go.AddComponent<Timer>();
        chest.Coin = go.AddComponent<TotalCoin>();
        chest.Panel = Make("Panel");
        chest.TimeText = Text();
        chest.OpenButton = Make("Open");
        chest.RandomCoinText = Text();
        go.SetActive(true);
        return chest;
    }
}
