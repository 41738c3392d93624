// The game on the world: mining, placing, TNT, eating, hunger, start position, auto-jump, pickups, crafting.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Some tests switch to creative mode after Play by setting mainMenuManager._gameMode = 1, and then
/// expect survival-only effects such as new pickups or hunger drain to stop.
/// </summary>
public class BuildTests : World
{
    // Fire1 held with a still touch at the screen centre, which aims at the ground cell (8, 3, 8).
    static void Hold()
    {
        // The mouse position, the Fire1 button and the touch all point at the same pixel, so the
        // aim is the same whichever of these inputs is read.
        Input.SetMousePosition(new Vector3(400, 300, 0));
        Input.SetButton("Fire1", true);
        Input.SetTouches(new Touch { position = new Vector2(400, 300), phase = TouchPhase.Stationary });
    }

    static AclikSistemi Hunger()
    {
        return Get<AclikSistemi>("Player");
    }

    [Fact]
    public void HoldingFireOnABlockFillsTheSliderThenRemovesTheBlock()
    {
        Play();
        Slider slider = Get<Slider>("DeleteSlider");
        Hold();
        // After 9 frames the slider is shown and only partly filled, and the Grass block is still
        // there. The next 9 frames finish the break, so breaking Grass here takes more than 9 and
        // at most 18 frames.
        Commands.Frames(9);
        Assert.Equal(1f, slider.GetComponent<CanvasGroup>().alpha);
        Assert.InRange(slider.value, 0.2f, 0.35f);
        Assert.Equal("Grass", At(8, 3, 8).name);
        Commands.Frames(9);
        Assert.Null(At(8, 3, 8));
        // The removal must also appear in the captured log text.
        Assert.Contains("remove", log.ToString());
    }

    [Fact]
    public void MagmaIsNeverMinedAndKeepsTheSliderFull()
    {
        Play();
        Set(8, 3, 8, "Magma");
        Hold();
        // 90 frames is five times the 18 that removed Grass, yet Magma stays and the slider sits
        // at maxValue instead of emptying.
        Commands.Frames(90);
        Slider slider = Get<Slider>("DeleteSlider");
        Assert.Equal("Magma", At(8, 3, 8).name);
        Assert.Equal(slider.maxValue, slider.value);
    }

    [Fact]
    public void AMinedBlocksPickupLandsInTheCraftingInventoryUnderItsNameInSurvivalOnly()
    {
        Play();
        // Two holds of 1 s and 1.2 s, 0.5 s apart, both aim at the screen centre. The two mined
        // blocks stack into one Grass entry showing x2.
        Do("fire 400 300 1", "wait 0.5", "fire 400 300 1.2");
        string texts = Texts();
        Assert.Contains("Text: Grass x2", texts);
        CraftSystemNew.ItemDatabase grass = CraftSystemNew.instance.itemDatabase.Find(i => i.itemName == "Grass");
        // The slot object GrassA shows the very sprite that the item database holds for Grass.
        Assert.Same(grass.itemIcon, Get<SlotGroup>("GrassA").icon.sprite);
        // From here on the game is in creative mode: the next mined cell (8, 2, 9) is removed, but
        // the inventory keeps its single entry.
        mainMenuManager._gameMode = 1;
        Do("wait 0.5", "fire 400 300 1");
        Assert.Null(At(8, 2, 9));
        Assert.Equal(1, CraftSystemNew.instance.myItems.Count);
    }

    [Fact]
    public void AChosenBlockIsPlacedWithATapWhileAHotbarItemIsHeld()
    {
        Play();
        // GetBlock 4 makes the Builder's selection Stone, but the later BlokManager SetBlock 5
        // decides what is placed, which is Wood.
        Do("call NewInventory GetBlock 4");
        Assert.Equal("Stone", Get<Builder>("Player").GetSelectedBlock().name);
        // The tap aims at the ground cell (8, 3, 8), and the new block goes into the cell above
        // it, (8, 4, 8).
        Do("call BlokManager SetBlock 5", "call HotbarDirt Sec", "wait 0.5", "tap 400 300");
        Assert.Equal(5, BlokManager.sira);
        Assert.Same(Obj("HotbarDirt"), UseButtonBridge._obj);
        Assert.Equal("Wood", At(8, 4, 8).name);
    }

