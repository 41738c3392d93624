/*
 * Each test enters a new Village world from the menu through World.Play, then drives it with taps,
 * drags, waits and direct method calls sent through Commands. Results are read from scene objects,
 * PlayerPrefs and the console output captured in log. Ads are seen only as the Interstitial line
 * in that log, so tests count its occurrences.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : World
{
    /// <summary>
    /// Text the ad code writes to the console for an interstitial; Regex.Matches counts it, so it
    /// must stay free of regex metacharacters.
    /// </summary>
    const string Interstitial = "Ad shown: interstitial";

    [Fact]
    public void ChestOpensOnATapShowsAnAdAndClosesPastThreeUnits()
    {
        Play();
        Animator chest = Get<Animator>("Sandik");
        // This screen point hits the chest in the starting view, which the open flag below
        // confirms.
        Do("tap 604 502");
        Assert.True(chest.GetBool("open"));
        // The ad is not shown on the tap itself; it has appeared one second later.
        Assert.DoesNotContain(Interstitial, log.ToString());
        Do("wait 1");
        Assert.Contains(Interstitial, log.ToString());

        // Moving the player, rather than tapping, is what closes the chest, and a single frame is
        // enough for the distance check to run.
        GameObject.FindWithTag("Player").transform.position = new Vector3(8.5f, 5, 4);
        Commands.Frames(1);
        Assert.False(chest.GetBool("open"));
    }

    [Fact]
    public void ChestTapsToggleItAndOnlyTheFirstOpeningShowsAnAd()
    {
        Play();
        Animator chest = Get<Animator>("Sandik");
        // A copy of the chest placed nearby shows that a tap changes only the chest it hits.
        Animator other = Object.Instantiate(chest.gameObject, new Vector3(7.5f, 4.5f, 7.5f), Quaternion.identity).GetComponent<Animator>();
        // Two taps open and then close the chest, so the tap toggles the flag.
        Do("tap 604 502", "tap 604 502");
        Assert.False(chest.GetBool("open"));
        // The wait is longer than the one-second ad delay, so a second ad from this reopening
        // would already be in the log; Assert.Single proves there is just one.
        Do("tap 604 502", "wait 2");
        Assert.True(chest.GetBool("open"));
        Assert.False(other.GetBool("open"));
        Assert.Single(Regex.Matches(log.ToString(), Interstitial));
    }

    [Fact]
    public void GiftTimerCountsDownAMinuteThenHediyeAlGivesAGiftAndRestartsAtThreeMinutes()
    {
        Play();
        Text timer = Get<Text>("GiftTimer");
        // After 29.5 s the display reads 00:30, so the timer starts at one minute.
        Do("wait 29.5");
        Assert.Equal("00:30", timer.text);
        // At 60.5 s in total the minute has run out and the text switches to Ready !.
        Do("wait 31");
        Assert.Equal("Ready !", timer.text);

        Do("call giftManager HediyeAl");
        giftManager gifts = Get<giftManager>("giftManager");
        // HediyeAl adds exactly one item; its amount is read from miktarlar at the index its ID
        // has in idler, so the two lists run in parallel.
        Item gift = Assert.Single(Get<Inventory>("Inventory").ItemsInInventory);
        int i = gifts.idler.IndexOf(gift.itemID);
        Assert.Equal(gifts.miktarlar[i], gift.itemValue);
        Assert.Equal(gift.itemValue.ToString(), Get<Text>("GiftAmount").text);
        // The timer restarts at once after a gift, and the display reads 03:01.
        Assert.Equal("03:01", timer.text);
    }

    [Fact]
    public void GiftTimerReadsMinutesAndSecondsAndHediyeAlWaitsForIt()
    {
        Play();
        // Called before the timer is ready, HediyeAl gives nothing and creates no GiftSlot.
        Do("call giftManager HediyeAl");
        Assert.Empty(Get<Inventory>("Inventory").ItemsInInventory);
        Assert.Null(Obj("GiftSlot"));

        Text timer = Get<Text>("GiftTimer");
        // 1800 frames at 1/30 s each covers the whole first minute, and every frame's text must be
        // mm:ss with minutes 00 or 01 and seconds 00 to 59, or Ready !.
        for (int i = 0; i < 60 * 30; i++)
        {
            Commands.Frames(1);
            Assert.Matches("^(0[01]:[0-5][0-9]|Ready !)$", timer.text);
        }
    }

    [Fact]
    public void RewardButtonShowsAfterFifteenSecondsAndTntGivesTwentyAfterTheAd()
    {
        Play();
        CanvasGroup button = Get<CanvasGroup>("TNTButton");
        // adTime starts at 165 and the button waits for 180
        Do("wait 14.5");
        // At 14.5 s the button is hidden; one second later, past the 15 s gap, it shows.
        Assert.Equal(0, button.alpha);
        Do("wait 1");
        Assert.Equal(1, button.alpha);

        // TNT hides the button at once, but the reward arrives only after the ad, about a second
        // later: one stack of item 27 with value 20, plus the reward panel.
        Do("call HeyzapIngame TNT");
        Assert.Equal(0, button.alpha);
        Assert.Empty(Get<Inventory>("Inventory").ItemsInInventory);
        Do("wait 1");
        Item tnt = Assert.Single(Get<Inventory>("Inventory").ItemsInInventory);
        Assert.Equal(27, tnt.itemID);
        Assert.Equal(20, tnt.itemValue);
        Assert.NotNull(Obj("RewardPanel"));
    }

    [Fact]
    public void EveryThirteenthShowAdShowsAnInterstitialCountingAcrossSessions()
    {
        Play();
        // Twelve calls show no ad, and the count is kept in PlayerPrefs under adCount.
        for (int i = 0; i < 12; i++)
        {
            Do("call HeyzapIngame ShowAD");
        }
        Assert.DoesNotContain(Interstitial, log.ToString());
        Assert.Equal(12, PlayerPrefs.GetInt("adCount"));

        // A second Play starts a new session but keeps PlayerPrefs, so this call is the
        // thirteenth; it shows the ad and resets the count to 0.
        Play();
        Do("call HeyzapIngame ShowAD");
        Assert.Contains(Interstitial, log.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("adCount"));
    }

    [Fact]
    public void EachWeaponButtonShowsOnlyItsWeapon()
    {
        Play();
        // The weapon array comes from balyoz, and the button names are listed in the same order as
        // that array.
        GameObject[] weapons = Get<silahManager>("balyoz").silah;
        string[] buttons = { "balyoz", "keser", "kilic", "yay", "el" };
        for (int i = 0; i < buttons.Length; i++)
        {
            Do("call " + buttons[i] + " silahSec");
            for (int w = 0; w < weapons.Length; w++)
            {
                // After each button, only the weapon at that button's index is active: for
                // example, kilic at index 2 leaves weapons 0, 1, 3 and 4 hidden.
                Assert.Equal(w == i, weapons[w].activeSelf);
            }
        }
    }

    [Fact]
    public void DragDropPanelBlocksPlacingAndBagShowsTheInventory()
    {
        Play();
        // Dirt is chosen as the block, the drag-drop panel is opened, and the 0.2 s wait passes
        // the builder's 0.1 s delay, so only the open panel can stop the tap from placing.
        Do("call BlokManager SetBlock 2", "call HotbarDirt Sec", "call DragDrop PanelAc", "wait 0.2", "tap 400 300");
        Assert.Equal(1, Get<CanvasGroup>("DragDropPanel").alpha);
        Assert.Null(At(8, 4, 8));
        // Builder must have run for 0.1 s before a tap to place (its Sil invokes clear siliniyor)
        Do("call DragDrop PanelAc", "wait 0.2", "tap 400 300");
        // A second PanelAc closes the panel, and the same tap then places Dirt at (8, 4, 8).
        Assert.Equal(0, Get<CanvasGroup>("DragDropPanel").alpha);
        Assert.Equal("Dirt", At(8, 4, 8).name);

        Assert.Equal(0, Get<CanvasGroup>("Inventory").alpha);
        // Bag's PanelParent makes the inventory canvas visible.
        Do("call Bag PanelParent");
        Assert.Equal(1, Get<CanvasGroup>("Inventory").alpha);
    }

    [Fact]
    public void InventoryMenuFollowsTheMouse()
    {
        Play();
        Transform menu = Obj("InvMenu").transform;
        foreach (Vector3 mouse in new[] { new Vector3(120, 80, 0), new Vector3(700, 520, 0) })
        {
            // Positions are in screen pixels; after a single frame the menu must sit within 0.01
            // of the mouse.
            Input.SetMousePosition(mouse);
            Commands.Frames(1);
            Assert.True(Vector3.Distance(mouse, menu.position) < 0.01f);
        }
    }

    [Fact]
    public void AHotbarItemDroppedAwayGoesBackAndOneDroppedOnASlotStaysThere()
    {
        Play();
        Transform item = Obj("HotbarDirt").transform, panel = item.parent;
        Vector3 home = item.localPosition;
        int index = item.GetSiblingIndex();
        // Dropped away from any slot, the item goes back to its own panel, local position and
        // sibling index.
        Do("drag 400 150 500 400 0.2 HotbarDirt");
        Assert.Same(panel, item.parent);
        Assert.Equal(home, item.localPosition);
        Assert.Equal(index, item.GetSiblingIndex());

        // Dropped on the hotbar, the item is re-parented there and stays exactly at the drop
        // point.
        Do("drag 400 150 360 50 0.2 HotbarDirt");
        Assert.Equal("Hotbar", item.parent.name);
        Assert.Equal(new Vector3(360, 50, 0), item.position);
    }

    [Fact]
    public void DraggingAFingerPitchesTheCameraUpToSixtyDegrees()
    {
        Play();
        Transform cam = Camera.main.transform;
        // 6 pixels up at 1/30 s a frame and hiz 10 is 2 degrees up, from level: the first look levels the camera
        Do("drag 600 300 600 306 0.1");
        Assert.Equal(358, cam.localEulerAngles.x, 2);
        // 3000 pixels would be 1000 degrees up, but the pitch stops at 60 up, which Unity reports
        // as 300.
        Do("drag 600 300 600 3300 0.1");
        Assert.Equal(300, cam.localEulerAngles.x, 2);
        // A 6000-pixel drag down would pass 60 degrees down from anywhere, so 60 shows the lower
        // limit.
        Do("drag 600 3300 600 -2700 0.1");
        Assert.Equal(60, cam.localEulerAngles.x, 2);
    }

    [Fact]
    public void SetTexPutsTheTextureWhoseNameHoldsTheTextOnTheMaterial()
    {
        Play();
        // The argument is matched against part of a texture name: top selects grass_top, and stone
        // selects the texture named stone.
        Do("call GetTexture SetTex top");
        Assert.Equal("grass_top", Get<MeshRenderer>("GetTexture").material.GetTexture("_MainTex").name);
        Do("call GetTexture SetTex stone");
        Assert.Equal("stone", Get<MeshRenderer>("GetTexture").material.GetTexture("_MainTex").name);
    }

    [Fact]
    public void SilBeniAndTimerKillDestroyTheirObjectsOnTime()
    {
        Play();
        GameObject silBeni = Obj("SilBeni"), timerKill = Obj("TimerKill");
        // TimerKill is still alive at 2.7 s and gone by 3.0 s; == null uses Unity's check, which
        // turns true once the object is destroyed even though the reference is kept.
        Do("wait 2.7");
        Assert.False(timerKill == null);
        Do("wait 0.3");
        Assert.True(timerKill == null);
        // SilBeni's zaman is 10 s
        Do("wait 6.5");
        Assert.False(silBeni == null);
        Do("wait 0.5");
        Assert.True(silBeni == null);
    }
}
