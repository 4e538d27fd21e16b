// Stand-in for the third-party CharacterDamage component: an enemy's hit points, lowered by damage.
using UnityEngine;

public class CharacterDamage : MonoBehaviour
{
    public float hitPoints;

    public void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion, Rigidbody hitBody = null, float bodyForce = 0f)
    {
        hitPoints -= damage;
    }
}
