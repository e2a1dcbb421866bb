/*
 * Keeps one shared, writable float time value per animal kind.
 */
using UnityEngine;

public class AnimalRetTime {
    public static float FrogTime = 10;
    public static float TuziTime = 30;
    public static float SijiaosheTime = 15;

    public static float PangxieTime = 20;
}
