/*
 * Declares an empty component; its only link to purchasing is the namespace import.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IAP : MonoBehaviour {
}