    [Fact]
    public void TntClearsAllTwentyFiveCellsShakesTheCameraAndKillsCreaturesWithinEight()
    {
        Play();
        GameObject cow = Obj("Cow"), zombie = Obj("Zombie");
        cow.transform.position = new Vector3(10.5f, 4.7f, 9.5f);
        // Block 8 placed this way puts TNT at (8, 4, 8). The cow is about 2.25 units from that
        // cell's centre (dx 2, dy 0.2, dz 1).
        Do("call BlokManager SetBlock 8", "call HotbarTNT Sec", "wait 0.5", "tap 400 300");
        Assert.Equal("TNT", At(8, 4, 8).name);
        // Waits up to 120 frames for the shake to begin.
        for (int i = 0; i < 120 && !CameraShake.started; i++)
        {
            Commands.Frames(1);
        }
        Assert.True(CameraShake.started);
        Do("wait 2");
        Assert.False(CameraShake.started);
        // Once the shake ends, the camera is back at its resting local position.
        Assert.Equal(new Vector3(0, 0.6f, 0), Obj("Main Camera").transform.localPosition);
        for (int x = -2; x <= 2; x++)
            for (int y = -2; y <= 2; y++)
                for (int z = -2; z <= 2; z++)
                {
                    // d is the Manhattan distance from the TNT cell. The cells with d <= 2 number
                    // 1 + 6 + 18 = 25, and all must be empty. Cells farther out and below the
                    // TNT's layer (y < 0) must keep their blocks; those at y >= 0 are not checked.
                    int d = Mathf.Abs(x) + Mathf.Abs(y) + Mathf.Abs(z);
                    Assert.True(d <= 2 ? At(8 + x, 4 + y, 8 + z) == null : y >= 0 || At(8 + x, 4 + y, 8 + z) != null);
                }
        // The == comparison uses Unity's destroyed-object check, which a plain null assertion on
        // the reference would not see.
        Assert.True(cow == null);
        Assert.NotNull(Obj("Et(Clone)"));
        Assert.True(zombie != null);
        Assert.Null(Obj("TNTModel(Clone)"));
    }

    [Fact]
    public void HeldFoodFeedsOrHealsAsItsIdSays()
    {
        Play();
        Do("call BlokManager SetBlock 1");
        // Each entry pairs a hotbar item with the hunger it should add and the Debug text it
        // should show. Red Syrup adds 0 to hunger because its text names health instead.
        foreach (var (item, added, text) in new[] { ("HotbarBread", 5f, "Used: Bread - Added +5 Mana"), ("HotbarRedSyrup", 0f, "Used: Red Syrup - Added +25 Health"),
            ("HotbarFreshMeat", 25f, "Used: Fresh Meat - Added +25 "), ("HotbarFriedMeat", 25f, "Used: Fried Meat - Added +25 "), ("HotbarHamburger", 60f, "Used: Hamburger - Added +60 ") })
        {
            Do("call " + item + " Sec", "wait 0.5");
            // Hunger is reset to 30 after each selection, so every entry is measured from the same
            // base; Hamburger, for example, must give 30 + 60 = 90.
            Hunger()._aclik = 30;
            Do("tap 400 300");
            Assert.Equal(30 + added, Hunger()._aclik, 0.1f);
            Assert.Equal(text, Get<Text>("Debug").text);
        }
        Assert.True(Get<Animator>("Tools").GetCurrentAnimatorStateInfo(0).IsName("yemek"));
        // No block appears above the ground cell, although block 1 was selected and every tap
        // aimed there.
        Assert.Null(At(8, 4, 8));
    }

    [Fact]
    public void TheLastFoodIsAppliedOnceMoreWithNoItemHeld()
    {
        Play();
        Do("call BlokManager SetBlock 1", "call HotbarFreshMeat Sec", "wait 0.5");
        Hunger()._aclik = 30;
        Do("tap 400 300", "wait 0.5");
        UseButtonBridge._obj = null;
        Do("tap 400 300", "wait 0.5", "tap 400 300");
        // 30 + 25 + 25 = 80: the first tap feeds, and of the two taps made with nothing held only
        // one feeds.
        Assert.Equal(80f, Hunger()._aclik, 0.1f);
    }

    [Fact]
    public void ANewWorldStartsThePlayerAtThePosObject()
    {
        // NewWorld must report success, and one frame after the pos object moves, the player
        // stands exactly on it.
        Assert.True(NewWorld());
        Obj("pos").transform.position = new Vector3(3.5f, 5f, 3.5f);
        Commands.Frames(1);
        Assert.Equal(new Vector3(3.5f, 5f, 3.5f), Obj("Player").transform.position);
    }

    [Fact]
    public void ASavedPositionWinsOverThePosObject()
    {
        // The position is stored under the world's _position tag before Play, and it beats the pos
        // object, which this test does not move.
        ES2.Save(new Vector3(2.5f, 6f, 3.5f), "VillageW?tag=_position");
        Play();
        Assert.Equal(new Vector3(2.5f, 6f, 3.5f), Obj("Player").transform.position);
    }

