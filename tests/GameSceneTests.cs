/*
 * Checks the first part of GameScene from start to finish. xUnit makes a new instance for every
 * Fact, so the constructor loads GameScene afresh before each test. Each test sends command
 * strings in the example's format (wait, axis, key, enter, exit) and then reads the stub
 * components that the game's scripts have changed: caption text, colour alpha, transform position
 * and rotation, counted sounds, animator state and which objects are active.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// GameScene's first part: the opening fade, the player, the props, InteractScript's steps and the
// ending fade.
public class GameSceneTests : Play
{
    public GameSceneTests() => Load("GameScene");

    [Fact]
    public void Opening_fade_types_the_caption_then_clears_the_screen_and_frees_the_player()
    {
        var player = Get<PlayerScript>("Player");
        var caption = Get<Text>("Caption");
        // One second is 50 frames of 0.02 s. Passing caption.text as the expected start checks
        // that the text shown so far is a prefix of the full caption, and the next assertion
        // checks that it is not yet all of it.
        Do("wait 1");
        Assert.False(player.canMove);
        Assert.StartsWith(caption.text, "Opening caption of the game");
        Assert.NotEqual("Opening caption of the game", caption.text);
        // For example, with "Opening" shown (seven non-space characters), the black screen must
        // have played typing eight times.
        Assert.Equal(caption.text.Count(c => c != ' ') + 1, Get<AudioSource>("BlackScreen").played["typing"]);
        // That makes 4.2 seconds in all, by which time the image and caption alpha are both 0 and
        // the player may move.
        Do("wait 3.2");
        Assert.Equal(0f, Get<Image>("BlackScreen").color.a);
        Assert.Equal(0f, caption.color.a);
        Assert.True(player.canMove);
    }

    [Fact]
    public void Player_walks_bobs_with_footsteps_and_turns_once_free()
    {
        Do("wait 4.2", "axis Vertical 1", "wait 1");
        var body = Engine.Find("Player").transform;
        // With Vertical at 1 for one second (50 frames), a z near 5 means the body walks about 5
        // units per second.
        Assert.InRange(body.position.z, 4.9f, 5.1f);
        Assert.NotEqual(1.6f, Engine.Find("Camera").transform.localPosition.y);
        var steps = Get<AudioSource>("Player");
        Assert.True(steps.played["step"] >= 2);
        Assert.InRange(steps.pitch, 0.8f, 1.2f);
        Do("axis Vertical 0", "axis Mouse X 45", "wait 0.02");
        // A wait of 0.02 s is one frame. A y of 0.7071, which is sin 45°, on this quaternion means
        // the body has turned 90° about the vertical axis.
        Assert.Equal(0.7071f, body.rotation.y, 3);
    }

    [Fact]
    public void Player_is_frozen_without_canMove_and_only_stops_walking_with_cantMove()
    {
        var body = Engine.Find("Player").transform;
        Do("axis Vertical 1", "axis Mouse X 45", "wait 1");
        // Before the opening fade ends, neither walking nor turning happens: z stays 0 and w stays
        // 1, the identity.
        Assert.Equal(0f, body.position.z);
        Assert.Equal(1f, body.rotation.w);
        Get<PlayerScript>("Player").cantMove = true;
        Do("wait 3.2");
        // With cantMove set and 4.2 seconds gone, the body still does not walk, yet it has turned.
        Assert.Equal(0f, body.position.z);
        Assert.NotEqual(1f, body.rotation.w);
    }

    [Fact]
    public void Mouse_look_stops_at_straight_up_and_down()
    {
        var camera = Engine.Find("Camera").transform;
        Do("wait 4.2", "axis Mouse Y -1000", "wait 0.1");
        // An x of ±0.7071 is a 90° pitch, so very large mouse movements in either direction stop
        // at a quarter turn.
        Assert.Equal(0.7071f, camera.localRotation.x, 3);
        Do("axis Mouse Y 1000", "wait 0.1");
        Assert.Equal(-0.7071f, camera.localRotation.x, 3);
    }

    [Fact]
    public void Footsteps_follow_the_camera_and_sound_on_the_floor()
    {
        Do("enter Footsteps Floor", "wait 0.02");
        Assert.Contains("Floor", log.ToString());
        Assert.Equal(1, Get<AudioSource>("Footsteps").played["step"]);
        // One frame after touching the floor there is one step sound, a log line naming Floor, and
        // the Footsteps object at the camera's position.
        Assert.Equal(Engine.Find("Camera").transform.position, Engine.Find("Footsteps").transform.position);
    }

    [Fact]
    public void Candle_swings_between_half_and_one_and_a_half_its_start()
    {
        var light = Get<Light>("Candle");
        // 200 samples taken 0.04 s apart cover eight seconds. The Light starts at intensity 1, so
        // the extremes must land near 0.5 and 1.5.
        var seen = Enumerable.Range(0, 200).Select(_ => { Do("wait 0.04"); return light.intensity; }).ToArray();
        Assert.InRange(seen.Min(), 0.5f, 0.52f);
        Assert.InRange(seen.Max(), 1.48f, 1.5f);
        // The constructor adds this object to Engine.objects, and its CandleFlicker wakes on the
        // next frame with no Light beside it.
        new GameObject("Unlit").AddComponent<CandleFlicker>();
        Do("wait 0.02");
        Assert.Contains("Warning: CandleFlicker script is attached to an object without a Light component.", log.ToString());
    }

    [Fact]
    public void Indicator_blinks_every_second()
    {
        var renderer = Get<MeshRenderer>("Indicator");
        Do("wait 1");
        Assert.False(renderer.enabled);
        Do("wait 1");
        Assert.True(renderer.enabled);
    }

    [Fact]
    public void Gingerbreadman_greets_the_camera_through_the_hint_text()
    {
        Do("enter Camera Gingerbreadman", "wait 3");
        // Three seconds inside the Gingerbreadman's collider leave the whole greeting in the hint.
        // Leaving clears the hint at once, and entering Tag2 afterwards shows Hint 2.
        Assert.Equal("There you are! But you are not ready yet...", Get<Text>("Hint").text);
        Do("exit Camera Gingerbreadman");
        Assert.Equal("", Get<Text>("Hint").text);
        Do("enter Camera Tag2", "wait 1");
        Assert.Equal("Hint 2", Get<Text>("Hint").text);
    }

    [Fact]
    public void Zone_hint_is_not_replaced_while_typing_and_clears_on_leaving()
    {
        var hint = Get<Text>("Hint");
        // Tag4 is entered while the camera is still inside Tag2, and Hint 2 stays in the hint
        // text.
        Do("enter Camera Tag2", "wait 0.1", "enter Camera Tag4", "wait 0.5");
        Assert.Equal("Hint 2", hint.text);
        Do("exit Camera Tag2");
        Assert.Equal("", hint.text);
    }

    [Fact]
    public void Hold_step_keeps_its_progress_when_the_zone_is_left()
    {
        Hold("Camera", "Tag1", "1");
        Active(false, "Slider");
        // After Hold with 1 the bar stands at half, and a further Hold with 1.1 finishes the step.
        // This matches the single Hold with 2.1 in the next test.
        Assert.InRange(Get<Slider>("Slider").value, 0.49f, 0.51f);
        Hold("Camera", "Tag1", "1.1");
        Active(false, "Tag1");
        Active(true, "Object0", "Object2", "Object11");
    }

    [Fact]
    public void Part_one_steps_switch_their_objects_in_turn()
    {
        Hold("Camera", "Tag1", "2.1");
        Active(true, "Object0", "Object2", "Object11");
        var door = Engine.Find("Object1").transform;
        Do("enter Camera Tag3", "key E down", "wait 1");
        // With the bar at 0.5 the expected rotation is Euler(135, 0, -90); at 0 it would be
        // Euler(90, 0, -90).
        Assert.Equal(Quaternion.Euler(90 + Get<Slider>("Slider").value * 90, 0, -90), door.localRotation);
        Do("wait 1.1", "key E up", "exit Camera Tag3");
        Assert.Equal("OfenClose", Get<Animator>("Object1").state);
        Active(true, "Object3", "Object4", "Object8");
        Active(false, "Object0", "Object2", "Object11");
        Hold("Camera", "Tag5", "0.8");
        Active(true, "Object6", "Object9", "Object10");
        Active(false, "Object4", "Object5", "Object7", "Object8");
        Hold("Camera", "Tag6", "4.1");
        Active(true, "Object4", "Object7");
        // Object4 is re-tagged from step to step, Tag7 here and Tag12 later, so the same object
        // serves as several zones.
        Assert.Equal("Tag7", Engine.Find("Object4").tag);
        Do("enter Camera Object4", "wait 1");
        Assert.Equal(0f, Get<Animator>("Object15").speed);
        Do("enter Camera Tag8", "wait 0.02");
        // Object15's AudioSource has no clip, so the stub counts the play under "no clip".
        Assert.Equal(1, Get<AudioSource>("Object15").played["no clip"]);
        Do("wait 2");
        Active(false, "Object4", "Object15", "Object19");
        Hold("Camera", "Tag9", "0.4");
        Active(true, "Object17", "Object18");
        Hold("Camera", "Tag10", "2.6");
        Active(true, "Object19", "Object20", "Object21", "Object4");
        Assert.Equal("Tag12", Engine.Find("Object4").tag);
        Hold("Camera", "Tag13", "0.8");
        Active(true, "Object22", "Object23", "Object24");
        Active(false, "Object20", "Object21", "Tag13");
    }

    [Fact]
    public void Tag15_fades_to_black_swaps_the_players_and_clears_again()
    {
        Do("wait 4.1");
        Hold("Camera", "Tag15", "0.2");
        Assert.False(Get<PlayerScript>("Player").canMove);
        Do("wait 1");
        Assert.Equal(1f, Get<Image>("BlackScreen").color.a);
        // Midway through the fade the screen is fully black, and the players and parts are checked
        // as swapped.
        Active(true, "Player2", "PartTwo");
        Active(false, "Player", "PartOne");
        Do("wait 2");
        Assert.Equal("Santa is coming home", Get<Text>("Caption").text);
        Do("wait 4.3");
        // The screen is still black 7.3 s after the hold and clear by 8.5 s.
        Assert.Equal(1f, Get<Image>("BlackScreen").color.a);
        Do("wait 1.2");
        Assert.Equal(0f, Get<Image>("BlackScreen").color.a);
    }
}
