/*
 * Loads a text resource and returns its lines.
 */
using UnityEngine;
using System;

public class GameDataFileUtil : MonoBehaviour
{
    public static string[] ReadPlaceDataFile(string src)
    {
        TextAsset ta = Resources.Load(src) as TextAsset;
        // Splits on each newline character, so a two-character NewLine gives empty entries between
        // lines.
        return ta.text.Split(Environment.NewLine.ToCharArray());
    }
}
