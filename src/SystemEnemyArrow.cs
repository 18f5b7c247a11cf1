/*
 * An enemy with SystemEnemy's hit points, damage and kill reward unchanged.
 */
using UnityEngine;

[System.Serializable]
public class SystemEnemyArrow : SystemEnemy {
}
