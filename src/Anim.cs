/*
 * Holds animation-related names as static strings so callers share one spelling. The fields are
 * writable, so reassigning one changes it for every reader.
 */
using UnityEngine;

public class Anim  {
	/// <summary>
	/// Speed is the only entry here without the Do prefix.
	/// </summary>
	public static string Speed = "Speed";
	public static string DoCai = "DoCai";
	public static string DoPick = "DoPick";
    public static string DoSwim = "DoSwim";
    public static string DoSleep = "DoSleep";
    public static string DoSit = "DoSit";
    public static string DoFly = "DoFly";
    public static string DoDie = "DoDie";
    public static string DoShoot = "DoShoot";
    public static string DoShooting = "DoShooting";
    public static string DoDrink = "DoDrink";
}
