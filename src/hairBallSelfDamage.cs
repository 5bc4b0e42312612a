using UnityEngine;

/// <summary>
/// Holds a damage value only; it has no behaviour of its own.
/// </summary>
public class hairBallSelfDamage : MonoBehaviour
{
    public int damage = 2;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
