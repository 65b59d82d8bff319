// Stand-in for the Apsalar analytics plugin, which can't be had here: each event is printed.
using UnityEngine;

public class ApsalarPlugin
{
    public void InitializeApsalar() { EnginePlayer.Event("analytics started"); }
    public void SetApsalarEvent(string name) { EnginePlayer.Event("analytics event: " + name); }
    public void SetApsalarEvent(string name, string key, double value) { EnginePlayer.Event("analytics event: " + name + " " + key + "=" + value); }
}
