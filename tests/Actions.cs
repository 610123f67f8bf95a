/*
 * Each test opens a screen with run and the given input lines, optionally types more with type,
 * then checks the printed lines, which objects show, the names of their textures and texts, and
 * saved PlayerPrefs values. The tests cover the menu's buttons and shop, the level picker's pages
 * and slots, and the game's pause window, with PlayerPrefs set beforehand where a test needs a
 * saved count. Counts of printed lines check that an action happens exactly once.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each thing the game does, from the menu and the shop through the picker to the game.
public class Actions : Play
{
    /// <summary>
    /// Each case ends on a load line. The loading object prints as its name and texture name, both
    /// loading, so finding that text in the output checks that the loading window showed.
    /// </summary>
    [Theory]
    [InlineData("menu", "highyway", "click select_car")]
    [InlineData("menu", "highyway", "click play", "click highway_envirnment")]
    [InlineData("menu", "city demo", "click play", "click city_envirnment")]
    [InlineData("menu", "Level 9", "click Start")]
    [InlineData("picker", "Mainmenu", "click Back_Mainmenu")]
    public void scene_buttons_show_loading_mark_the_press_and_load(string screen, string level, params string[] lines)
    {
        var printed = run(screen, lines);
        // The search starts at the load line, so a loading line printed earlier would not count.
        var load = printed.IndexOf("load level " + level);
        Assert.True(load >= 0);
        Assert.Contains("  loading loading", printed.Substring(load));
        // The press stays pending in the game; the menu's Start clears it when the menu opens.
        Assert.Equal(level != "Mainmenu", Menu.is_btn_press);
    }

    [Fact]
    public void select_scene_and_back_swap_the_panels()
    {
        // The play button's Select_scene hides the select_cars panel, and with it the cars, then
        // shows the select_scene panel's buttons.
        run("menu", "click play");
        Assert.False(shows("car1"));
        Assert.True(shows("city_envirnment"));
        type("click Back_selectlevel");
        Assert.True(shows("car1"));
        Assert.False(shows("city_envirnment"));
    }

    [Fact]
    public void rate_opens_the_store_page_and_more_and_facebook_the_developers()
    {
        // The URLs come back in click order, so urls[0] belongs to Rate and urls[1] and urls[2] to
        // More and Facebook.
        var urls = run("menu", "click Rate", "click More", "click Facebook").Split('\n').Where(l => l.StartsWith("open url ")).ToArray();
        Assert.Equal(3, urls.Length);
        Assert.Contains("/store/apps/details?id=", urls[0]);
        Assert.Contains("/store/apps/developer?id=", urls[1]);
        // More and Facebook open the same developer page.
        Assert.Equal(urls[1], urls[2]);
    }

    [Fact]
    public void share_messages_the_share_object()
    {
        // A single click must reach the ad_sharedata object exactly once.
        Assert.Equal(1, count(run("menu", "click Share"), "share asked"));
    }

    [Theory]
    [InlineData("menu", "key escape")]
    [InlineData("game", "click Pause", "key escape")]
    public void escape_quits_once(string screen, params string[] lines)
    {
        // The game case pauses first, then presses escape with the pause window showing.
        var printed = run(screen, lines);
        Assert.Equal(1, count(printed, "quit"));
        Assert.DoesNotContain("load level", printed);
    }

    [Theory]
    [InlineData("menu", "Rate")]
    [InlineData("menu", "Next")]
    [InlineData("menu", "buy", "click Next")]
    [InlineData("picker", "Back")]
    [InlineData("picker", "level1")]
    [InlineData("game", "Pause")]
    public void buttons_show_selected_while_touched_or_hovered(string screen, string name, params string[] lines)
    {
        // Sound is switched on first so that pressing the button prints "sound click", which is
        // the AudioSource line for the shared click clip.
        PlayerPrefs.SetInt("sound", 1);
        run(screen, lines);
        Assert.Contains("sound click", type("touch " + name));
        Assert.Equal("selected", texture(name));
        // Released off the button: it is restored and nothing else happens.
        Assert.All(type("lift off").Split('\n').Where(l => l != ""), l => Assert.StartsWith("  ", l));
        Assert.Equal("normal", texture(name));
        type("hover " + name);
        Assert.Equal("selected", texture(name));
        type("leave " + name);
        Assert.Equal("normal", texture(name));
    }

    [Fact]
    public void menu_buttons_lift_to_z_6_after_one_and_a_half_seconds()
    {
        // Counted from the Start frame, the 10 frames of wait 1.25 reach 1.25 seconds, still short
        // of 1.5; the 2 frames of wait 0.25 reach 1.5 seconds.
        run("menu", "wait 1.25");
        Assert.Equal(0, Program.find("Rate").transform.position.z);
        type("wait 0.25");
        Assert.Equal(6, Program.find("Rate").transform.position.z);
        Assert.Equal(6, Program.find("sound").transform.position.z);
    }

    [Fact]
    public void sound_starts_on_and_a_click_flips_it()
    {
        run("menu");
        // The sound key holds 1 when sound is on and 0 when off, and each click swaps the texture
        // to match.
        Assert.Equal("sound_on", texture("sound"));
        type("click sound");
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Equal("sound_off", texture("sound"));
        Assert.Contains("sound click", type("click sound"));
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal("sound_on", texture("sound"));
    }

    [Fact]
    public void arrows_step_through_the_cars()
    {
        // 700 coins are shown as the coins text. Car 2 costs 500, so it can be bought but is still
        // locked here.
        PlayerPrefs.SetInt("TotalCoins", 700);
        run("menu");
        Assert.Equal("700", text("coins"));
        Assert.True(shows("play"));
        Assert.False(shows("lock"));
        type("click Next");
        Assert.True(shows("car2"));
        Assert.False(shows("car1"));
        Assert.Equal("car2_info", texture("car_info"));
        Assert.Equal("car2_price", texture("price"));
        Assert.True(shows("lock") && shows("buy") && shows("Back"));
        Assert.False(shows("play"));
        // The shown car is saved by its index, so car2 is 1 and car1 is 0.
        Assert.Equal(1, PlayerPrefs.GetInt("currentcar"));
        type("click Back");
        Assert.True(shows("car1") && shows("play"));
        Assert.False(shows("Back"));
        Assert.Equal(0, PlayerPrefs.GetInt("currentcar"));
    }

    [Fact]
    public void buying_takes_the_price_and_leaves_the_other_cars_on_sale()
    {
        // 500 coins exactly pays car 2's price from the menu's price array, leaving 0. The saved
        // key is_car_buyed1 is named by the car's index.
        PlayerPrefs.SetInt("TotalCoins", 500);
        run("menu", "click Next", "click buy");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("is_car_buyed1"));
        Assert.Equal(1, PlayerPrefs.GetInt("currentcar"));
        Assert.Equal("0", text("coins"));
        Assert.Equal("bought", texture("price"));
        Assert.True(shows("play"));
        Assert.False(shows("buy") || shows("lock"));
        // Car 3 has not been bought, so it is still locked and for sale.
        type("click Next");
        Assert.True(shows("buy") && shows("lock"));
    }

    [Theory]
    [InlineData("menu")]
    [InlineData("picker")]
    public void android_escape_in_the_shop_or_picker_loads_the_menu_once(string screen)
    {
        Application.platform = RuntimePlatform.Android;
        // mainmenu maps to the menu screen, and the line must appear once.
        Assert.Equal(1, count(run(screen, "key escape"), "load level mainmenu"));
    }

    [Fact]
    public void the_shown_car_turns_30_degrees_a_second()
    {
        // One second is 8 frames of 0.125 seconds, which turns the car 30 degrees about y; the
        // check allows 3 decimal places.
        run("menu");
        var y = Program.find("car1").transform.eulerAngles.y;
        type("wait 1");
        Assert.Equal(y + 30, Program.find("car1").transform.eulerAngles.y, 3);
    }

    [Fact]
    public void pages_show_numbers_stars_and_locks_by_the_saved_count()
    {
        // On a first run only level 1 is open.
        run("picker");
        Assert.False(shows("level1_lock"));
        Assert.True(shows("level2_lock"));
        PlayerPrefs.SetInt("Total_unlock_levels", 20);
        PlayerPrefs.SetInt("LevelStars18", 3);
        // The wait lets the 0.5 second slide-in finish before Next is pressed. Page 2 holds levels
        // 17 to 32: slot 1 is 17, slot 2 is 18 with its 3 stars, slot 4 is level 20 and open, slot
        // 5 is level 21 and locked with no number shown.
        run("picker", "wait 0.5", "click Next");
        Assert.Equal("page2", texture("page"));
        Assert.Equal("17", text("level1_no"));
        Assert.Equal("stars3", texture("level2_stars"));
        Assert.False(shows("level4_lock"));
        Assert.True(shows("level5_lock"));
        Assert.False(shows("level5_no"));
        type("click Back");
        Assert.Equal("page1", texture("page"));
        Assert.Equal("1", text("level1_no"));
    }

    [Fact]
    public void the_picker_slides_in_and_goes_idle()
    {
        // Right after the picker opens, the 0.5 second slide-in clip is still playing; the 4
        // frames of wait 0.5 end it.
        run("picker");
        var next = Program.find("Next").GetComponent<arrow>();
        Assert.Equal(Animation_status.l_animation_in, next.animation_Status);
        Assert.True(Program.find("level_window").GetComponent<Animation>().IsPlaying("selection_l_in"));
        // Refilled: a locked slot's number is cleared.
        Assert.Equal("", text("level2_no"));
        type("wait 0.5");
        Assert.Equal(Animation_status.idle, next.animation_Status);
    }

    [Fact]
    public void an_unlocked_slot_loads_its_level()
    {
        // First run: level 1 is open even though the slots start before the arrows save the count.
        Assert.Equal(1, count(run("picker", "click level1"), "load level final 26"));
        PlayerPrefs.SetInt("Total_unlock_levels", 20);
        // On page 2, slot 3 is level 19, which becomes the saved level_no. The level loads once
        // and the game screen opens.
        var printed = run("picker", "wait 0.5", "click Next", "click level3");
        Assert.Equal(19, levelno.level_no);
        Assert.Contains("  loading loading", printed);
        Assert.Equal(1, count(printed, "load level final 26"));
        Assert.Contains("screen game", printed);
    }

    [Fact]
    public void pause_stops_time_and_resume_runs_it()
    {
        // Pause and Fire sit under the play window, and the other pause buttons under the pause
        // window, so pausing swaps which of them show.
        run("game", "click Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.False(shows("Fire"));
        Assert.True(shows("Resume"));
        type("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(shows("Fire"));
        Assert.False(shows("Resume"));
    }

    [Theory]
    [InlineData("Mainmenu", "load level 0", "screen menu")]
    [InlineData("Replay", "load level Level 9", "screen game")]
    public void leaving_the_game_runs_time_again(string name, string load, string screen)
    {
        // Mainmenu loads level 0, which maps to the menu screen, and Replay loads Level 9, which
        // maps to the game screen. Either way the time scale must be back to 1 afterwards.
        var printed = run("game", "click Pause", "click " + name);
        Assert.Equal(1, count(printed, load));
        Assert.Equal(1, count(printed, screen));
        Assert.Equal(1, Time.timeScale);
    }

    // The saved count is raised past the picked level, and never lowered.
    [Theory]
    [InlineData(3, 4)]
    [InlineData(7, 7)]
    public void next_unlocks_the_level_after_the_picked_one(int saved, int after)
    {
        // On page 1, slot level3 is level 3, so the count becomes at least 4. After Next the menu
        // loads by index 0.
        PlayerPrefs.SetInt("Total_unlock_levels", saved);
        var printed = run("picker", "click level3", "click Pause", "click Next");
        Assert.Equal(after, PlayerPrefs.GetInt("Total_unlock_levels"));
        Assert.Equal(1, count(printed, "load level 0"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void fire_spawns_the_ball_above_and_ahead_of_the_start()
    {
        // Only the clone is in the scene, because the Ball template was kept out of the scene's
        // objects.
        Assert.Equal(1, count(run("game", "click Fire"), "spawn Ball(Clone) at (2, 6, 18)"));
        Assert.True(shows("Ball(Clone)"));
    }
}
