using UnityEngine;

public class GameControl : MonoBehaviour
{
    public GameObject PauseMenu;
	// Use this for initialization
	void Start()
	{
		
	} 
	
	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			PauseGame();
		}
	}

	/// <summary>
	/// A time scale of 0 freezes deltaTime-driven timers and physics, but Update still runs, so
	/// Escape stays readable.
	/// </summary>
	public void PauseGame()
	{
		Time.timeScale = 0; //游戏不运行
		PauseMenu.SetActive(true);
	}
	/// <summary>
	/// Restores normal time speed; must pair with PauseGame or the game stays frozen.
	/// </summary>
	public void onreturn()
	{
		Time.timeScale = 1; //游戏运行
		PauseMenu.SetActive(false);
	}
	
	public void onexit()
	{
		Application.Quit();
	}
}
