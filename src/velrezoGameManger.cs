/*
 * Scene and menu actions: start, death and restart load scenes by name, the menu handlers show or
 * hide Menu, and exit quits the application.
 */
using UnityEngine;
using UnityEngine.UI;


public class velrezoGameManger : MonoBehaviour
{
    public GameObject Menu;

    public void onStartGame()
    {
        Application.LoadLevel("velrezoLoading");

    }
    public void onMenu()
    {
        Menu.SetActive(true);

    }
    public void onMenuback()
    {
        Menu.SetActive(false);

    }
    public void ondeath()
    {
        Application.LoadLevel("Death");

    }
    public void onExit()
    {
        Application.Quit();
    }

    public void onRestart()
    {
        Application.LoadLevel("01-FirstScene");
    }
}
