/*
 * Declares a bonus type enum whose only member is Undefined, and an Init with an empty body.
 */
using SimpleJSON;
using UnityEngine;

public enum PlayerBonusType
{
    Undefined,
}

public class PlayerBonusConfig
{
    public void Init()
    {
    }
}
