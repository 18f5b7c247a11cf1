/*
 * After a 30-second wait, tries every delay seconds to place a random prefab from item on the
 * ground near fromPosition, stopping once curCount reaches maxCount. Each try drops a ray from a
 * random point above and only places on hits with one of four tags.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ItemController : MonoBehaviour {

	public GameObject[] item;
	public Transform fromPosition;
	public int maxCount = 5;
	public int curCount;
	public float Range = 250;
	public LayerMask Layer;
	private float delay = 10.0f; //wait between spawns

	// Use this for initialization
	public IEnumerator Start () {
		yield return new WaitForSeconds(30); //wait before the first spawn
		StartCoroutine(MakeItem());
	}

	public IEnumerator MakeItem () {
		while (true){
			if (maxCount > curCount) SpawnItem();
			yield return new WaitForSeconds(delay);
		}
	}

	public void SpawnItem () {
		var vecDown = fromPosition.TransformDirection(Vector3.down);		

		RaycastHit info;
		// The start sits Range above fromPosition, offset up to Range on x and z; the 2*Range ray
		// reaches Range below fromPosition when unrotated.
		var rndPos = fromPosition.position + new Vector3(Random.Range(-Range, Range), Range, Random.Range(-Range, Range));
		if (Physics.Raycast(rndPos, vecDown, out info, (Range * 2), Layer.value)) {
			var rndpoint = info.point;
			// Turns the copy's up axis onto the surface normal.
			var rndnormal = Quaternion.FromToRotation(Vector3.up, info.normal);
			if (info.transform.tag == "Untagged" || info.transform.tag == "Metal" || info.transform.tag == "Plastic" || info.transform.tag == "Dirt") {
				var obj = (GameObject)Instantiate(item[Random.Range(0, item.Length)], rndpoint, rndnormal);
				obj.SetActive(true);
				// Misses and rejected tags don't count toward maxCount.
				curCount++;
			}
		}
	}
}
