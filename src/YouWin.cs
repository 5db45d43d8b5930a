using System;
using UnityEngine;

/// <summary>
/// The match-won screen. win tells the world cup, on its next load, to go on to the next match.
/// </summary>
[Serializable]
public class YouWin : MonoBehaviour
{
    [NonSerialized]
    public static bool win;

    public virtual void Start()
    {
        win = true;
    }

    public virtual void Update()
    {
    }
}
