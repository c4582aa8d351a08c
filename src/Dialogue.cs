/*
 * Serializable data for one conversation: speaker names paired with sentences by their index.
 */
using UnityEngine;

[System.Serializable]
public class Dialogue
{
    public string[] names;

    [TextArea(3, 10)]
    public string[] sentences;
}
