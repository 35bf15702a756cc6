/*
 * An empty component: its Start and Update methods contain no code.
 */
using UnityEngine;

public class EnemyColliderDetection : MonoBehaviour
{


    void Start()
    {
    }

    void Update()
    {
    }
}
