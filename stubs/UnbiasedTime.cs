// Stand-in for the UnbiasedTime plugin, not its own code: the plugin's clock resists changes to the
// device's time; this one reads the machine's clock.
using System;

public class UnbiasedTime
{
    public static readonly UnbiasedTime Instance = new UnbiasedTime();

    public DateTime Now()
    {
        return DateTime.Now;
    }
}
