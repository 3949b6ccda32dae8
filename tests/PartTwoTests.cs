/*
 * These tests play the second part of GameScene by moving Camera2 into and out of zones and
 * holding E. They check hint text, tags, active flags, animator speeds and how many times clips
 * have played. xUnit builds a new instance for each test, so this constructor sets up the same
 * starting state every time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// GameScene's second part: InteractScript2 on the second player, through to the credits.
public class PartTwoTests : Play
{
    public PartTwoTests()
    {
        // The waits and a short hold on Tag15 from the first camera bring play to where part two
        // begins.
        Load("GameScene");
        Do("wait 4.1");
        Hold("Camera", "Tag15", "0.2");
        Do("wait 1.2");
    }

    [Fact]
    public void Part_two_runs_from_the_milk_to_the_credits()
    {
        var hint = Get<Text>("Hint");
        Do("enter Camera2 Part2Tag1", "wait 0.2");
        // The arguments to StartsWith are in this order so that the text still being typed only
        // has to be a prefix of "Second hint 1".
        Assert.StartsWith(hint.text, "Second hint 1");
        Do("key E down", "wait 2.1", "key E up");
        Assert.Equal(1, Get<AudioSource>("Camera2").played["milk"]);
        Assert.Equal("Tag2", Engine.Find("Part2Object4").tag);
        Active(true, "Part2Object1");
        Active(false, "Part2Tag1", "Part2Object0", "Part2Object2");
        Do("wait 1");
        Assert.Equal("Second hint 2", hint.text);

        // Hold enters the zone, holds E for 2.1 seconds, releases it and leaves. After that, Tag2
        // has moved from Part2Object4 to Part2Tag3.
        Hold("Camera2", "Part2Tag3", "2.1");
        Assert.True(Get<PlayerScript>("Player2").cantMove);
        Assert.Equal(0f, Get<Animator>("Part2Object5").speed);
        Assert.Equal("Tag2", Engine.Find("Part2Tag3").tag);
        Assert.Equal("Untagged", Engine.Find("Part2Object4").tag);

        Do("enter Camera2 Part2Tag7", "wait 1");
        Active(true, "Part2Object15");
        Do("enter Camera2 Part2Tag8", "wait 2.1");
        Active(false, "Part2Object15", "Part2Object4");

        Do("enter Camera2 Part2Tag15", "wait 0.2");
        Assert.Equal(1f, Get<Animator>("Part2Object5").speed);
        Assert.Equal(1, Get<AudioSource>("Part2Object5").played["no clip"]);
        Active(true, "Part2Object6");
        Assert.False(Get<AudioListener>("Camera2").enabled);
        Do("wait 2");
        Active(true, "Part2Object7");
        // The waits of 0.2, 2 and 0.96 seconds leave GameScene loaded 3.16 seconds after entering
        // Part2Tag15. The credits must follow by 3.2 seconds.
        Do("wait 0.96");
        Assert.Equal("GameScene", Engine.scene);
        Do("wait 0.04");
        Assert.Equal("Credits", Engine.scene);
    }

    [Fact]
    public void Narration_of_a_zone_left_between_two_letters_stops_typing()
    {
        var hint = Get<Text>("Hint");
        // Part2Tag1 is left while its hint is still typing, and Part2Tag3 is entered in the same
        // step.
        Do("enter Camera2 Part2Tag1", "wait 0.2", "exit Camera2 Part2Tag1", "enter Camera2 Part2Tag3");
        int shown = 0;
        // The loop's increment records the text length after each 0.02 second frame, so any frame
        // that shortens the hint fails the test. The loop covers one second in total.
        for (int frame = 0; frame < 50; frame++, shown = hint.text.Length)
        {
            Do("wait 0.02");
            Assert.True(hint.text.Length >= shown, $"\"{hint.text}\" went back");
        }
        Assert.Equal("Second hint 3", hint.text);
    }

    [Fact]
    public void Part_two_jumpscare_waits_for_Tag8_and_leaving_it_rearms_the_wait()
    {
        // Leaving Tag8 and waiting 3 seconds must keep Part2Object15 stopped. Entering Tag8 again
        // must start it within one frame.
        Do("enter Camera2 Part2Tag8", "exit Camera2 Part2Tag8", "enter Camera2 Part2Tag7", "wait 3");
        Assert.Equal(0f, Get<Animator>("Part2Object15").speed);
        Active(true, "Part2Object15", "Part2Object4");
        Do("enter Camera2 Part2Tag8", "wait 0.02");
        Assert.Equal(1f, Get<Animator>("Part2Object15").speed);
    }
}
