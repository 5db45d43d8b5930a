// The start: does the host's part of Unity's player. Loads the first scene (MainMenu, or the one
// named as the argument), then reads one command a line from standard input:
//   load SCENE | click METHOD [ARG] | choose ITEM | key NAME | tap X Y | ball RUNS | frames N | show
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Scenes.Register();
Application.LoadLevel(args.Length > 0 ? args[0] : "MainMenu");
Host.Frame();
string line;
while (!Host.Quitting && (line = Console.ReadLine()) != null)
{
    string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (word.Length == 0) continue;
    Console.WriteLine("> " + line.Trim());
    switch (word[0])
    {
        case "load":
            Application.LoadLevel(word[1]);
            Host.Frame();
            break;
        case "click":
            if (!Host.Click(word[1], word.Length > 2 ? word[2] : null)) Console.WriteLine("no script has " + word[1]);
            break;
        case "choose":
            UIPopupList popup = Host.Objects.Where(o => o.activeSelf).Select(o => o.GetComponent<UIPopupList>()).FirstOrDefault(p => p);
            if (popup) popup.value = word[1];
            else Console.WriteLine("no popup list in this scene");
            break;
        case "key":
            Host.Key(Enum.Parse<KeyCode>(word[1]));
            break;
        case "tap":
            Host.Tap(float.Parse(word[1]), float.Parse(word[2]));
            break;
        case "ball":
            if (!Scenes.Ball(int.Parse(word[1]))) Console.WriteLine("no batting in this scene");
            break;
        case "frames":
            Host.Frames(int.Parse(word[1]));
            break;
        case "show":
            Show();
            break;
        default:
            Console.WriteLine("commands: load SCENE, click METHOD [ARG], choose ITEM, key NAME, tap X Y, ball RUNS, frames N, show");
            break;
    }
}
PlayerPrefs.Save();

// Every active text, picture, button and popup list, with its object's name.
static void Show()
{
    foreach (GameObject o in Host.Objects.Where(o => o.activeSelf))
    {
        string text = o.GetComponent<Text>()?.text ?? o.GetComponent<TextMesh>()?.text ?? o.GetComponent<GUIText>()?.text ?? o.GetComponent<UILabel>()?.text;
        Texture2D picture = o.GetComponent<RawImage>()?.texture ?? o.GetComponent<GUITexture>()?.texture
            ?? o.GetComponent<Image>()?.sprite?.texture ?? o.GetComponent<Renderer>()?.material.mainTexture;
        if (text != null) Console.WriteLine("  " + o.name + ": " + text.Replace("\n", " / "));
        if (picture != null) Console.WriteLine("  " + o.name + " shows " + picture.name);
        if (o.GetComponent<Button>()) Console.WriteLine("  " + o.name + " [button]");
        if (o.GetComponent<UIPopupList>()) Console.WriteLine("  " + o.name + " [popup list]: " + o.GetComponent<UIPopupList>().value);
        if (Scenes.Hidden.Contains(o)) Console.WriteLine("  " + o.name + " is shown");
    }
}
