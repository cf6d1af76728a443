using UnityEngine;

public class CamMovement : MonoBehaviour {

    public GameObject camEndPos;
	public bool StarCamMovement ;
	// Use this for initialization
	void Start () {



	}
	
	// Update is called once per frame
	void Update () {

		if(StarCamMovement)
		{
		}

	}

    /// <summary>
    /// Moves n toward target by speed per second and clamps at target, so it never overshoots or
    /// oscillates.
    /// </summary>
    float IncrementTowards(float n, float target, float speed) {
        if (n == target)
        {
            return n;  
        }
        else {
            float dir = Mathf.Sign(target - n); // must n be increased or decreased to get closer to target
            n += speed * Time.deltaTime * dir;
            return (dir == Mathf.Sign(target - n)) ? n : target; // if n has now passed target then return target, otherwise return n
        }
    }
}
