/*
 * When any collider enters the trigger, plays the TreeSwing clip on the child SceneObj and plays
 * the tree sound at this position; that child must exist and carry an Animation.
 */
using UnityEngine;

public class TreeSwing : MonoBehaviour
{

    private void OnTriggerEnter(Collider collider)
    {
        transform.Find("SceneObj").GetComponent<Animation>().Play("TreeSwing");
        SoundManager.Instance.PlaySound(SFXEnum.Tree, transform.position);
    }

    private void OnTriggerExit(Collider collider)
    {
    }
}
