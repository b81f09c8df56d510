// The game's own: the ratio of the screen width to the 1920-wide layout that the UI panels are made for.
using UnityEngine;

public static class Scale
{
    public static float x { get { return Screen.width / 1920f; } }
}
