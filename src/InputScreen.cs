using UnityEngine;

public class InputScreen
{
    /// <summary>
    /// True on the frame of a screen press.
    /// </summary>
    public bool OnDown { get { return Input.GetMouseButtonDown(0); } }
}
