/*
 * Holds shared generation counters; GenPoint reads and decrements currentPoint on each spawn.
 */
using UnityEngine;

public class GenController : MonoBehaviour {

    public int currentPoint = 10;
    public int currentPointLimit = 25;
}
