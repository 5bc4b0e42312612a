/*
 * Drives the menu-side scripts through Host and checks what they ask of it: which scenes load and
 * in what order, whether quit is requested, when the loading screen fades and moves on, how the
 * weapon-choice screen cycles and stores its pick in a static field, how pausing freezes the
 * loading timer, how the sound buttons mute sources and swap sprites, and how a button scales
 * under the pointer. Each test builds only the objects its script reads, assigning public fields
 * directly and other fields by name through Host.Set.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityHost;
using Xunit;

/// <summary>Menus, loading, weapon choice, pause, sound settings, button hover.</summary>
public class MenuTests : SceneTest
{
    [Fact]
    public void MainMenuButtonsAskForTheirScenes()
    {
        // Scene requests are recorded in Host.Levels, so the test can call every handler in turn
        // and check their order at the end.
        var manager = Host.Make("GameManager", null, typeof(velrezoGameManger)).GetComponent<velrezoGameManger>();
        manager.Menu = Host.Make("Menu");
        manager.Menu.SetActive(false);
        // onStartGame asks for the loading scene, ondeath for "Death" and onRestart for the first
        // stage; onMenu and onMenuback only show and hide Menu and add nothing to Levels.
        manager.onStartGame();
        manager.onMenu();
        Assert.True(manager.Menu.activeSelf);
        manager.onMenuback();
        Assert.False(manager.Menu.activeSelf);
        manager.ondeath();
        manager.onRestart();
        Assert.Equal(new[] { "velrezoLoading", "Death", "01-FirstScene" }, Host.Levels);
        Assert.False(Host.QuitAsked);
        // Quit is checked before and after onExit, so the flag is known to come from this call.
        manager.onExit();
        Assert.True(Host.QuitAsked);
    }

    [Fact]
    public void LoadingScreenWaitsThreeSecondsAndFadesItsImage()
    {
        Host.Make("Timer", null, typeof(velrezoTimer));
        var black = Host.Make("Black", null, typeof(Image), typeof(velrezoAlphaChange));
        Host.Frame();
        // After a single frame the alpha has already dropped just below 1.
        Assert.Equal(0.99f, black.GetComponent<Image>().color.a, 4);
        // At the 0.02 s frame, 98 frames is 1.96 s and 102 is 2.04 s, so the image is destroyed
        // near two seconds; 145 frames (2.9 s) load nothing and 155 (3.1 s) have loaded
        // WeaponChoice.
        Host.Frames(97);
        // Assert.True on a GameObject uses Unity's overloaded bool, which turns false once the
        // object is destroyed.
        Assert.True(black);
        Host.Frames(4);
        Assert.False(black);
        Host.Frames(43);
        Assert.Empty(Host.Levels);
        Host.Frames(10);
        Assert.Equal("WeaponChoice", Host.Levels[0]);
    }

    /// <summary>
    /// Makes n children named w0 to w(n-1) in order, so array index matches creation order.
    /// </summary>
    static GameObject[] Children(GameObject parent, int n) =>
        Enumerable.Range(0, n).Select(i => Host.Make("w" + i, parent.transform)).ToArray();

    /// <summary>
    /// Fails unless exactly one child is active, and returns that child's index.
    /// </summary>
    static int Shown(GameObject[] children) => Assert.Single(children.Select((c, i) => (c, i)), x => x.c.activeSelf).i;

    [Fact]
    public void WeaponChoiceScreenCyclesBlinksAndStoresTheChoice()
    {
        var screen = Host.Make("Choose");
        var weapons = Children(screen, 3);
        screen.AddComponent<choose>().weapon = weapons;
        var prompt = Host.Make("Prompt", null, typeof(Text), typeof(TextFlash));
        prompt.GetComponent<TextFlash>().UIText = prompt.GetComponent<Text>();
        Host.Frame();
        // The first weapon is shown at start; D steps backward, from 0 wrapping to 2, and A steps
        // forward.
        Assert.Equal(0, Shown(weapons));
        Assert.Equal("按空格确定武器", prompt.GetComponent<Text>().text);
        Scene.Tap(KeyCode.D);
        Assert.Equal(2, Shown(weapons));
        Scene.Tap(KeyCode.A);
        Assert.Equal(0, Shown(weapons));
        // The prompt blinks with a half-second period: blank after 0.5 s, text back after 1 s.
        Host.Run(0.5f);
        Assert.Equal("", prompt.GetComponent<Text>().text);
        Host.Run(0.5f);
        Assert.Equal("按空格确定武器", prompt.GetComponent<Text>().text);

        // Each click sets the static weaponnum to its 1-based number and asks for the first stage,
        // giving three identical entries in Levels.
        var manager = Host.Make("WeaponManger", null, typeof(WeaponManger)).GetComponent<WeaponManger>();
        manager.onClick1();
        Assert.Equal(1, WeaponManger.weaponnum);
        manager.onClick3();
        Assert.Equal(3, WeaponManger.weaponnum);
        manager.onClick2();
        Assert.Equal(2, WeaponManger.weaponnum);
        // The manager's object must also be reported as kept by Host.
        Assert.True(Host.Kept(manager.gameObject));
        Assert.Equal(new[] { "01-FirstScene", "01-FirstScene", "01-FirstScene" }, Host.Levels);
    }

    [Fact]
    public void ChooseWrapsForwardFromTheLastWeapon()
    {
        var screen = Host.Make("Choose");
        var weapons = Children(screen, 3);
        screen.AddComponent<choose>().weapon = weapons;
        // From index 0, A shows 1, then 2, then wraps to 0.
        foreach (var expected in new[] { 1, 2, 0 })
        {
            Scene.Tap(KeyCode.A);
            Assert.Equal(expected, Shown(weapons));
        }
    }

    [Fact]
    public void InGameWeaponSwitchStartsOnTheChosenWeaponAndCyclesOnZ()
    {
        // weaponnum is static, so the test sets it rather than relying on an earlier test; the
        // value 2 shows index 1.
        WeaponManger.weaponnum = 2;
        var holder = Host.Make("Weapons");
        var weapons = Children(holder, 3);
        holder.AddComponent<WeaponChange>();
        Host.Frame();
        Assert.Equal(1, Shown(weapons));
        // The first Z press leaves index 1 shown; later presses step to 2, 0 and 1.
        foreach (var expected in new[] { 1, 2, 0, 1 })
        {
            Scene.Tap(KeyCode.Z);
            Assert.Equal(expected, Shown(weapons));
        }
    }

    [Fact]
    public void EscapePausesTimeAndReturnResumesIt()
    {
        var control = Host.Make("Control", null, typeof(GameControl)).GetComponent<GameControl>();
        control.PauseMenu = Host.Make("PauseMenu");
        control.PauseMenu.SetActive(false);
        var timer = Host.Make("Timer", null, typeof(velrezoTimer)).GetComponent<velrezoTimer>();
        // Escape is held for exactly one frame.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Host.Release(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(control.PauseMenu.activeSelf);
        // Five seconds outlast the three-second loading timer, so an empty Levels afterwards shows
        // the timer made no progress at timeScale 0.
        float left = timer.timer;
        Host.Run(5f);
        Assert.Equal(left, timer.timer);
        Assert.Empty(Host.Levels);
        // onreturn restores timeScale 1 and hides the menu; one second later the timer has moved
        // again.
        control.onreturn();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(control.PauseMenu.activeSelf);
        Host.Run(1f);
        Assert.True(timer.timer < left);
        control.onexit();
        Assert.True(Host.QuitAsked);
    }

    [Fact]
    public void SoundSettingsSetVolumeAndToggleMutesWithTheirSprites()
    {
        // Sprites are stored under the names the sound scripts look up, so the test can compare
        // the exact sprite objects set on the buttons.
        var dark = Host.Sprite("音符暗", 1, 1);
        var lit = Host.Sprite("音符", 1, 1);
        Host.Put("音符暗", dark);
        Host.Put("音符", lit);
        var music = Host.Make("Music", null, typeof(AudioSource)).GetComponent<AudioSource>();

        var volume = Host.Make("Volume", null, typeof(volumeChange)).GetComponent<volumeChange>();
        volume.mainSource = music;
        volume.volume = Host.Make("Slider", null, typeof(Slider)).GetComponent<Slider>();
        volume.volume.value = 0.3f;
        // sound copies the slider value straight into the source volume.
        volume.sound();
        Assert.Equal(0.3f, music.volume);

        var toggle = Host.Make("Toggle", null, typeof(musicimageupdown)).GetComponent<musicimageupdown>();
        toggle.SoundButton = Host.Make("SoundButton", null, typeof(Image), typeof(Button));
        toggle.mainaudio = music;
        // Each change toggles mute on mainaudio and sets the dark sprite when muted and the lit
        // one when not.
        toggle.change();
        Assert.True(music.mute);
        Assert.Same(dark, toggle.SoundButton.GetComponent<Image>().sprite);
        toggle.change();
        Assert.False(music.mute);
        Assert.Same(lit, toggle.SoundButton.GetComponent<Image>().sprite);

        var menu = Host.Make("MenuSound", null, typeof(menumusicupdown)).GetComponent<menumusicupdown>();
        menu.SoundButton = toggle.SoundButton;
        menu.audioButton = Host.Make("AudioButton", null, typeof(Image), typeof(Button));
        menu.mainaudio = music;
        // Ten effect sources are made and assigned to the menu script's fields of the same names.
        var effects = new[] { "remuaudio", "remuweapon", "xiaoguai", "xiaoguai2", "xiaoguai3", "xiaoguai4", "xiaoguai5", "xiaoguai51", "xiaoguai52", "xiaoguai53" }
            .Select(f => { var s = Host.Make(f, null, typeof(AudioSource)).GetComponent<AudioSource>(); Host.Set(menu, f, s); return s; }).ToList();
        // change mutes only the music; change2 toggles every effect source together and swaps
        // audioButton's sprite the same way.
        menu.change();
        Assert.True(music.mute);
        Assert.All(effects, s => Assert.False(s.mute));
        menu.change2();
        Assert.All(effects, s => Assert.True(s.mute));
        Assert.Same(dark, menu.audioButton.GetComponent<Image>().sprite);
        menu.change2();
        Assert.All(effects, s => Assert.False(s.mute));
        Assert.Same(lit, menu.audioButton.GetComponent<Image>().sprite);
    }

    [Fact]
    public void ButtonGrowsUnderThePointer()
    {
        var button = Host.Make("Button", null, typeof(Bigger));
        // The handlers are called directly through their interfaces with no event system, so only
        // the scale change is under test.
        var pointer = new PointerEventData();
        ((IPointerEnterHandler)button.GetComponent<Bigger>()).OnPointerEnter(pointer);
        Assert.Equal(new Vector3(1.2f, 1.2f, 1.2f), button.transform.localScale);
        ((IPointerExitHandler)button.GetComponent<Bigger>()).OnPointerExit(pointer);
        Assert.Equal(Vector3.one, button.transform.localScale);
    }
}
