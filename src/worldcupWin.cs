/*
 * On start, sets the title to the player's country name followed by " are now World Champions".
 */
using System;
using UnityEngine;

[Serializable]
public class worldcupWin : MonoBehaviour
{
    public TextMesh title;

    public virtual void Start()
    {
        title.text = WorldCupLogic.countries[WorldCupLogic.playerNum] + " are now World Champions";
    }

    public virtual void Update()
    {
    }
}
