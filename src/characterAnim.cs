/*
 * Ends this animated object: hides dummy, shows scene3, then deactivates itself.
 */
using UnityEngine;

public class characterAnim : MonoBehaviour {

    public GameObject scene3,dummy;
	void Start () {
	
	}
	
	void Update () {
	
	}


    public void stopAnim()
    {
        dummy.SetActive(false);
        scene3.SetActive(true);
        gameObject.SetActive(false);
    }
}
