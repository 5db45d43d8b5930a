/*
 * Pressing this menu object plays the click sound through its AudioSource, and releasing over it
 * loads the SceneSelection scene.
 */
using System;
using UnityEngine;

[Serializable]
public class Play : MonoBehaviour
{
    public GUITexture play;

    public Texture2D[] play_tex;

    public AudioClip click;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseUp() =>
        Application.LoadLevel("SceneSelection");

    public virtual void OnMouseDown() =>
        GetComponent<AudioSource>().PlayOneShot(click);
}
