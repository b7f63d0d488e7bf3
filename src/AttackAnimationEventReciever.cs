/*
 * Holds the weapon of the enemy it sits on.
 */
using UnityEngine;

public class AttackAnimationEventReciever : MonoBehaviour
{
	public Weapon weapon;
}
