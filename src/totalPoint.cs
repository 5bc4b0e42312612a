/*
 * Sums the Point values of the GetPoint components on the first five children and plays the siwang
 * clip whenever the sum rises. k remembers the last total that played the clip, so a rise from 2
 * to 4 plays it once and sets k to 4.
 */
using UnityEngine;

public class totalPoint : MonoBehaviour
{

    public int Point;
    public int P1;
    public int P2;
    public int P3;
    public int P4;
    public int P5;
    public int k = 0;
    public int k1;
    public int cha;
    public AudioSource music;
    public AudioClip siwang;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        k1 = PointTotal();
        cha = k1 - k;
        if (cha>0)
        {
            music.loop = false;
            music.clip = siwang;
            music.Play();
            k = k + cha;
        }
    }

    public int PointTotal()
    {
        Point = 0;
        // Indices 0 to 4 require at least five children, each carrying a GetPoint.
        for (int i = 0; i <= 4; i++)
        {
            P1 = transform.GetChild(i).GetComponent<GetPoint>().Point;
            Point = Point + P1;
        }
        return Point;
    }
}
