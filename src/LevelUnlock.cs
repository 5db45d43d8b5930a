/*
 * Shows a lock image over each level above the highest unlocked index stored in PlayerPrefs, and
 * loads the challenge scene with the chosen level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUnlock : MonoBehaviour {

    public static int level = 0;
    public GUITexture[] levelArray;
    public Texture2D[] levelArray_tex;
    public Texture2D locked;
    public Image[] imageArrayLock;
    public Button[] buttonArray;
	void Start () {
        
        // Clears any previously chosen level each time the selection screen starts.
        PlayerPrefs.SetInt("level", 0);
        level = 0;
        for (int i = 0; i < imageArrayLock.Length; i++)
        {
            // GetInt returns 0 when "unlock" is missing, so level 0 is always open: with no key
            // and four images, indices 1 to 3 stay locked.
            if (i <= PlayerPrefs.GetInt("unlock"))
            {
                Debug.Log("unlock: " + i);

                imageArrayLock[i].gameObject.SetActive(false);
            }
            else
            {
                imageArrayLock[i].gameObject.SetActive(true);
            }
        }
  
    }
   
    public void ButtonClicked(int i)
    {
        // Only the levels that Start shows unlocked load. With unlock=2, indices 0 to 2 load.
        if (i <= PlayerPrefs.GetInt("unlock"))
        {
            PlayerPrefs.SetInt("level", i);
            Application.LoadLevel("ChallengeMode");

        }
    }

    void Update () {
        for (int i = 0; i < levelArray.Length; i++)
        {
        }
        
    }
}
