using UnityEngine;

/// <summary>
/// Plain data holder pairing a price with a description text.
/// </summary>
public class PlayerBonus {

    public int Price;

    public string Description;
}
