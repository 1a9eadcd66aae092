// Scene 2, the level.
using UnityEngine;

public static partial class Scenes
{
    static void Level()
    {
    }
}
