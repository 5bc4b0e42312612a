using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
	Image healthBar;
	public HealthScript es;
	public float healthRate;
	// Use this for initialization
	void Start()
	{
		healthBar = GetComponent<Image>(); 
	} 
	
	// Update is called once per frame
	void Update()
	{
		// fillAmount is clamped by Image to 0..1, so the rate is expected in that range.
		healthRate = es.GetHealthRate();
		healthBar.fillAmount = healthRate;
	} 
}
