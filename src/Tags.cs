/*
 * Holds tag names as writable static strings. Several values match entries in Layers, but the two
 * classes are separate fields.
 */
using UnityEngine;

public class Tags {
    /// <summary>
    /// Each value equals its field name, so a reassignment makes the two differ.
    /// </summary>
    public static string Player = "Player";
    public static string Tree = "Tree";
    public static string Frog = "Frog";
    public static string Wolf = "Wolf";
    public static string Tuzi = "Tuzi";
    public static string Sijiaoshe = "Sijiaoshe";
    public static string Bird = "Bird";
    public static string Fish = "Fish";
    public static string DaEyu = "DaEyu";
    public static string Yeya = "Yeya";
    public static string Floor = "Floor";
    public static string DropThing = "DropThing";
    public static string ThrowStone = "ThrowStone";
    public static string ThrowZuzi = "ThrowZuzi";
    public static string ThrowArrow = "ThrowArrow";

    /// <summary>
    /// Changing this value does not change Layers.Water.
    /// </summary>
    public static string Water = "Water";
}
