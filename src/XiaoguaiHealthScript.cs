using UnityEngine;

/// <summary>
/// Enemy health: takes damage from player shots and, on death, gives points, spawns a death effect
/// and drops items.
/// </summary>
public class XiaoguaiHealthScript : MonoBehaviour
{


	//小怪的血量
	public int hp = 1;
	public bool isEnemy = true;
	public ItemRandomDrop IRD;
	public GameObject Edeadpar;
	public bool Des;
	//小怪受到伤害函数
	public void Damage(int damageCount)
	{//血量减少
		hp -= damageCount;

		//在小怪的父类下获取脚本使用方法加分
		if (hp <= 0 && !Des)
		{
			// Des marks the death already handled, so a later hit in the same frame scores nothing.
			Des = true;
			// The score script is looked for starting from the parent, so this object needs a
			// parent that has GetPoint at or above it.
			transform.parent.GetComponentInParent<GetPoint>().PointUp();
			//摧毁当前自身
			Destroy(gameObject);
			// Destroy only takes effect at the end of the frame, so transform can still be read
			// here for the effect's position.
			Instantiate(Edeadpar, transform.position, transform.rotation);
			IRD.ItemDrop();
		}
	}

	//创建一个碰颗的进入事件，当小怪遇到其它物体时触碰
	void OnTriggerEnter2D(Collider2D otherCollider)
	{
		//判断小怪是否碰到由playershot标记的物体
		if (otherCollider.tag == "playerShot")
		{
			//获取碰到物体的飞弹脚本
			var shot = otherCollider.gameObject.GetComponent<ShotScript>();
			//判断是否存在
			if (shot != null)
			{
				//小怪触发伤害方法
				Damage(shot.damage);

				//销毁碰到的物体
				Destroy(shot.gameObject);
			}
		}
	}
	//基础方法
	void Start()
	{
	}


	//基础方法
	void Update()
	{
	}
}
