/*
 * On start, sets the textures of the head, feet, thighs and body to the kit chosen from
 * WorldCupLogic.playerNum.
 */
using System;
using UnityEngine;

[Serializable]
public class UniformCotroller_ : MonoBehaviour
{
    public Texture2D[] headArr;

    public Texture2D[] bodyArr;

    public Texture2D[] RFootArr;

    public Texture2D[] LFootArr;

    public Texture2D[] RThighArr;

    public Texture2D[] LThighArr;

    public GameObject head;

    public GameObject RFoot;

    public GameObject LFoot;

    public GameObject RThigh;

    public GameObject LThigh;

    public GameObject RUpperArm;

    public GameObject LUpperArm;

    public GameObject body;

    public virtual void Start()
    {
        int i = WorldCupLogic.playerNum;
        // Indices 0 and 1 are swapped, so player 0 wears set 1 and player 1 wears set 0; any other
        // index maps to itself. Every texture array therefore needs an entry at that index.
        if (i == 0)
            i = 1;
        else if (i == 1) i = 0;
        // Each pass writes the same textures, so looping headArr.Length times gives the same
        // result as one pass. The arm objects are not set here.
        for (int x = 0; x < headArr.Length; x++)
        {
            head.gameObject.GetComponent<Renderer>().material.mainTexture =
                headArr[i];
            RFoot.gameObject.GetComponent<Renderer>().material.mainTexture =
                RFootArr[i];
            LFoot.gameObject.GetComponent<Renderer>().material.mainTexture =
                LFootArr[i];
            RThigh.gameObject.GetComponent<Renderer>().material.mainTexture =
                RThighArr[i];
            LThigh.gameObject.GetComponent<Renderer>().material.mainTexture =
                LThighArr[i];
            body.gameObject.GetComponent<Renderer>().material.mainTexture =
                bodyArr[i];
        }
    }

    public virtual void Update()
    {
    }
}
