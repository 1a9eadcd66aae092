using SimpleJSON;
using UnityEngine;

/// <summary>
/// Has no loading logic; Init does nothing.
/// </summary>
public class PlayerBonusConfig
{
    public void Init()
    {
    }
}
