using UnityEngine;

public class Sakura : MonoBehaviour {

    int count;
	// Use this for initialization
	void Start () {
        count = 0;
	}
	
	// Update is called once per frame
	void Update () {
        count++;

        // The object is destroyed on its ninth Update, so how long it lasts in seconds depends on
        // the frame rate.
        if (count > 8)
        {

            Destroy(this.gameObject);
        }
	}
}
