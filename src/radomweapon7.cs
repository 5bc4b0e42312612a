/*
 * Fires single shots in random directions after the linked fly7 has stopped moving. Update copies
 * its isstop flag each frame and counts the cooldown down. Attack plays the clip, spawns a shot
 * where this object is and sends it along its right axis after a random spin.
 */
using UnityEngine;

public class radomweapon7 : MonoBehaviour
{
    public Transform shotPrefab;
    public float shootingRate = 0.2f;
    public float waitTime = 2f;
    public fly7 stop;
    public bool isstop;
    public AudioSource music;
    public AudioClip shot;
    void Awake()
    {
        music = gameObject.GetComponent<AudioSource>();
        shot = Resources.Load<AudioClip>("xiaoguaishot");
        music.loop = false;
        music.clip = shot;
    }
    void Start()
    {

    }
    void Update()
    {
        isstop = stop.isstop;
        if (shootCooldown > 0)
        {
            shootCooldown -= Time.deltaTime;
        }
    }
    private float shootCooldown;

    public void Attack(bool isEnemy)
    {
        if (CanAttack)
        {
            music.Play();
            shootCooldown = shootingRate;
            // 创建一个射击对象
            var shotTransform = Instantiate(shotPrefab);
            // 设置射击对象的位置
            shotTransform.position = transform.position;
            // 设置射击对象的脚本参数
            ShotScript shot = shotTransform.gameObject.GetComponent<ShotScript>();
            if (shot != null)
            {
                shot.isEnemyShot = isEnemy;
            }
            // 让射击对象相对于当前物体方向为dirction
            MoveScript move = shotTransform.gameObject.GetComponent<MoveScript>();
            System.Random y = new System.Random();//创建一个随机数
            int s = y.Next(0, 360);//写入随机值
            // The spin of 0 to 359 degrees is added to the heading and never undone, so each shot
            // turns from where the last one left it; transform.right is read only after the turn.
            transform.Rotate(new Vector3(0f, 0f, s));
            if (move != null)
            {
                move.speed = new Vector2(2, 2);
                move.direction = this.transform.right; // 修改对象对于初始对象指向的运动方向
            }
        }
    }

    public bool CanAttack
    {
        get
        {
            return shootCooldown <= 0f && isstop;
        }
    }
}
