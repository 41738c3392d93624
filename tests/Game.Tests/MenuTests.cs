// The menu: the camera's clickable colliders, level, time and mode choices, new and saved worlds.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
    /// <summary>
    /// Looks the manager up by name on every call, so each test reads the manager of the scene
    /// currently loaded.
    /// </summary>
    static mainMenuManager Manager()
    {
        return Get<mainMenuManager>("mainMenuManager");
    }

    /// <summary>
    /// Saves a copy of the Forest resource map with one byte changed, so a world loaded from these
    /// saved bytes can be told apart from one built from the resource. It also saves mode 0 and the
    /// PlayerPrefs marker under the world's name, which the menu uses to list the world.
    /// </summary>
    static void SavedForest()
    {
        byte[] map = (byte[])Resources.Load<TextAsset>("Forest").bytes.Clone();
        map[3 + (8 * 8 + 4) * 16 + 8] = 4;
        ES2.Save(map, "Forest");
        ES2.Save(0, "ForestW?tag=_gameMode");
        PlayerPrefs.SetString("Forest", "Yuklendi");
    }

    [Fact]
    public void TappingPlaySettingsAndCreditOpensTheirPanelsAndGeriTurnsTheCameraBack()
    {
        Menu();
        Animator camera = Get<Animator>("Main Camera");
        // Each tap hits one of the camera's colliders, and the three panels asserted below show
        // which one: play, settings and credit.
        Do("tap 192 300", "tap 400 300", "tap 608 300");
        Assert.NotNull(Obj("CreateWorld"));
        Assert.NotNull(Obj("Settings"));
        Assert.NotNull(Obj("Credits"));
        // With no Records pref saved, play opens CreateWorld and not the world list.
        Assert.Null(Obj("Worlds"));
        Assert.True(camera.GetBool("play") && camera.GetBool("settings") && camera.GetBool("credit"));
        // Geri clears all three camera flags together.
        Get<kameraControl>("Main Camera").Geri();
        Assert.False(camera.GetBool("play") || camera.GetBool("settings") || camera.GetBool("credit"));
        // The P key still opens the world list afterwards.
        Do("key P");
        Assert.NotNull(Obj("Worlds"));
    }

    [Fact]
    public void PlayOpensTheWorldListOnceARecordIsSaved()
    {
        // Set before the scene loads, so the menu reads it during load.
        PlayerPrefs.SetInt("Records", 1);
        Menu();
        Do("tap 192 300");
        Assert.NotNull(Obj("Worlds"));
        Assert.Null(Obj("CreateWorld"));
    }

    [Fact]
    public void LevelChoiceWrapsAroundTheFiveLevels()
    {
        Menu();
        // From the default Village, one step left wraps to Mountain, the last level, and two steps
        // right go Mountain, Village, Forest.
        Do("call mainMenuManager Lef");
        Assert.Equal("Mountain", mainMenuManager._selectedLevel);
        // The label text and the sprite name change along with the static level.
        Assert.Equal("Mountain", Manager()._textDebug.text);
        Assert.Equal("Mountain", Manager()._levelElement.sprite.name);
        Do("call mainMenuManager Right", "call mainMenuManager Right");
        Assert.Equal("Forest", mainMenuManager._selectedLevel);
    }

    [Fact]
    public void SetTimeSwitchesBetweenDayAndNight()
    {
        Menu();
        // The constructor reset _isNight, so the first call turns day into night and the second
        // turns it back.
        Do("call mainMenuManager SetTime");
        Assert.Equal("NIGHT", Manager()._timeDebug.text);
        Assert.Equal("night", Manager()._timeElement.sprite.name);
        Do("call mainMenuManager SetTime");
        Assert.Equal("DAY TIME", Manager()._timeDebug.text);
        Assert.Equal("day", Manager()._timeElement.sprite.name);
    }

    [Fact]
    public void GameModeSetsTheModeAndSwapsTheButtonColors()
    {
        Menu();
        mainMenuManager m = Manager();
        // The menu mode and the GameType status are set by separate calls, and both are checked.
        Do("call mainMenuManager GameMode 1", "call GameType CreateCreative");
        Assert.Equal(1, mainMenuManager._gameMode);
        // Mode 1 gives the survival button _cr and the creative button _sr; mode 0 gives survival
        // _sr again.
        Assert.Equal(m._cr, m._survival.GetComponent<Image>().color);
        Assert.Equal(m._sr, m._creative.GetComponent<Image>().color);
        Assert.Equal(GameType.GameMode.Creative, Get<GameType>("GameType").gameStatus);
        Do("call mainMenuManager GameMode 0", "call GameType CreateSurvival");
        Assert.Equal(m._sr, m._survival.GetComponent<Image>().color);
        Assert.Equal(GameType.GameMode.Survival, Get<GameType>("GameType").gameStatus);
    }

    [Fact]
    public void CreatingAWorldLoadsTheLevelMapFromResourcesLightsItAndOpensTheGame()
    {
        Menu();
        mainMenuManager m = Manager();
        // Two steps right from Village select Desert.
        Do("call mainMenuManager Right", "call mainMenuManager Right", "call mainMenuManager CreateWorld");
        // The loading group is visible and names the map before the scene has changed.
        Assert.Equal(1f, m._loadGp.alpha);
        Assert.Equal("Desert", m.mapisim.text);
        // The wait lets the delayed load finish.
        Do("wait 0.5");
        // This log message shows that no saved bytes existed, so the map came from Resources.
        Assert.Contains("Kayit bulunamadi", log.ToString());
        Assert.NotNull(Obj("Player"));
        // The menu object is gone, so the menu scene has been replaced.
        Assert.Null(Obj("mainMenuManager"));
        Assert.Equal("Desert", PauseGUI.worldName);
        Assert.Equal("Desert", balangicPos._map);
        Assert.Equal("Sand", At(0, 3, 0).name);
        // Sunlight was computed for the loaded map: the column at x 8, z 8 is lit at y 4 but not
        // at y 3.
        Assert.True(SunLightmap.instance.raymap.IsRay(new Vector3i(8, 4, 8)));
        Assert.False(SunLightmap.instance.raymap.IsRay(new Vector3i(8, 3, 8)));
        Assert.NotNull(Map.instance.GetComponent<RuntimeBuilder>());
    }

    [Fact]
    public void ASavedWorldIsListedUnderTheLevelItemOfItsNameWithItsMode()
    {
        SavedForest();
        Menu();
        // Level item 1, the Forest slot in level order, is shown because a Forest save exists,
        // while Village's item stays hidden.
        Assert.True(Manager()._levelItems[1].activeSelf);
        Assert.False(Manager()._levelItems[0].activeSelf);
        Do("key P");
        // The saved mode 0 is listed as Survival.
        Assert.Contains("Mode: Survival", Texts());
        Assert.DoesNotContain("Error", log.ToString());
    }

    [Fact]
    public void PlayingASavedWorldLoadsItsSavedBytes()
    {
        SavedForest();
        Menu();
        // The world is picked by name before playSelectedWorld loads it.
        Do("call mainMenuManager selectedWorld Forest", "call mainMenuManager playSelectedWorld", "wait 0.5");
        Assert.DoesNotContain("Kayit bulunamadi", log.ToString());
        Assert.NotNull(Obj("Player"));
        Assert.Equal("Forest", PauseGUI.worldName);
        // Stone here comes from the changed byte, which shows the saved bytes were loaded.
        Assert.Equal("Stone", At(8, 4, 8).name);
    }

    [Fact]
    public void DeletingASavedWorldRemovesItsFilesMarkerAndListItem()
    {
        SavedForest();
        Menu();
        // The list is opened first, so its Forest item exists and can be removed.
        Do("key P", "call mainMenuManager selectedWorld Forest", "call mainMenuManager deleteSelectedWorld");
        // Both ES2 keys go, the one named after the world and the one with the W suffix, along
        // with the marker pref and the list item.
        Assert.False(ES2.Exists("Forest"));
        Assert.False(ES2.Exists("ForestW"));
        Assert.False(PlayerPrefs.HasKey("Forest"));
        Assert.Null(Obj("Forest"));
    }

    [Fact]
    public void MenuManagerShowsOnlyTheChosenMapAndStopsAtTheEnds()
    {
        Menu();
        // One step left from the first map shown displays Village and hides Forest.
        Do("call MenuManager GoLeft");
        Assert.NotNull(Obj("MapVillage"));
        Assert.Null(Obj("MapForest"));
        // Five steps right would go past the last map if the choice wrapped; Mountain stays shown
        // instead.
        Do("call MenuManager GoRight", "call MenuManager GoRight", "call MenuManager GoRight", "call MenuManager GoRight", "call MenuManager GoRight");
        Assert.NotNull(Obj("MapMountain"));
        Assert.Null(Obj("MapVillage"));
    }

    [Fact]
    public void MenuOpenerShowsAndHidesAllItsCanvasesTogether()
    {
        Menu();
        // Each call toggles every canvas: alpha, interaction and raycast blocking all change
        // together.
        Do("call MenuOpener SetMenu");
        foreach (CanvasGroup g in Get<MenuOpener>("MenuOpener")._canvases)
        {
            Assert.True(g.alpha == 1 && g.interactable && g.blocksRaycasts);
        }
        Do("call MenuOpener SetMenu");
        foreach (CanvasGroup g in Get<MenuOpener>("MenuOpener")._canvases)
        {
            Assert.True(g.alpha == 0 && !g.interactable && !g.blocksRaycasts);
        }
    }
}
