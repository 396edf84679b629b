/*
 * Every three seconds, scans the child clouds and sends the first one that has left the area back
 * through Cloud.Reborn.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectCloud : MonoBehaviour {


    private float checkPosTimeCD;
    private float cloudZone;
    private List<Transform> lCloud = new List<Transform>();

    void Start () {
        checkPosTimeCD = 0f;
        cloudZone = 50;

        // Only children present at Start are tracked, and each one must carry a Cloud component.
        foreach (Transform item in transform)
        {
            lCloud.Add(item);
        }
    }
	
	// Update is called once per frame
	void Update () {

        if(checkPosTimeCD >= 3f)
        {
            foreach (Transform item in lCloud)
            {
                // With cloudZone at 50, a cloud counts as gone past x -50 or z 50. It returns with
                // x between 25 and 50 and z between -25 and -50, and the break limits this to one
                // cloud per scan.
                if (item.position.x < (-cloudZone) || item.position.z > cloudZone)
                {
                    item.transform.GetComponent<Cloud>().Reborn(new Vector3(Random.Range(cloudZone / 2, cloudZone), item.position.y, Random.Range(-cloudZone / 2, -cloudZone)));
                    break;
                }
            }
            checkPosTimeCD = 0f;
        }
        else
        {
            checkPosTimeCD += GameData.Instance().DeltaTime;
        }

    }
}
