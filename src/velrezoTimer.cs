/*
 * Counts timer down from 3 seconds by default, then loads the WeaponChoice scene once it reaches
 * zero or less.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class velrezoTimer : MonoBehaviour
{
    public float timer = 3;
    // Update is called once per frame
    
    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            Application.LoadLevel("WeaponChoice");
            
        }
    }
    void Start()
    {
        
    }
}
