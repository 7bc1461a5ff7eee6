using UnityEngine;

/// <summary>
/// Marks a live enemy.
/// </summary>
public class EnemyController : MonoBehaviour {
}
