// Stand-in for the device's vibrator: prints each pulse.
using System;

public static class Vibration
{
    public static void Vibrate(long milliseconds) => Console.WriteLine($"Vibrate {milliseconds} ms");
}
