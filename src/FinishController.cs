/*
 * Reports level completion to GameFinisher when an object tagged Player enters its trigger.
 */
using UnityEngine;

public class FinishController : MonoBehaviour
{
    public IGameFinisher GameFinisher;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GameFinisher.LevelCompleted();
        }
    }
}
