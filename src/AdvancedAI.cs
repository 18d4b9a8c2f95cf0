using UnityEngine;

/// <summary>
/// The enemy's AI component; EnemyHealth disables it when the enemy dies.
/// </summary>
[System.Serializable]
public class AdvancedAI : MonoBehaviour
{
}
