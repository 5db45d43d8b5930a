/*
 * Runs the player's shooting input. Each left click turns the mouse position into a world point,
 * fires a shot if bullets remain, adds 100 to a static score and saves the high score under
 * "highScore" plus num. ShootAnim is started in the click frame and runs straight to its first
 * yield. It checks the 2D collider under the cursor for the Enemy tag, counts hits and shots,
 * works out accuracy, flashes the gun texture and starts ReloadAnim when the magazine empties.
 * While the button is held, the object follows the mouse.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Move1 : MonoBehaviour
{
    public float speed;

    public float rotationSpeed;

    private Vector3 pos;

    private Quaternion qTo;

    public bool down;

    public float yThreshold;

    public bool bounry;

    public Texture2D shootGun;

    public Texture2D gun;

    public GUITexture playerGun;

    public AudioClip shootSound;

    public AudioClip reloadSound;

    /// <summary>
    /// Rounds left in the magazine: 15 from the constructor, and -1 while ReloadAnim runs, so the
    /// bullets &gt; 0 check in Update blocks shooting during the animation.
    /// </summary>
    public int bullets;

    public Texture2D[] reload;

    public Animator animator;

    public GUIText scoreText;

    /// <summary>
    /// Static, so every Move1 shares one running score and it survives scene loads; nothing here
    /// resets it.
    /// </summary>
    [NonSerialized]
    public static int score;

    private int highScore;

    public GUIText bulletText;

    public GUIText highScoreText;

    /// <summary>
    /// Counts shots that hit an Enemy-tagged collider; counter counts every shot fired.
    /// </summary>
    public int shots;

    public GUIText killsText;

    public int counter;

    public int accuracy;

    public GUIText accuracyText;

    public GUIText shotsText;

    public int num;

    public Move1()
    {
        speed = 1.5f;
        rotationSpeed = 90f;
        bullets = 15;
    }

    public virtual void Start()
    {
        // Missing keys read as 0, which the click branch treats like an empty record.
        highScore = PlayerPrefs.GetInt("highScore" + num);
        pos = transform.position;
        qTo = transform.rotation;
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.LoadLevel("SceneSelection");
        if (Input.GetMouseButtonDown(0))
        {
            // The screen y is clamped to 5..172 pixels, and z is set to the object's distance from
            // the camera so ScreenToWorldPoint lands at its depth.
            pos.y = Mathf.Clamp(Input.mousePosition.y, 5f, 172f);
            pos.x = Input.mousePosition.x;
            down = true;
            pos.z = transform.position.z - Camera.main.transform.position.z;
            pos = Camera.main.ScreenToWorldPoint(pos);
            if (bullets > 0) StartCoroutine(ShootAnim());
            // Score rises on every click, whether or not a shot started or hit.
            score += 100;
            scoreText.text = score.ToString("f0");
            animator.SetInteger("Hurt", 1);
            if (highScore == 0)
            {
                highScore = score;
                PlayerPrefs.SetInt(
                    "highScore" + num,
                    highScore);
            }
            else if (highScore < score)
            {
                highScore = score;
                PlayerPrefs.SetInt(
                    "highScore" + num,
                    highScore);
            }
        }
        // The high score is re-read every frame, so the label shows the stored value.
        highScore = PlayerPrefs.GetInt("highScore" + num);
        highScoreText.text = highScore.ToString("f0");
        if (Input.GetMouseButtonUp(0)) down = false;
        if (down)
        {
            pos.x = pos.x + 4.2f;
            if (!(transform.position.y > 0.7f))
                pos.y = pos.y + yThreshold;
            // The mouse maps to a 0..1 screen fraction. For example, mouse y 400 on a 1000 px
            // screen gives (400+100)/1000 = 0.5, and the result is capped at 0.7. x gets +0.08 and
            // z stays at 10.
            float newY = Mathf.Clamp(
                (Input.mousePosition.y + 100f) / Screen.height,
                0f,
                0.7f);
            transform.position = new Vector3(
                Input.mousePosition.x / Screen.width + 0.08f,
                newY,
                10f);
        }
    }

    public virtual IEnumerator ShootAnim()
    {
        // This still sees the click, because the coroutine runs in the same frame as Update until
        // its first yield.
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Collider2D hitCollider = Physics2D.OverlapPoint(mousePosition);
            if (hitCollider != null && hitCollider.transform.tag == "Enemy")
            {
                // This replaces the animator field with the enemy's, so the SetInteger("Hurt", 1)
                // in Update then drives the last enemy hit.
                animator = hitCollider.gameObject.GetComponent<Animator>();
                animator.SetInteger("Hurt", 1);
                shots++;
                killsText.text = shots.ToString("f0");
            }
        }
        bullets--;
        counter++;
        shotsText.text = counter.ToString("f0");
        // Integer percent: 3 hits in 4 shots gives 300/4 = 75. counter is at least 1 here.
        accuracy = shots * 100 / counter;
        accuracyText.text = accuracy.ToString("f0") + "%";
        playerGun.texture = shootGun;
        GetComponent<AudioSource>().PlayOneShot(shootSound);
        yield return new WaitForSeconds(0.02f);
        playerGun.texture = gun;
        bulletText.text = bullets.ToString("f0");
        // The last bullet triggers the reload.
        if (bullets == 0) StartCoroutine(ReloadAnim());
    }

    public virtual IEnumerator ReloadAnim()
    {
        bullets = -1;
        GetComponent<AudioSource>().PlayOneShot(reloadSound);
        // Each reload texture shows for 0.03 s, so 10 frames take about 0.3 s before the magazine
        // refills to 15.
        for (int i = 0; i < reload.Length; i++)
        {
            playerGun.texture = reload[i];
            yield return new WaitForSeconds(0.03f);
        }
        playerGun.texture = gun;
        bullets = 15;
        bulletText.text = bullets.ToString("f0");
    }

    public virtual void OnMouseDown()
    {
    }
}
