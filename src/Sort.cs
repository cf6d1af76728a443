/*
 * Shuffles this object's two or three children among three fixed lanes, changing only their x
 * position. Start records the lane positions, collects the children and shuffles once. SortObjects
 * can be called again later, and with standup true it also plays the stand-up animation on the
 * first child tagged Clown.
 */
using UnityEngine;

public class Sort : MonoBehaviour {

	public GameObject[] objects;
	/// <summary>
	/// Lane x positions from left to right; Start overwrites them, so inspector values are ignored.
	/// </summary>
	public float[] spurpos;

	// Use this for initialization
	void Start () {
		spurpos = new float[3];
		spurpos [0] = -4.21f;
		spurpos [1] = -0.12f;
		spurpos [2] = 3.84f;
		// Sized from the child count; later code uses this length to decide whether a third object
		// exists.
		objects = new GameObject[transform.childCount];
		assignChilds ();
		SortObjects (false);
	}
	
	public void assignChilds()
	{
		// Needs at least two children, or GetChild throws; a third is taken only when there are
		// exactly three.
		objects [0] = transform.GetChild (0).gameObject;
		objects [1] = transform.GetChild (1).gameObject;

		if (transform.childCount == 3) {

			objects [2] = transform.GetChild (2).gameObject;
		}
	}

	public void SortObjects(bool standup)
	{
		// Integer Range excludes the upper bound, giving 0 to 5: one case for each of the six
		// orders of the three lanes.
		int nr = Random.Range (0, 6);

		switch (nr) {
		// Each case keeps y and z and gives every object its own lane; with two objects the six
		// cases cover all six ordered pairs of lanes, leaving one lane empty.
		case 0:
			objects [0].transform.position = new Vector3 (spurpos [0], objects [0].transform.position.y, objects [0].transform.position.z);
			objects [1].transform.position = new Vector3 (spurpos [1], objects [1].transform.position.y, objects [1].transform.position.z);
			if (objects.Length == 3) {
				objects [2].transform.position = new Vector3 (spurpos [2], objects [2].transform.position.y, objects [2].transform.position.z);
			}

			break;
		// Example: case 1 puts the first object at -0.12, the second at 3.84 and a third at -4.21.
		case 1:
			objects [0].transform.position = new Vector3 (spurpos [1], objects [0].transform.position.y, objects [0].transform.position.z);
			objects [1].transform.position = new Vector3 (spurpos [2], objects [1].transform.position.y, objects [1].transform.position.z);
			if (objects.Length == 3) {
				objects [2].transform.position = new Vector3 (spurpos [0], objects [2].transform.position.y, objects [2].transform.position.z);
			}
			break;
		case 2:
			objects [0].transform.position = new Vector3 (spurpos [0], objects [0].transform.position.y, objects [0].transform.position.z);
			objects [1].transform.position = new Vector3 (spurpos [2], objects [1].transform.position.y, objects [1].transform.position.z);
			if (objects.Length == 3) {
				objects [2].transform.position = new Vector3 (spurpos [1], objects [2].transform.position.y, objects [2].transform.position.z);
			}
			break;
		case 3:
			objects [0].transform.position = new Vector3 (spurpos [2], objects [0].transform.position.y, objects [0].transform.position.z);
			objects [1].transform.position = new Vector3 (spurpos [1], objects [1].transform.position.y, objects [1].transform.position.z);
			if (objects.Length == 3) {
				objects [2].transform.position = new Vector3 (spurpos [0], objects [2].transform.position.y, objects [2].transform.position.z);
			}
			break;
		case 4:
			objects [0].transform.position = new Vector3 (spurpos [1], objects [0].transform.position.y, objects [0].transform.position.z);
			objects [1].transform.position = new Vector3 (spurpos [0], objects [1].transform.position.y, objects [1].transform.position.z);
			if (objects.Length == 3) {
				objects [2].transform.position = new Vector3 (spurpos [2], objects [2].transform.position.y, objects [2].transform.position.z);
			}
			break;
		case 5:
			objects [0].transform.position = new Vector3 (spurpos [2], objects [0].transform.position.y, objects [0].transform.position.z);
			objects [1].transform.position = new Vector3 (spurpos [0], objects [1].transform.position.y, objects [1].transform.position.z);
			if (objects.Length == 3) {
				objects [2].transform.position = new Vector3 (spurpos [1], objects [2].transform.position.y, objects [2].transform.position.z);
			}
			break;
		}

		// Children are checked in order, and only the first one tagged Clown is stood up.
		if (standup) {
			Animator anim;
			if (objects [0].tag == "Clown") {
				anim = objects [0].GetComponent<Animator> ();
				// Clears a Death trigger not yet consumed, so it cannot fire after StandUp.
				anim.ResetTrigger ("Death");
				anim.SetTrigger ("StandUp");
			} else if (objects [1].tag == "Clown") {
				anim = objects [1].GetComponent<Animator> ();
				anim.ResetTrigger ("Death");
				anim.SetTrigger ("StandUp");
			} else if (objects.Length == 3 && objects [2].tag == "Clown") {
				anim = objects [2].GetComponent<Animator> ();
				anim.ResetTrigger ("Death");
				anim.SetTrigger ("StandUp");
			}
		}

	}
}
