/// <summary>
/// What a MovingObject is: a track segment that recycles itself, or a pickup inside one.
/// </summary>
public enum ObjectType
{
    Background,
    Coin,
    PowerUp
} //end
