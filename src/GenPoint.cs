/*
 * Spawns one level piece at this point's position and rotation on start, sharing a countdown with
 * other points through the GenController on the GameDataProgress-tagged object. When progress is
 * divisible by 10, it spawns a boss piece. Otherwise it spawns a normal piece while the countdown
 * is above 0 and a forward raycast hits nothing, taking it from the final set when the countdown
 * is 1; in any other case it spawns a stop piece. Gen and FinalGen use up one count each, while
 * StopGen and the boss branch leave the count unchanged. Every choice has a safe variant, used
 * when progress is a multiple of 5.
 */
using UnityEngine;

public class GenPoint : MonoBehaviour {

	public GameObject[] GenObject; //gameobbject to use

	public GameObject[] StopGenObject; //gameobbject to use

    public GameObject[] FinalGenObject; //gameobbject to use

    public GameObject[] SafeGenObject; //gameobbject to use

    public GameObject[] SafeStopGenObject; //gameobbject to use

    public GameObject[] SafeFinalGenObject; //gameobbject to use

    public GameObject[] BossGenObject; //gameobbject to use

    GameObject gameDataProgress;

    public Transform raycastCheck;

    public LayerMask layer;

    public void Start () {

        gameDataProgress = GameObject.FindWithTag ("GameDataProgress");

        // For example, progress 0, 10 or 20 goes to the boss branch, and 7 or 15 goes on to the
        // raycast.
        if (gameDataProgress.GetComponent<GameDataProgress>().currentProgress % 10 != 0)
        {
            //use this when you want to have forward raycast
            Vector3 forward = (raycastCheck.TransformDirection(Vector3.forward));

            // The raycast only sees layers in the mask within 1000 units. A hit means the way
            // ahead is occupied, so this point spawns a stop piece instead.
            if (gameDataProgress.GetComponent<GenController>().currentPoint > 0 && !Physics.Raycast(raycastCheck.position, forward, 1000, layer.value))
            {
                // Trace with currentPoint 2: Gen lowers it to 1, a later point takes FinalGen and
                // lowers it to 0, and points after that take StopGen.
                if (gameDataProgress.GetComponent<GenController>().currentPoint == 1)
                {
                    FinalGen();
                }
                else
                {
                    Gen();
                }
            }
            else
            {
                StopGen();
            }
        }
        else
        {
            // The integer Random.Range excludes its upper bound, so every index can be picked, but
            // each array must be non-empty when its branch runs.
            Instantiate(BossGenObject[Random.Range(0, BossGenObject.Length)], transform.position, transform.rotation); //create copy object

        }

        


        
    }

    public void FinalGen()
    {
        gameDataProgress.GetComponent<GenController>().currentPoint = gameDataProgress.GetComponent<GenController>().currentPoint - 1;

        // Start sends multiples of 10 to the boss branch, so the safe set is reached here at
        // progress 5, 15, 25 and so on.
        if (gameDataProgress.GetComponent<GameDataProgress>().currentProgress != 5 && gameDataProgress.GetComponent<GameDataProgress>().currentProgress % 5 != 0)
        {
            Instantiate(FinalGenObject[Random.Range (0, FinalGenObject.Length)], transform.position, transform.rotation); //create copy object
        }
        else
        {
            Instantiate(SafeFinalGenObject[Random.Range(0, SafeFinalGenObject.Length)], transform.position, transform.rotation); //create copy object
        }

        
        
    }

    public void Gen()
    {
        gameDataProgress.GetComponent<GenController>().currentPoint = gameDataProgress.GetComponent<GenController>().currentPoint - 1;

        if (gameDataProgress.GetComponent<GameDataProgress>().currentProgress != 5 && gameDataProgress.GetComponent<GameDataProgress>().currentProgress % 5 != 0)
        {
            Instantiate(GenObject[Random.Range(0, GenObject.Length)], transform.position, transform.rotation); //create copy object
        }
        else
        {
            Instantiate(SafeGenObject[Random.Range(0, SafeGenObject.Length)], transform.position, transform.rotation); //create copy object
        }
    }

    public void StopGen()
    {
        if (gameDataProgress.GetComponent<GameDataProgress>().currentProgress != 5 && gameDataProgress.GetComponent<GameDataProgress>().currentProgress % 5 != 0)
        {
            Instantiate(StopGenObject[Random.Range(0, StopGenObject.Length)], transform.position, transform.rotation); //create copy object
        }
        else
        {
            Instantiate(SafeStopGenObject[Random.Range(0, SafeStopGenObject.Length)], transform.position, transform.rotation); //create copy object
        }
    }
}
