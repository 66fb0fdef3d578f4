// The host's part that Unity plays: builds the main menu and one small level from the game's scripts,
// wired as a scene would be (inactive while their fields are set), and plays them on the stand-in.
using System;
using System.Linq;
using TMPro;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Every object starts inactive, and AddComponent only sends Awake and OnEnable to an object
    /// that is active in the hierarchy, so each script's fields can be set before its first
    /// message. The position is set after the parent, so x and y are world coordinates: GroundCheck
    /// at (0, -0.5) under the Player at (0, 0) keeps a local offset of (0, -0.5).
    /// </summary>
    static GameObject Make(string name, float x, float y, string tag = "Untagged", Transform parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.SetActive(false);
        go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y);
        return go;
    }

    /// <summary>
    /// A trigger box only reports overlaps, while a solid box without a moving body of its own
    /// pushes dynamic bodies out of it.
    /// </summary>
    static Collider2D Box(GameObject go, float width, float height, bool trigger)
    {
        Collider2D box = go.AddComponent<Collider2D>();
        (box.size, box.isTrigger) = (new Vector2(width, height), trigger);
        return box;
    }

    static void Main()
    {
        Mainmenu menu = Make("Menu", 0f, 0f).AddComponent<Mainmenu>();
        menu.gameObject.SetActive(true);
        menu.PlayGame();
        // GetInt gives 0 while no TotalCoin value has ever been stored.
        Console.WriteLine("Wallet before: " + PlayerPrefs.GetInt("TotalCoin"));

        GameObject ground = Make("Ground", 10f, -0.5f);
        ground.layer = LayerMask.NameToLayer("Ground");
        Box(ground, 40f, 1f, false);

        GameObject prefab = Make("Player", 0f, 0f, "Player");
        Rigidbody2D rb = prefab.AddComponent<Rigidbody2D>();
        rb.gravityScale = 5f;
        Box(prefab, 1f, 1f, false);
        Movement movement = prefab.AddComponent<Movement>();
        (movement.SpeedValue, movement.Propulsion, movement.GroundMask) = (5f, 15f, 1 << ground.layer);
        Death death = prefab.AddComponent<Death>();
        death.Sprite = Make("Sprite", 0f, 0f, parent: prefab.transform);
        death.Die = Make("Die", 0f, 0f, parent: prefab.transform);
        movement.GroundCheckTransform = Make("GroundCheck", 0f, -0.5f, parent: prefab.transform).transform;
        // Sprite and GroundCheck are switched on here but stay idle under the inactive prefab; a
        // copy of the prefab keeps each child's own active state, so Die starts switched off in
        // it.
        death.Sprite.SetActive(true);
        movement.GroundCheckTransform.gameObject.SetActive(true);
        prefab.AddComponent<FollowPlayer>();

        GameObject manager = Make("PlayerManager", 0f, 0.5f, "PlayerManager");
        manager.AddComponent<PlayerManager>().Players = new[] { prefab };
        CameraFollow camera = Make("Camera", 0f, 0f).AddComponent<CameraFollow>();
        camera.target = manager.transform;

        GameObject coinPanel = Make("CoinPanel", 0f, 0f);
        CoinCount coinCount = coinPanel.AddComponent<CoinCount>();
        coinCount.totalCoin = coinPanel.AddComponent<TotalCoin>();
        coinCount.CoincountText = Make("CoinText", 0f, 0f, parent: coinPanel.transform).AddComponent<TextMeshProUGUI>();
        coinCount.totalCoin.TotalCoinText = Make("TotalText", 0f, 0f, parent: coinPanel.transform).AddComponent<TextMeshProUGUI>();
        foreach (float x in new[] { 3f, 6f })
        {
            DestroyCoin coin = Make("Coin", x, 0.5f).AddComponent<DestroyCoin>();
            Box(coin.gameObject, 0.5f, 0.5f, true);
            coin.coinCount = coinCount;
        }
        SavePoint flag = Make("Flag", 9f, 1f).AddComponent<SavePoint>();
        Box(flag.gameObject, 0.5f, 2f, true);
        flag.Saved = Make("Saved", 9f, 2f, parent: flag.transform);
        Box(Make("Obstacle", 14f, 0.5f, "Obstacle"), 1f, 1f, false);
        WinGame win = Make("WinFlag", 20f, 1f).AddComponent<WinGame>();
        Box(win.gameObject, 0.5f, 2f, true);
        (win.WinPanel, win.CoinPanel) = (Make("WinPanel", 0f, 0f), coinPanel);

        // Only roots are switched on, because children follow their parent's state; the prefab and
        // the win panel stay off. ToList takes a snapshot first, so objects created by Awake or
        // OnEnable during activation don't change the list being enumerated.
        foreach (GameObject go in Engine.Objects.Where(o => o.transform.parent == null && o != prefab && o != win.WinPanel).ToList())
        {
            go.SetActive(true);
        }

        // FindWithTag skips inactive objects, so this is an active object tagged Player created
        // before this line, not the prefab itself.
        GameObject player = GameObject.FindWithTag("Player");
        bool sentBack = false, jumped = false;
        float lastX = 0f;
        Input.SetAxis("Horizontal", 1f);
        // At most 1500 frames of 0.02 s, which is 30 s of game time. The loop stops early once
        // Time.timeScale reaches 0, and the closing message reads that as a win.
        for (int frame = 1; frame <= 1500 && Time.timeScale > 0f; frame++)
        {
            float x = player.transform.position.x;
            // A drop of more than one unit in x within a single frame counts as the player being
            // sent back.
            if (x < lastX - 1f)
            {
                sentBack = true;
                Console.WriteLine($"Brought back to the flag at {player.transform.position}");
            }
            lastX = x;
            // The jump happens once, on the first frame past x = 12 after a send-back, ahead of
            // the obstacle whose box spans x from 13.5 to 14.5.
            if (sentBack && !jumped && x > 12f)
            {
                jumped = true;
                Console.WriteLine("Jump!");
                // The key is pressed before Frame because Frame clears pressed keys at its end, so
                // GetKeyDown sees Space only during this one frame.
                Input.PressKey(KeyCode.Space);
            }
            Engine.Frame();
            // One line every 25 frames, which is every 0.5 s of game time while timeScale is 1.
            if (frame % 25 == 0)
            {
                Console.WriteLine($"t={Time.time:0.00}s player {player.transform.position} coins {coinCount.CoincountText.text} camera {camera.transform.position}");
            }
        }
        Console.WriteLine(Time.timeScale == 0f ? "Level won." : "The level was not won.");
        Console.WriteLine("Wallet after: " + PlayerPrefs.GetInt("TotalCoin"));
    }
}
