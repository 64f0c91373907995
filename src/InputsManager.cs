/*
 * Holds the screen input reader under a singleton.
 */
using UnityEngine;

public class InputsManager : MonoBehaviour
{
    public static InputsManager Instance;

    public InputScreen InputScreen0 = new InputScreen();

    void Awake()
    {
        Instance = this;
    }
}
