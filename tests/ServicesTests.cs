/*
 * Tests ad rewards, audio volume and localized labels, each on a fresh scene from SceneTest.
 * Service and Audio put their components on one object, wire the fields, activate it and step one
 * frame. The ad tests then call the static AdvertiseService.Show, with the outcome taken from
 * Advertisement.result, and check the inventory slots, the saved Exp and the static reward flags.
 */
using System.Linq;
using SmartLocalization;
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ServicesTests : SceneTest
{
    /// <summary>The ad service of the scene: the lobby's in the lobby, the main canvas's elsewhere.</summary>
    static AdvertiseService Service(InventoryController inventory)
    {
        // The timer and lobby are taken from this same object rather than built separately.
        GameObject serviceObject = Program.Make("Ads", null, typeof(AdvertiseService), typeof(LocalInArenaTimer), typeof(Lobby));
        var service = serviceObject.GetComponent<AdvertiseService>();
        service.inventory = inventory;
        service.timer = serviceObject.GetComponent<LocalInArenaTimer>();
        // The level name must be set before this call; the constructor's empty name takes the
        // canvas branch.
        if (Application.loadedLevelName == "Lobby")
        {
            service.lobby = serviceObject.GetComponent<Lobby>();
            service.lobby.inventory = inventory;
        }
        else
            service.canvas = inventory.vas;
        serviceObject.SetActive(true);
        // One frame lets the service's startup code run before the test calls Show.
        Loop.Step();
        return service;
    }

    [Theory]
    [InlineData("Arena")]
    [InlineData("Lobby")]
    public void AFinishedVideoPaysEveryFlagOnce(string level)
    {
        // Set before Service is called, because Service reads the level name to choose the lobby
        // or the canvas.
        Application.loadedLevelName = level;
        InventoryController inventory = Arena();
        Service(inventory);
        // With 40 saved, the expected 80 after the show is the doubled amount.
        PlayerPrefs.SetFloat("Exp", 40);
        AdvertiseService.OpenBag = AdvertiseService.FiveRes = AdvertiseService.DobleExp = true;

        AdvertiseService.Show();
        // The skipped case keeps 25 slots, so a finished video with OpenBag set adds five.
        Assert.Equal(30, inventory.Slots.Count);
        // Items 1, 2 and 3 each land once, in slots 2, 3 and 4 with value 5; SelectMany joins
        // Held's results in id order.
        Assert.Equal(new[] { "2:5", "3:5", "4:5" }, new[] { 1, 2, 3 }.SelectMany(id => Held(inventory, id)));
        Assert.Equal(80, PlayerPrefs.GetFloat("Exp"));
        // The flags are cleared once paid, so a second Show would pay nothing more.
        Assert.False(AdvertiseService.OpenBag || AdvertiseService.FiveRes || AdvertiseService.DobleExp);
    }

    [Fact]
    public void ASkippedVideoPaysNothing()
    {
        InventoryController inventory = Arena();
        Service(inventory);
        // Overrides the constructor's Finished result before Show runs.
        Advertisement.result = ShowResult.Skipped;
        AdvertiseService.OpenBag = AdvertiseService.FiveRes = AdvertiseService.DobleExp = true;

        AdvertiseService.Show();
        Assert.Equal(25, inventory.Slots.Count);
        Assert.Empty(Held(inventory, 1));
        // The flags stay set, so the rewards remain pending after a skip.
        Assert.True(AdvertiseService.OpenBag && AdvertiseService.FiveRes && AdvertiseService.DobleExp);
    }

    static AudioController Audio()
    {
        GameObject audioObject = Program.Make("Audio", null, typeof(AudioSource), typeof(AudioController), typeof(Lobby));
        var audio = audioObject.GetComponent<AudioController>();
        audio.lb = audioObject.GetComponent<Lobby>();
        audio.lb.audioS = Program.Make("Slider", audioObject, typeof(Slider)).GetComponent<Slider>();
        audioObject.SetActive(true);
        Loop.Step();
        return audio;
    }

    [Fact]
    public void TheVolumeStartsSavedAndFollowsTheLobbySlider()
    {
        // With nothing saved, the volume starts at 1.
        Assert.Equal(1, Audio().GetComponent<AudioSource>().volume);

        PlayerPrefs.SetFloat("Audio", 0.3f);
        AudioController audio = Audio();
        Assert.Equal(0.3f, audio.GetComponent<AudioSource>().volume);

        // Started before the slider moves; the new value reaches the source only after the next
        // frame.
        audio.StartUpdateAudio();
        audio.lb.audioS.value = 0.6f;
        Loop.Step();
        Assert.Equal(0.6f, audio.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void LocalizedTextFollowsTheLanguage()
    {
        GameObject label = Program.Make("Label", null, typeof(Text), typeof(LocalizedText));
        label.GetComponent<LocalizedText>().localizedKey = "Item2.Name";
        label.SetActive(true);
        Loop.Step();
        Assert.Equal("stone", label.GetComponent<Text>().text);

        LanguageManager.Instance.ChangeLanguage("ru");
        // No frame is stepped here, so the label changes as soon as the language changes.
        Assert.Equal("камень", label.GetComponent<Text>().text);
    }
}
