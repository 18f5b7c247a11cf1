/*
 * Keeps up to maxCount choice points placed on surfaces near fromPosition, trying one placement
 * every 30 seconds. curCount rises here and falls in ChoicePoint.OnDestroy.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ChoiceController : MonoBehaviour
{
    public GameObject choicePoint;
    public Transform fromPosition;
    public int maxCount = 1;
    public int curCount;
    public float Range = 250f;
    public LayerMask Layer;
	private float delay = 30f;
	void Start()
    {
        StartCoroutine(MakeChoice());
    }
    public IEnumerator MakeChoice()
    {
        while (true)
        {
            if (maxCount > curCount)
                SpawnChoice();
            yield return new WaitForSeconds(delay);
        }
    }
    public virtual void SpawnChoice()
    {
        Vector3 fwd = fromPosition.TransformDirection(Vector3.down);
        RaycastHit hit;
        // The ray starts Range above fromPosition at a random x/z offset and reaches 2 × Range;
        // with Range 250 it covers 500 units down to Range below.
        Vector3 Pos = fromPosition.position + new Vector3(Random.Range(-Range, Range), Range, Random.Range(-Range, Range));
        if (Physics.Raycast(Pos, fwd, out hit, Range * 2, Layer.value))
        {
            Vector3 point = hit.point;
            // Turns the point so its up axis follows the surface normal.
            Quaternion rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
            // Only these surface tags accept a point; a missed ray or any other tag spawns nothing
            // until the next 30 s tick.
            if (hit.transform.tag == "Untagged" || hit.transform.tag == "Metal" || hit.transform.tag == "Plastic" || hit.transform.tag == "Dirt")
            {
                GameObject Choice = (GameObject)Instantiate(choicePoint, point, rotation);
                Choice.SetActive(true);
                curCount++;
            }
        }
    }
}
