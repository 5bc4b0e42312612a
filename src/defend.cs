/*
 * A shield with three layers of 5 hit points each that absorbs "shot"-tagged colliders and
 * destroys them. Each emptied layer advances to the next and fires an animator trigger. The object
 * destroys itself, playing the broken clip, after 30 seconds or once the animator reaches the
 * "over" state.
 */
using UnityEngine;

public class defend: MonoBehaviour
{
    public Animator shieldAnim;
    int shieldNum = 0;
    public int[] shieldHp = new int[3];
    AnimatorStateInfo info;

    public int from = 1;
    public int to = 2;
    public float timer;
    public AudioSource music;
    public AudioClip broken;

    void Start()
    {
        shieldHp[0] = 5;
        shieldHp[1] = 5;
        shieldHp[2] = 5;
        timer = 30;
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            music.loop = false;
            music.clip = broken;
            music.Play();
            Destroy(gameObject);
        }
        info = shieldAnim.GetCurrentAnimatorStateInfo(0);
        if (shieldHp[shieldNum] <= 0)
        {
            if (shieldNum == 2)
            {
                // Trigger names are built as from + "to" + to, so the layers fire "1to2", "2to3"
                // and finally "3to4", which repeats each frame while the last layer stays empty.
                shieldAnim.SetTrigger(from + "to" + to);
            }
            else
            {
                shieldNum = shieldNum + 1;
                shieldAnim.SetTrigger(from + "to" + to);
                from = from + 1;
                to = to + 1;
            }
        }
        if (info.IsName("over"))
        {
            music.loop = false;
            music.clip = broken;
            music.Play();
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D otherCollider)
    {
        if (otherCollider.tag == "shot")
        {
            shieldHp[shieldNum] = shieldHp[shieldNum] - 1;
            Destroy(otherCollider.gameObject);
        }
    }


}
