/*
 * Declares an empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class flyxiaoguaimove : MonoBehaviour {}
