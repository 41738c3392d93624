// The two scenes, "menu" and "Game", built as objects with the fields set as Unity's inspector would.
using System;
using System.Collections.Generic;
using SkyscraperEssentials;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The menu builds its level sprites, its world-list items and its map images from this array
    /// in this order; index 0 is the level shown first.
    /// </summary>
    public static readonly string[] Levels = { "Village", "Forest", "Desert", "Island", "Mountain" };

    public static void Register()
    {
        // Program loads menu first; Game is found here by its exact name.
        EngineHost.Scenes["menu"] = Menu;
        EngineHost.Scenes["Game"] = Game;
    }

    // The block list of both BlockSets; the level maps number their cells by it (0 is air).
    public static List<Block> Blocks()
    {
        // Each call builds a new list, so each BlockSet owns separate Block objects. Every entry's
        // index equals its blockID (Stone is at 4 with blockID 4), and additions must keep the two
        // aligned.
        return new List<Block>
        {
            null,
            new Block { name = "Grass", blockID = 1, _power = 0.5f, _type = 0 },
            new Block { name = "Dirt", blockID = 2, _power = 0.75f, _type = 1 },
            new Block { name = "Sand", blockID = 3, _power = 0.5f, _type = 1 },
            new Block { name = "Stone", blockID = 4, _power = 1.5f, _type = 2 },
            new Block { name = "Wood", blockID = 5, _power = 1f, _type = 4 },
            new Block { name = "Water", blockID = 6, _power = 0.5f, _type = 3 },
            new Block { name = "Magma", blockID = 7, _power = 2f, _type = 2 },
            new Block { name = "TNT", blockID = 8, _power = 0.5f, _type = 5 },
            new CrossBlock { name = "Flower", blockID = 9, _power = 0.2f, _type = 0 },
        };
    }

    public static void Menu()
    {
        GameObject cam = Obj("Main Camera", null, 0, 0, 0, "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<Animator>();
        kameraControl kc = cam.AddComponent<kameraControl>();
        foreach (string n in new[] { "Play", "settings", "credit" })
        {
            // The three colliders stand side by side at x -2, 0 and 2, 5 units along z from the
            // camera at the origin.
            Obj(n, null, n == "Play" ? -2 : n == "settings" ? 0 : 2, 0, 5).AddComponent<BoxCollider>();
        }

        Transform canvas = Canvas();
        // The level items go under worlds; the create-world image and label controls go under
        // create.
        GameObject worlds = Panel("Worlds", canvas), create = Panel("CreateWorld", canvas);
        kc._newWord = worlds;
        kc._createWorld = create;
        kc._settings = Panel("Settings", canvas);
        kc._credits = Panel("Credits", canvas);

        mainMenuManager mm = Obj("mainMenuManager").AddComponent<mainMenuManager>();
        mm._time = new[] { Art("night"), Art("day") };
        mm._timeElement = Img("TimeImage", create.transform);
        mm._timeDebug = Label("TimeText", create.transform, "DAY TIME");
        // Art names each sprite after its level, so the level art is Village, Forest and so on.
        mm._Level = Array.ConvertAll(Levels, Art);
        mm._levelElement = Img("LevelImage", create.transform);
        // The first level's sprite shown here matches the LevelText label, which also starts at
        // Levels[0].
        mm._levelElement.sprite = mm._Level[0];
        // Clone gives the manager its own array, separate from the static Levels.
        mm._levels = (string[])Levels.Clone();
        mm._textDebug = Label("LevelText", create.transform, Levels[0]);
        mm._survival = Img("Survival", create.transform).gameObject;
        mm._creative = Img("Creative", create.transform).gameObject;
        mm._sr = new Color(0.2f, 0.8f, 0.2f, 1f);
        mm._cr = new Color(1f, 1f, 1f, 0.5f);
        // Survival starts with the opaque green _sr and Creative with the half-transparent white
        // _cr.
        mm._survival.GetComponent<Image>().color = mm._sr;
        mm._creative.GetComponent<Image>().color = mm._cr;
        // There is one item per level under Worlds. Each item's LevelLabel mode text stays empty
        // until SetLabel writes it, and each item is inactive until shown.
        mm._levelItems = Array.ConvertAll(Levels, n =>
        {
            GameObject item = Ui(n, worlds.transform);
            Label("Label", item.transform, n);
            item.AddComponent<LevelLabel>()._mode = Label("Mode", item.transform, "");
            item.SetActive(false);
            return item;
        });
        GameObject load = Ui("Loading", canvas);
        // At alpha 0, Group also makes the loading view non-interactive and lets raycasts pass.
        mm._loadGp = Group(load, 0);
        mm._anim = load.AddComponent<Animator>();
        mm.mapicons = Img("MapIcon", load.transform);
        mm.mapisim = Label("MapName", load.transform, "");

        GameObject maps = Ui("MapList", canvas);
        Obj("MenuManager").AddComponent<MenuManager>().haritaListe =
            Array.ConvertAll(Levels, n => Img("Map" + n, maps.transform).gameObject);
        Obj("MenuOpener").AddComponent<MenuOpener>()._canvases =
            new[] { Group(Ui("MenuPanel", canvas), 0), Group(Ui("MenuButtons", canvas), 0) };
        Obj("GameType").AddComponent<GameType>();
        // The menu's BlockSet gets its own list from Blocks().
        Obj("BlockSet").AddComponent<BlockSet>().blocks = Blocks();
    }

    public static void Game()
    {
        Obj("pos", null, 8.5f, 5f, 6.5f, "pos");
        GameObject player = Obj("Player", null, 8.5f, 5f, 6.5f, "Player");
        // Layer 2 is Unity's built-in Ignore Raycast layer.
        player.layer = 2;
        // The camera sits 0.6 above the player's centre, pitched 45 degrees down.
        GameObject cam = Obj("Main Camera", player.transform, 0, 0.6f, 0, "MainCamera");
        cam.transform.localRotation = Quaternion.Euler(45, 0, 0);
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraShake>();
        joystick js = cam.AddComponent<joystick>();
        js.hiz = 10;
        js.axes = joystick.RotationAxes.MouseY;
        GameObject tools = Obj("Tools", cam.transform, 0.3f, -0.3f, 0.5f);
        Animator hands = tools.AddComponent<Animator>();
        GameObject[] weapons = Array.ConvertAll(new[] { "Hammer", "Adze", "Sword", "Bow", "Hand" }, n => Obj(n, tools.transform));
        float[] powers = { 3, 2, 4, 2, 1 };
        // The names and the powers pair by index: Hammer 3, Adze 2, Sword 4, Bow 2 and Hand 1.
        // Only Hand (index 4) starts active. Inactive objects get no Update, so only the shown
        // weapon writes silahlar._silahPower, and at the start that is the hand's 1.
        for (int i = 0; i < 5; i++)
        {
            weapons[i].AddComponent<silahlar>()._power = powers[i];
            weapons[i].SetActive(i == 4);
        }

        Transform canvas = Canvas();
        GameObject slider = Ui("DeleteSlider", canvas, "DeleteSlider");
        slider.AddComponent<Slider>();
        // The delete slider starts at alpha 0, so it is hidden and non-interactive.
        Group(slider, 0);
        Label("Debug", canvas, "", "debug");

        // Each break clip is 0.4 seconds long. The array order must match the six named fields
        // assigned below.
        AudioClip[] breaks = Array.ConvertAll(new[] { "ot", "toprak", "tas", "cam", "tahta", "kumas" }, n => Clip(n, 0.4f));
        Builder b = player.AddComponent<Builder>();
        b.cursor = EngineHost.Prefab("Cursor");
        b._tnt = EngineHost.Prefab("TNTModel");
        // The TNT prefab's SilBeni gets a zaman of 3.
        b._tnt.AddComponent<SilBeni>().zaman = 3;
        b.kirEfekt = EngineHost.Prefab("Pickup");
        // The pickup prefab shares the player's layer 2 and has a 0.3-unit box.
        b.kirEfekt.layer = 2;
        b.kirEfekt.AddComponent<PickUpItem>().item = new Item();
        b.kirEfekt.AddComponent<BoxCollider>().size = Vector3.one * 0.3f;
        b.kirmaAudioClip = breaks;
        b.ot = breaks[0]; b.toprak = breaks[1]; b.tas = breaks[2]; b.cam = breaks[3]; b.tahta = breaks[4]; b.kumas = breaks[5];
        b.anim = hands;
        // The break sound plays through its own AudioSource on a child object, apart from the
        // player's own AudioSource.
        b.kirmaSes = Obj("BreakSound", player.transform);
        b.kirmaSes.AddComponent<AudioSource>();
        b._icon = Img("HeldIcon", canvas).gameObject;
        b.HasarCanvas = EngineHost.Prefab("HasarCanvas");
        b.HasarCanvas.AddComponent<HasarCanvas>();
        b.HasarCanvas.AddComponent<SilBeni>().zaman = 1;
        GameObject dmg = EngineHost.Prefab("Damage");
        dmg.AddComponent<RectTransform>();
        dmg.AddComponent<Text>();
        // The Damage text is parented under the HasarCanvas prefab.
        dmg.transform.SetParent(b.HasarCanvas.transform);
        b.pozdeger = 1;
        player.AddComponent<CharacterCollider>();
        player.AddComponent<AudioSource>();
        AclikSistemi hunger = player.AddComponent<AclikSistemi>();
        hunger._amim = hands;
        hunger._canObject = Img("Hunger", canvas).gameObject;
        hunger._effect = Clip("eat", 0.5f);
        hunger._debug = Label("Status", canvas, "");
        player.AddComponent<CharacterMotorSwimming>();
        player.AddComponent<NewDetector>();
        // This reads a BoxCollider already on the player, since Obj adds none. The line must stay
        // after the AddComponent calls above; if none is present, detector is null and the next
        // line throws.
        BoxCollider detector = player.GetComponent<BoxCollider>();
        detector.isTrigger = true;
        // Under the ground the player stands on (y 0 to 3.9, within mining reach around): the pickups of mined
        // ground blocks land in it, while the chest and the creatures standing on the ground stay out of it.
        detector.center = new Vector3(0, -3.05f, 0);
        // Around the player at (8.5, 5, 6.5), the box spans x 2.5 to 14.5 and z 0.5 to 12.5. The
        // chest at (9.5, 4.5, 9) lies inside in x and z but above the top at y 3.9.
        detector.size = new Vector3(12, 3.9f, 12);
        player.AddComponent<AutoJumpSystem>();

        // Crafting: the items, the recipes, their buttons and the eight inventory slots.
        CraftSystemNew craft = Obj("CraftSystemNew").AddComponent<CraftSystemNew>();
        foreach (Block k in Blocks())
        {
            if (k != null)
            {
                // The database takes ids 1 to 9 from the blocks; the air entry is skipped because
                // it is null.
                craft.itemDatabase.Add(Entry(k.name, k.blockID));
            }
        }
        craft.itemDatabase.Add(Entry("Planks", 10));
        craft.itemDatabase.Add(Entry("Bricks", 11));
        craft.itemDatabase.Add(Entry("Torch", 12));
        GameObject craftPanel = Ui("CraftPanel", canvas);
        // The ids refer to the item database. Planks lists 5 (Wood), Bricks lists 2 and 3 (Dirt
        // and Sand), and Torch lists 5 and 9 (Wood and Flower) as optional items. Each recipe's
        // button starts hidden at alpha 0.
        craft.craftData.Add(Recipe("Planks", 10, CraftSystemNew.CraftData.CraftStyle.Single, craftPanel, new[] { 5 }, new int[0]));
        craft.craftData.Add(Recipe("Bricks", 11, CraftSystemNew.CraftData.CraftStyle.Multiple, craftPanel, new[] { 2, 3 }, new int[0]));
        craft.craftData.Add(Recipe("Torch", 12, CraftSystemNew.CraftData.CraftStyle.Optional, craftPanel, new int[0], new[] { 5, 9 }));
        for (int i = 1; i <= 8; i++)
        {
            // Slots Slot1 to Slot8 each get a SlotGroup icon, and a panel child holding a Text
            // tagged slotText.
            GameObject slot = Ui("Slot" + i, craftPanel.transform);
            slot.AddComponent<SlotGroup>().icon = Img("Icon", slot.transform);
            Label("Text", Ui("panel", slot.transform).transform, "", "slotText");
        }

        // The hotbar: held items that Builder places, eats and wears through UseButtonBridge. In screen pixels
        // (an overlay canvas at the origin): the slot frames at (360, 50) and (440, 50), the items from (400, 150) on.
        GameObject hotbar = Ui("Hotbar", canvas);
        hotbar.transform.localPosition = new Vector3(400, 50, 0);
        GameObject[] frames = { Ui("HotbarSlot1", hotbar.transform), Ui("HotbarSlot2", hotbar.transform) };
        frames[0].transform.localPosition = new Vector3(-40, 0, 0);
        frames[1].transform.localPosition = new Vector3(40, 0, 0);
        GameObject itemPanel = Ui("ItemPanel", hotbar.transform);
        itemPanel.transform.localPosition = new Vector3(0, 100, 0);
        // Dirt 2 and TNT 8 match the block ids; the food ids 184 to 189 have no entry in the craft
        // item database.
        var held = new[] { ("Dirt", 2), ("TNT", 8), ("Bread", 184), ("RedSyrup", 186), ("FreshMeat", 187), ("FriedMeat", 188), ("Hamburger", 189) };
        GameObject first = null;
        foreach (var (n, id) in held)
        {
            Image item = Img("Hotbar" + n, itemPanel.transform);
            // The sibling index runs 0 to 6 under ItemPanel, so the x offsets are 0 to 240. TNT
            // lands at (440, 150) on screen and Hamburger at (640, 150).
            item.transform.localPosition = new Vector3(40 * item.transform.GetSiblingIndex(), 0, 0);
            // first keeps the Dirt item, the only one that gets NewUIDrag. It cannot be null after
            // the loop, because held is not empty.
            first = first ?? item.gameObject;
            item.gameObject.AddComponent<Button>();
            item.gameObject.AddComponent<ItemOnObject>().item = new Item { itemName = n, itemID = id };
            item.gameObject.AddComponent<UseButtonBridge>();
        }
        NewUIDrag drag = first.AddComponent<NewUIDrag>();
        drag.slotList = frames;
        drag.dragPanel = itemPanel;
        drag.hotBarPanel = hotbar;
        // InvMenu is given the Canvas component of the scene's single canvas.
        Ui("InvMenu", canvas).AddComponent<InvMenu>().parentCanvas = canvas.GetComponent<Canvas>();
        GameObject bag = Ui("Inventory", canvas);
        Group(bag, 0);
        // This one Inventory is also handed to giftManager and HeyzapIngame.
        Inventory inv = bag.AddComponent<Inventory>();
        // The Bag PanelActivator gets the Inventory object as parentPanel; the DragDrop one gets
        // the hidden drag-drop panel.
        Ui("Bag", canvas).AddComponent<PanelActivator>().parentPanel = bag;
        GameObject dd = Ui("DragDropPanel", canvas);
        Group(dd, 0);
        Ui("DragDrop", canvas).AddComponent<PanelActivator>().dragDropPanel = dd;
        foreach (string n in new[] { "balyoz", "keser", "kilic", "yay", "el" })
        {
            // Each of the five images holds the same weapons array, not a copy.
            Img(n, canvas).gameObject.AddComponent<silahManager>().silah = weapons;
        }

        // The gift timer and the rewarded ad button.
        GameObject gift = Ui("giftManager", canvas);
        giftManager gm = gift.AddComponent<giftManager>();
        gm._grafik = Img("GiftBar", gift.transform);
        gm._yazi = Label("GiftTimer", gift.transform, "01:00");
        // The three lists pair by index: id 27 with 20 and the tnt icon, id 184 with 3 and bread,
        // and id 189 with 1 and hamburger. They must stay the same length.
        gm.idler = new List<int> { 27, 184, 189 };
        gm.miktarlar = new List<int> { 20, 3, 1 };
        gm.iconlar = new List<Sprite> { Art("tnt"), Art("bread"), Art("hamburger") };
        gm.env = inv;
        gm.hediyeslot = Panel("GiftSlot", gift.transform);
        gm.icon = Img("GiftIcon", gm.hediyeslot.transform);
        gm.miktarYazi = Label("GiftAmount", gm.hediyeslot.transform, "");
        GameObject ads = Ui("HeyzapIngame", canvas);
        HeyzapIngame hz = ads.AddComponent<HeyzapIngame>();
        hz.inv = inv;
        // The TNT reward button starts hidden at alpha 0.
        hz._buttonCanvas = Group(Img("TNTButton", ads.transform).gameObject, 0);
        hz._odulPanel = Panel("RewardPanel", ads.transform);

        // The world's managers.
        GameObject invObj = Obj("NewInventory");
        // The world's BlockSet gets a separate block list from the menu's.
        invObj.AddComponent<BlockSet>().blocks = Blocks();
        invObj.AddComponent<NewInventory>();
        BlokManager bm = Obj("BlokManager").AddComponent<BlokManager>();
        bm.bloklar = invObj;
        bm.player = player;
        Obj("itemManager");
        // The Items tag is what NewDetector looks this object up by.
        Obj("Items", null, 0, 0, 0, "Items").AddComponent<Items>();

        GameObject chest = Obj("Sandik", null, 9.5f, 4.5f, 9f, "Sandik");
        chest.AddComponent<BoxCollider>();
        chest.AddComponent<Animator>();
        chest.AddComponent<ChestContol>();

        // All the creatures share this one Et prefab transform as their meat.
        Transform meat = EngineHost.Prefab("Et").transform;
        // The creatures, each standing on the ground (top at y = 4) well away from the player.
        animalsAI cow = Animal("Cow", 1.0f, 4f, 14.5f, 1.2f, 0.5f).AddComponent<animalsAI>();
        cow.AI = animalsAI.AILevel.evcil;
        Fill(cow, meat, out cow.ses, out cow.rayPoint, out cow._et, out cow._renders);
        animalsAI deer = Animal("Deer", 6.5f, 4f, 14.5f, 1.2f, 0.4f).AddComponent<animalsAI>();
        deer.AI = animalsAI.AILevel.yabani;
        Fill(deer, meat, out deer.ses, out deer.rayPoint, out deer._et, out deer._renders);
        Npc("Villager", 1.0f, 2.5f, meat);
        // The villager stands at (1, 4, 2.5); the enemy stands at (15.5, 4, 0.5) and is the only
        // one with _isEnemy set.
        Npc("Enemy", 15.5f, 0.5f, meat)._isEnemy = true;
        wildAnimalControl wolf = Animal("Wolf", 8.5f, 4f, 1.5f, 1.0f, 0.4f).AddComponent<wildAnimalControl>();
        Fill(wolf, meat, out wolf.ses, out wolf.rayPoint, out wolf._et, out wolf._renders);
        // With motors false, the zombie gets no CharacterMotor or CharacterMotorSwimming. Its
        // label point sits 1.1 above its centre.
        GameObject zombie = Animal("Zombie", 15f, 4f, 15f, 1.8f, 0.3f, false);
        hayvanZeka zk = zombie.AddComponent<hayvanZeka>();
        zk.labelTransform = Obj("Label", zombie.transform, 0, 1.1f, 0).transform;
        zk.mySkin = new GUISkin();
        zk.ses = Clip("zombie", 1f);

        GameObject path = Obj("Waypoints", null, 12.5f, 3.5f, 12.5f, "Waypoints");
        for (int i = 0; i < 6; i++)
        {
            float a = i * Mathf.PI / 3;
            // The six waypoints lie on a unit circle at 60-degree steps around (12.5, 3.5, 12.5):
            // i 0 is at (1, 0, 0) and i 1 at about (0.5, 0, 0.87). The fish starts at the circle's
            // centre.
            Obj("Waypoint" + i, path.transform, (float)Math.Cos(a), 0, (float)Math.Sin(a));
        }
        GameObject fish = Obj("Fish", null, 12.5f, 3.5f, 12.5f);
        fish.AddComponent<Animator>();
        fish.AddComponent<FishAI>()._mesh = Obj("Mesh", fish.transform);

        GameObject sky = Obj("DragonPath", null, 8, 30, 8, "dragon");
        for (int i = 0; i < 4; i++)
        {
            // The four points are i 0 at x -30, i 1 at z -30, i 2 at x 30 and i 3 at z 30, all 30
            // units from (8, 30, 8) at the dragon's height.
            Obj("Point" + i, sky.transform, i % 2 == 0 ? (i - 1) * 30 : 0, 0, i % 2 == 1 ? (i - 2) * 30 : 0);
        }
        GameObject dragon = Obj("Dragon", null, 8, 30, 8);
        // One Animator is both added and handed to DragonControl.
        dragon.AddComponent<DragonControl>()._anim = dragon.AddComponent<Animator>();

        GameObject sign = Obj("GetTexture", null, 4, 6, 10);
        sign.AddComponent<MeshRenderer>();
        GetTexture gt = sign.AddComponent<GetTexture>();
        foreach (string n in new[] { "grass_top", "grass_side", "dirt", "stone" })
        {
            gt.textures.Add(new Texture { name = n });
        }
        // SilBeni gets a zaman of 10, while TimerKill's Zeit is left at the int default of 0.
        Obj("SilBeni", null, 2, 6, 10).AddComponent<SilBeni>().zaman = 10;
        Obj("TimerKill", null, 2, 6, 12).AddComponent<TimerKill>();
    }

    /// <summary>
    /// Position is set after parenting, so x, y and z are local to the parent, or world coordinates
    /// without one. A null tag leaves the default tag.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        go.transform.localPosition = new Vector3(x, y, z);
        if (tag != null)
        {
            go.tag = tag;
        }
        return go;
    }

    /// <summary>
    /// Ui always parents but never sets a position. Its RectTransform is added before parenting.
    /// </summary>
    static GameObject Ui(string name, Transform parent, string tag = null)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<RectTransform>();
        go.transform.SetParent(parent);
        if (tag != null)
        {
            go.tag = tag;
        }
        return go;
    }

    static Transform Canvas()
    {
        // Each call makes a new canvas; Menu and Game each build one.
        GameObject go = new GameObject("Canvas");
        go.AddComponent<RectTransform>();
        go.AddComponent<Canvas>();
        return go.transform;
    }

    static Text Label(string name, Transform parent, string text, string tag = null)
    {
        Text t = Ui(name, parent, tag).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(string name, Transform parent)
    {
        Image i = Ui(name, parent).AddComponent<Image>();
        // The sprite is named after the object, so Img("MapForest") shows a sprite named
        // MapForest.
        i.sprite = Art(name);
        return i;
    }

    static CanvasGroup Group(GameObject go, float alpha)
    {
        CanvasGroup g = go.AddComponent<CanvasGroup>();
        g.alpha = alpha;
        // Alpha 0 turns off interaction and raycast blocking; any positive alpha turns both on.
        g.interactable = g.blocksRaycasts = alpha > 0;
        return g;
    }

    // A panel that EMOpenCloseMotion opens; hidden until then.
    static GameObject Panel(string name, Transform parent)
    {
        GameObject go = Ui(name, parent);
        Group(go, 0);
        go.AddComponent<EMOpenCloseMotion>();
        // The panel is hidden twice over: alpha 0 from Group and inactive here.
        go.SetActive(false);
        return go;
    }

    static Sprite Art(string name)
    {
        Sprite s = new Sprite();
        s.name = name;
        return s;
    }

    static AudioClip Clip(string name, float length)
    {
        AudioClip c = new AudioClip();
        c.name = name;
        c.length = length;
        return c;
    }

    static CraftSystemNew.ItemDatabase Entry(string name, int id)
    {
        Sprite icon = Art(name);
        // The item and its entry share one icon sprite, and the item starts with a count of 1.
        var item = new CraftSystemNew.MyItems { itemName = name, itemID = id, itemCount = 1, itemIcon = icon };
        return new CraftSystemNew.ItemDatabase { itemName = name, itemID = id, itemIcon = icon, item = item };
    }

    static CraftSystemNew.CraftData Recipe(string name, int id, CraftSystemNew.CraftData.CraftStyle style, GameObject panel, int[] need, int[] optional)
    {
        // The recipe's button is placed under the craft panel and starts hidden.
        GameObject button = Ui(name, panel.transform);
        Group(button, 0);
        return new CraftSystemNew.CraftData
        {
            craftName = name, craftID = id, craftCount = 1, craftStyle = style, craftIcon = Art(name),
            craftNeedItem = new List<int>(need), craftNeedOptionalItem = new List<int>(optional),
            craftButton = button.AddComponent<Button>(),
        };
    }

    // A creature standing on the ground at (x, ground, z): controller, animator, sound, and the motors unless it moves itself.
    static GameObject Animal(string name, float x, float ground, float z, float height, float radius, bool motors = true)
    {
        // Every creature is tagged inek, villagers and the zombie included. The 0.01 lifts the
        // capsule's bottom just off the ground: a 1.8-high villager on ground 4 is centred at
        // 4.91, with its bottom at 4.01.
        GameObject go = Obj(name, null, x, ground + height / 2 + 0.01f, z, "inek");
        CharacterController cc = go.AddComponent<CharacterController>();
        cc.height = height;
        cc.radius = radius;
        if (motors)
        {
            go.AddComponent<CharacterMotor>();
            // At half the height, the head check falls at the capsule's top.
            go.AddComponent<CharacterMotorSwimming>().basYuksekligi = height / 2;
        }
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        return go;
    }

    // A wild villager on the ground at (x, 4, z), with its emoji sprites.
    static npcAI Npc(string name, float x, float z, Transform meat)
    {
        // Every NPC uses ground 4, height 1.8 and radius 0.3, and gets motors.
        GameObject villager = Animal(name, x, 4f, z, 1.8f, 0.3f);
        // The emoji sits 1.3 above the centre, 0.4 over the capsule top at 0.9.
        GameObject emoji = Obj("Emoji", villager.transform, 0, 1.3f, 0);
        npcAI npc = villager.AddComponent<npcAI>();
        npc.AI = npcAI.AILevel.yabani;
        npc._emoji = emoji.AddComponent<SpriteRenderer>();
        npc.hi = new[] { Art("hi") };
        npc.smile = new[] { Art("smile") };
        npc.suprise = new[] { Art("suprise") };
        npc.sad = new[] { Art("sad") };
        npc.angry = new[] { Art("angry") };
        Fill(npc, meat, out npc.ses, out npc.rayPoint, out npc._et, out npc._renders);
        return npc;
    }

    // What every animal script is given: its cry, a ray point at its front, the meat it drops and its renderer.
    static void Fill(MonoBehaviour ai, Transform meat, out AudioClip ses, out Transform rayPoint, out Transform et, out Renderer[] renders)
    {
        // Fill needs the CharacterController that Animal adds; without one, cc is null and reading
        // its height throws.
        CharacterController cc = ai.GetComponent<CharacterController>();
        // The cry clip is named after the lowercased object name, so Cow gives cow, and it is 1
        // second long.
        ses = Clip(ai.name.ToLowerInvariant(), 1f);
        // The ray point is 0.5 above the capsule bottom and just past its front. For the cow that
        // is y -0.1 and z 0.55.
        rayPoint = Obj("rayPoint", ai.transform, 0, 0.5f - cc.height / 2, cc.radius + 0.05f).transform;
        et = meat;
        // A new MeshRenderer is added to each creature here, and it is the only renderer in the
        // array.
        renders = new Renderer[] { ai.gameObject.AddComponent<MeshRenderer>() };
    }
}
