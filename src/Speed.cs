/*
 * Shared, writable speed values for people, animals and thrown objects, read through static
 * fields.
 */
using UnityEngine;

public class Speed  {
    /// <summary>
    /// The people speeds step down from 2 through 1.8, 1.4 and 1 to 0.5 at VerySlow.
    /// </summary>
    public static float PeopleSpeedMax = 2f;
    public static float PeopleSpeed = 1.8f;
    public static float PeopleSpeedMin = 1.4f;
    public static float PeopleSpeedSlow = 1f;
    public static float PeopleSpeedVerySlow = 0.5f;

    public static float BirdSpeed = 8.0f;
    public static float FrogSpeed = 1.5f;
    public static float TuziSpeed = 2.2f;
    public static float SijiaosheSpeed = 1.4f;
    public static float wolfSpeed = 1.0f;
    public static float FishSpeed = 1.4f;
    /// <summary>
    /// At 4, only BirdSpeed, at 8, is higher.
    /// </summary>
    public static float StoneSpeed = 4f;
    public static float PangxieSpeed = 1.1f;
    public static float YezixieSpeed = 1.3f;

    public static float DaeyuSpeed = 0.9f;
    public static float YeyaSpeed = 0.5f;
}
