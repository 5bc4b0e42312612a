/*
 * Watches the horizontal gap between the laser camera and Reimu. When the gap first drops below
 * 4.5, it sets ismove and stops player movement for 3 seconds, then gives movement back once. It
 * also destroys the laser trigger once the linked health script's hp is zero or less.
 */
using UnityEngine;

public class laserCameraContral : MonoBehaviour
{
    public Transform Reimu;
    public Transform LaserCamera;
    float Distance;
    public bool ismove = false;
    /// <summary>
    /// isonce and isoncet make the trigger and the restore each happen a single time.
    /// </summary>
    bool isonce = true;
    bool isoncet = true;


    public GameObject laserTriger;
    float laserHp;

    float actionTime;
    bool action = false;

    public PlayerMovement contral;
    public XiaoguaiHealthScript ttt;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        laserHp = ttt.hp;
        // This is positive while the camera is to Reimu's right. Once Reimu passes it, the value
        // turns negative, which still counts as below 4.5.
        Distance = LaserCamera.transform.position.x - Reimu.transform.position.x;
        if (Distance < 4.5 && isonce)
        {
            ismove = true;
            actionTime = 3;

            isonce = false;
        }
        if (actionTime > 0)
        {

            actionTime = actionTime - Time.deltaTime;
            // canmove is forced to false on every frame while the timer runs.
            contral.canmove = false;
            action = true;

        }
        // The action flag keeps the restore from firing on early frames, when actionTime is still
        // 0 before the pause has started.
        if (action && actionTime <= 0 && isoncet)
        {
            contral.canmove = true;
            isoncet = false;

        }
        if (laserHp <= 0)
        {
            Destroy(laserTriger);
        }


    }
}
