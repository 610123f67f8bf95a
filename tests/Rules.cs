/*
 * Each test drives the example's screens through Play's run and type helpers, starting from a
 * fresh first run, and reads the printed engine calls, saved prefs and GUI textures or texts to
 * check the guards: a pending press, Android touch input, saved sound, car and page bounds, coin
 * price and locked levels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and branches that those actions rest on.
public class Rules : Play
{
    [Fact]
    public void a_pending_press_blocks_mouse_presses_and_the_escape_quit()
    {
        run("menu");
        // Set directly, the static flag makes the menu behave as if a press were still pending;
        // Play's constructor clears it again.
        Menu.is_btn_press = true;
        var printed = type("click Start", "key escape");
        Assert.DoesNotContain("load level", printed);
        Assert.DoesNotContain("quit", printed);
    }

    // The engine raises mouse calls from touches too, so a tap must act once; levelno acts only by them.
    [Fact]
    public void android_takes_touch_and_skips_the_mouse_handlers()
    {
        Application.platform = RuntimePlatform.Android;
        run("menu");
        // On Android, hover and click do nothing, so no url opens and Rate keeps its normal
        // texture.
        Assert.DoesNotContain("open url", type("hover Rate", "click Rate"));
        Assert.Equal("normal", texture("Rate"));
        Assert.Single(type("touch Rate", "lift Rate").Split('\n'), l => l.StartsWith("open url "));
        var printed = run("picker", "touch level1", "lift level1");
        Assert.Equal(1, count(printed, "load level final 26"));
        Assert.DoesNotContain("spawn", printed);
    }

    [Fact]
    public void saved_sound_off_stays_off_until_a_tap_turns_it_on()
    {
        Application.platform = RuntimePlatform.Android;
        PlayerPrefs.SetInt("sound", 0);
        run("menu");
        Assert.Equal("sound_off", texture("sound"));
        Assert.Contains("sound click", type("touch sound"));
        type("lift sound");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal("sound_on", texture("sound"));
    }

    [Fact]
    public void car_and_page_steps_stop_at_both_ends()
    {
        run("menu");
        Assert.Contains("Back does not show", type("click Back"));
        type("click Next", "click Next");
        Assert.True(shows("car3"));
        Assert.Contains("Next does not show", type("click Next"));
        // With 80 levels unlocked, the picker can reach its fifth page.
        PlayerPrefs.SetInt("Total_unlock_levels", 80);
        run("picker", "wait 0.5", "click Back");
        Assert.Equal("1", text("level1_no"));
        // Page5's first level is 65, which fits 16 levels per page: (5 - 1) * 16 + 1 = 65.
        type("click Next", "click Next", "click Next", "click Next", "click Next");
        Assert.Equal("page5", texture("page"));
        Assert.Equal("65", text("level1_no"));
    }

    [Fact]
    public void one_coin_short_of_the_price_buys_nothing()
    {
        PlayerPrefs.SetInt("TotalCoins", 499);
        // Next moves to the second car, whose buy button then fails.
        run("menu", "click Next", "click buy");
        Assert.Equal(499, PlayerPrefs.GetInt("TotalCoins"));
        Assert.False(PlayerPrefs.HasKey("is_car_buyed1"));
        Assert.Equal("499", text("coins"));
        Assert.True(shows("buy") && shows("lock"));
    }

    [Fact]
    public void a_locked_level_is_ignored()
    {
        var printed = run("picker", "click level2");
        Assert.DoesNotContain("load level", printed);
        Assert.False(shows("loading"));
    }
}
