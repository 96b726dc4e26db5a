/*
 * Keeps only the EU or the US speed sign depending on Level.GetSpeed(), and for US it tags the
 * collider with the limit.
 */
using UnityEngine;

public class LimitSpeedCountry : MonoBehaviour {

	public GameObject eu_obj;
	public GameObject us_obj;

	public int us_limit = 0;

	// Use this for initialization
	void Start () {
		if (Level.GetSpeed() == 0) {
			us_obj.SetActive(false);
		} else {
			eu_obj.SetActive(false);
			collider.tag = "us_" + us_limit;
		}

	}
	

}
