/*
 * Spawns one random prop from PropsObject at this point and parents it here, so the prop follows
 * this point's transform.
 */
using UnityEngine;

public class GenPointFiller : MonoBehaviour {

	public GameObject[] PropsObject; //gameobbject to use

    private bool canClone = true;

    public void Start () {
        if (canClone)
        {
            canClone = false;
            GameObject newObject = Instantiate(PropsObject[Random.Range(0, PropsObject.Length)], transform.position, transform.rotation) as GameObject; //create copy object
            newObject.transform.parent = transform;
        }

    }
}
