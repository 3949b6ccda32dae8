/*
 * These tests drive the intro, title, tutorial and credits scenes with scripted input and "wait"
 * commands, then check scene changes, cursor state, audio and the hold-E slider. Most timed checks
 * use two waits that sit on either side of a threshold, so each scene change is held to a narrow
 * window.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The intro, title, tutorial and credits scenes.
public class MenuTests : Play
{
    [Fact]
    public void Intro_loads_the_title_after_four_and_a_half_seconds()
    {
        Load("Intro");
        // The waits of 4.48 and 0.04 seconds sit on either side of 4.5 seconds, so the scene must
        // change between 4.48 and 4.52 seconds.
        Do("wait 4.48");
        Assert.Equal("Intro", Engine.scene);
        Do("wait 0.04");
        Assert.Equal("Titel", Engine.scene);
    }

    [Fact]
    public void Title_keeps_the_cursor_free_and_click_fades_the_music_into_the_tutorial()
    {
        Load("Titel");
        // The cursor is hidden and locked before the wait, so the checks below prove that the
        // title scene frees it again within one 0.02 second step.
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        Do("wait 0.02");
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Do("click", "wait 0.5");
        Active(true, "Sheesh");
        // The volume is checked 0.5 seconds after the click, while it fades. The scene then
        // changes between 0.98 and 1.02 seconds after the click.
        Assert.InRange(Get<AudioSource>("Button").volume, 0.45f, 0.55f);
        Do("wait 0.48");
        Assert.Equal("Titel", Engine.scene);
        Do("wait 0.04");
        Assert.Equal("Tutorial", Engine.scene);
    }

    [Fact]
    public void Title_without_music_logs_it_and_still_loads_the_tutorial()
    {
        Load("Titel");
        // The bare GameObject has no AudioSource, so button() takes its logging path. Play sends
        // Console output to log, which makes that message visible here.
        var bare = new GameObject("Bare").AddComponent<ButtonScript>();
        bare.sheesh = Engine.Find("Sheesh");
        bare.button();
        Assert.Contains("AudioSource nicht gefunden!", log.ToString());
        Do("wait 1");
        Assert.Equal("Tutorial", Engine.scene);
    }

    [Fact]
    public void Tutorial_bar_fills_while_E_is_held_and_loads_the_game()
    {
        Load("Tutorial");
        Do("key E down", "wait 1");
        var bar = Get<Slider>("Slider");
        var sound = Get<AudioSource>("Slider");
        Active(true, "Slider");
        // After one second of holding E the value is near 0.5. The pitch check follows value / 2 +
        // 1, so a value of 0.5 gives a pitch of 1.25.
        Assert.InRange(bar.value, 0.49f, 0.51f);
        Assert.True(sound.enabled);
        Assert.Equal(bar.value / 2 + 1, sound.pitch);
        // Another 1.1 seconds brings the hold past two seconds, which is when the bar should be
        // full.
        Do("wait 1.1");
        Assert.Equal("GameScene", Engine.scene);
    }

    [Fact]
    public void Tutorial_release_silences_the_bar_and_keeps_its_value()
    {
        Load("Tutorial");
        Do("key E down", "wait 0.5", "key E up", "wait 0.1");
        Assert.False(Get<AudioSource>("Slider").enabled);
        // Half a second of holding gives about 0.25, and the bar keeps that value after E is
        // released.
        Assert.InRange(Get<Slider>("Slider").value, 0.24f, 0.26f);
    }

    [Fact]
    public void Credits_hide_the_cursor_and_return_to_the_title_after_28_seconds()
    {
        // The cursor is shown and freed before loading, so the assertions prove that loading
        // Credits hides and locks it.
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        Load("Credits");
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Do("wait 27.9");
        Assert.Equal("Credits", Engine.scene);
        Do("wait 0.2");
        Assert.Equal("Titel", Engine.scene);
    }
}
