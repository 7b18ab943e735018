/// <summary>
/// In the order of MovingObject.powers. GameData keeps levels for the first five.
/// </summary>
public enum PowerUp
{
    Immune,
    Magnets,
    Cloud,
    DoubleJump,
    DoubleCoins,
    Box,
    Coins
} //end
