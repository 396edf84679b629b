/*
 * Moves a cloud each frame along its forward and negative right axes at a random speed. Reborn
 * lets a caller move it to a new spot.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{

    private Transform tCloud;
    private Transform tShadow;
    private state cloudState;
    private float cloudShowHideTime;
    private float cloudSpeed;
    private float cloudZone;
    private Vector3 bornPos;
    enum state
    {
        born,
        walk,
        disappear
    }

    void Start()
    {
        cloudState = state.walk;
        cloudShowHideTime = 2;
        // Each cloud picks its own speed between 4 and 7.3, so clouds drift apart.
        cloudSpeed = Random.Range(4.0f, 7.3f);
        cloudZone = 35;
    }


    void Update()
    {
        if (cloudState == state.walk)
        {
            transform.position += transform.forward * cloudSpeed * GameData.Instance().DeltaTime;
            transform.position += transform.right * -cloudSpeed * GameData.Instance().DeltaTime;


        }
        else if (cloudState == state.born)
        {
            // The jump to bornPos happens on the first Update after Reborn, and the cloud walks
            // again from there.
            transform.position = bornPos;
            cloudState = state.walk;
        }
    }

    public void Init()
    {

    }

    public void Reborn(Vector3 pos)
    {
        cloudState = state.born;
        bornPos = pos;
    }

}
