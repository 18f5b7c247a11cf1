/*
 * Choice point that removes itself once the player is farther than DistanceToDestroy away. Within
 * 5 units it sets its UIMarker's canShow to false. On removal it frees its slot in
 * ChoiceController.
 */
using UnityEngine;

[System.Serializable]
public class ChoicePoint : MonoBehaviour
{
    public Transform Player;
    public ChoiceController choiceController;
    public float DistanceToDestroy = 250f;

    void Update()
    {
        float dist = Vector3.Distance(Player.position, transform.position);

        if (dist > DistanceToDestroy)
            Destroy(gameObject);

        if (dist < 5)
            gameObject.GetComponent<UIMarker>().canShow = false;
    }

    void OnDestroy()
    {
        choiceController.curCount--;
    }
}
