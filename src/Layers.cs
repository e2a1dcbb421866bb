/*
 * Holds layer names as writable static strings. Several of them also appear in Tags.
 */
using UnityEngine;

public class Layers  {
    public static string Water = "Water";
    public static string Tree = "Tree";
    public static string Button = "Button";
    public static string Frog = "Frog";
    public static string Floor = "Floor";
    public static string DropThing = "DropThing";
    public static string ThrowStone = "ThrowStone";

}
