using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Drives the example's own levels with its input commands, as a player would.</summary>
static class Session
{
    public static void Start()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        Program.Start();
    }

    public static List<string> Run(params string[] commands)
    {
        return commands.SelectMany(Program.Command).ToList();
    }

    public static bool Shows(string text)
    {
        return Program.Command("screen").Any(line => line.Contains(text));
    }

    /// <summary>From the banner, through the title, to the main menu with its buttons in place.</summary>
    public static void ToMenu()
    {
        Start();
        Run("wait 0.5", "tap 970 50", "wait 1", "tap 500 500", "wait 1");
    }

    /// <summary>Play pressed and the countdown over; calm holds back the black boxes.</summary>
    public static void ToPlay(bool calm = true)
    {
        ToMenu();
        Run("tap 500 160", "wait 1");
        if (calm) BoxesGame.fGenerateBoxStartTimeValue = -1000;
        Run("wait 5");
    }

    public static GameBoxesManager Manager
    {
        get { return GameObject.FindGameObjectWithTag("GameBoxesManager").GetComponent<GameBoxesManager>(); }
    }

    public static GameObject WhiteBoxObject { get { return GameObject.Find("WhiteBox"); } }

    public static GameObject Spawn(GameBoxesManager.BoxType type)
    {
        Manager.GenerateGameBox(type);
        return (GameObject)BoxesGame.alBoxes[BoxesGame.alBoxes.Count - 1];
    }

    /// <summary>A new box of that colour put onto the white box.</summary>
    public static GameObject Hit(GameBoxesManager.BoxType type)
    {
        GameObject box = Spawn(type);
        box.transform.position = WhiteBoxObject.transform.position;
        Run("wait 0.05");
        return box;
    }
}
