using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Goes through the example's screens. Saved prefs and the scripts' static fields live on between screens,
// as in the engine, so each test starts from a first run on the desktop and sets its own.
public class Play
{
    StringWriter output = new StringWriter();

    public Play()
    {
        PlayerPrefs.ints.Clear();
        Engine.output = output;
        Engine.quit = false;
        Application.platform = RuntimePlatform.LinuxPlayer;
        Time.timeScale = 1;
        Menu.is_btn_press = false;
        arrow.portion_no = 0;
        levelno.level_no = 0;
    }

    // Opens the screen and types the lines; gives back what the lines printed.
    protected string run(string screen, params string[] lines)
    {
        Program.open(screen);
        return type(lines);
    }

    protected string type(params string[] lines)
    {
        int from = output.GetStringBuilder().Length;
        foreach (var line in lines) Program.input(line);
        return output.ToString().Substring(from);
    }

    protected static int count(string printed, string line)
    {
        return printed.Split('\n').Count(l => l.TrimEnd() == line);
    }

    protected static string texture(string name)
    {
        return Program.find(name).GetComponent<GUITexture>().texture.name;
    }

    protected static string text(string name)
    {
        return Program.find(name).GetComponent<GUIText>().text;
    }

    protected static bool shows(string name)
    {
        return Program.shows(Program.find(name));
    }
}
