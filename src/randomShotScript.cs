/*
 * Declares a MonoBehaviour type with no fields or behaviour of its own.
 */
using UnityEngine;

public class randomShotScript : MonoBehaviour
{

}