    [Fact]
    public void HungerDrainsInSurvivalWarnsBelow22AndRefillsWhenEmpty()
    {
        Play();
        // 15 s of survival leave hunger at 99, and the Hunger image's fill follows hunger / 100,
        // here 0.99.
        Do("wait 15");
        Assert.Equal(99f, Hunger()._aclik, 0.1f);
        Assert.Equal(0.99f, Get<Image>("Hunger").fillAmount, 0.01f);
        Hunger()._aclik = 21;
        // At 21, below 22, the warning shows one frame later and is cleared within 2.1 s.
        Commands.Frames(1);
        Assert.Equal("You are hungry", Get<Text>("Status").text);
        Do("wait 2.1");
        Assert.Equal("", Get<Text>("Status").text);
        Hunger()._aclik = 50;
        Do("wait 1");
        // Dropping to 0.5 counts as empty here: one frame later hunger is back at 100.
        Hunger()._aclik = 0.5f;
        Commands.Frames(1);
        Assert.Equal(100f, Hunger()._aclik, 0.1f);
        mainMenuManager._gameMode = 1;
        // In creative mode, 15 more seconds leave hunger unchanged.
        Do("wait 15");
        Assert.Equal(100f, Hunger()._aclik, 0.01f);
    }

    [Fact]
    public void HungerIsLoadedAndSavedOnlyForASavedWorld()
    {
        Play();
        Hunger().AcKayit();
        // Saving before any saved world exists writes no _aclik key.
        Assert.False(ES2.Exists("VillageW?tag=_aclik"));
        ES2.Save(new byte[] { 16, 8, 16 }, "Village");
        ES2.Save(0, "VillageW?tag=_gameMode");
        ES2.Save(42f, "VillageW?tag=_aclik");
        // With the Village entries saved, the second Play loads the stored 42 as hunger.
        Play();
        Assert.Equal(42f, Hunger()._aclik, 0.1f);
        Hunger()._aclik = 30;
        Hunger().AcKayit();
        // AcKayit writes the current value back under the same key.
        Assert.Equal(30f, ES2.Load<float>("VillageW?tag=_aclik"));
    }

    [Fact]
    public void AutoJumpProbeSeesABlockJustAheadOnlyWhileMovingForward()
    {
        Play();
        Set(8, 5, 7, "Stone");
        // The player stands 0.3 units short of the stone cell's near face at z = 7, at the stone's
        // height. isJump must follow the Vertical axis within 0.1 s, both on and off.
        Obj("Player").transform.position = new Vector3(8.5f, 5f, 6.7f);
        Do("axis Vertical 1", "wait 0.1");
        Assert.True(AutoJumpSystem.instance.isJump);
        Do("axis Vertical 0", "wait 0.1");
        Assert.False(AutoJumpSystem.instance.isJump);
    }

    [Fact]
    public void CraftingASingleRecipeSpendsItsItemAndRemovesTheEmptyEntry()
    {
        Play();
        CraftSystemNew.instance.AddItemToInventory("Wood");
        Commands.Frames(1);
        // One frame after Wood is added, the Planks recipe is shown (alpha 1).
        Assert.Equal(1f, Get<CanvasGroup>("Planks").alpha);
        Do("call CraftSystemNew MakeCraft Planks", "wait 0.1");
        string texts = Texts();
        Assert.Contains("Text: Planks x1", texts);
        Assert.DoesNotContain("Wood", texts);
        // The spent Wood's slot object WoodA is gone, not left showing zero.
        Assert.Null(Obj("WoodA"));
        Assert.Equal(0f, Get<CanvasGroup>("Planks").alpha);
    }

    [Fact]
    public void MultipleRecipesNeedBothItemsOptionalOnesAnyOfTheirsAndSlotsPastTheEntriesHide()
    {
        Play();
        Do("call CraftSystemNew AddItemToInventory Dirt", "call CraftSystemNew AddItemToInventory Sand", "call CraftSystemNew AddItemToInventory Wood");
        // Torch takes Wood or Flower
        Assert.Equal(1f, Get<CanvasGroup>("Torch").alpha);
        // Bricks is shown because both Dirt and Sand are held.
        Assert.Equal(1f, Get<CanvasGroup>("Bricks").alpha);
        Do("call CraftSystemNew MakeCraft Bricks", "call CraftSystemNew AddItemToInventory Sand");
        // After one craft, adding Sand alone still leaves Bricks named only once across all texts.
        Assert.Single(Regex.Matches(Texts(), "Bricks"));

        Do("call CraftSystemNew AddItemToInventory Sand", "call CraftSystemNew AddItemToInventory Dirt", "call CraftSystemNew MakeCraft Bricks", "wait 0.1");
        // With Dirt and Sand both held again, a second craft stacks into x2, and the recipe hides
        // once its items are spent.
        Assert.Contains("Text: Bricks x2", Texts());
        Assert.Equal(0f, Get<CanvasGroup>("Bricks").alpha);
    }
}
