using UnityEngine;

/// <summary>
/// Shows or hides the in-game console.
/// </summary>
public class ConsoleToggler : MonoBehaviour {
    public static ConsoleToggler instance;
    public GameObject console;

    void Awake()
    {
        instance = this;
    }

    public void ToggleConsole()
    {
        console.SetActive(!console.activeSelf);
    }
}
