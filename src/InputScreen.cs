/*
 * Reports whether the primary mouse button went down this frame.
 */
using UnityEngine;

public class InputScreen
{
    public bool OnDown { get { return Input.GetMouseButtonDown(0); } }
}
