/*
 * Holds a GameHandler reference; all three methods are empty.
 */
using UnityEngine;

public class hostageDamage : MonoBehaviour {
	
     public  GameHandler gameHandlerScript;
	void Start () {
	
	}
	
	void Update () {
	
	}

    void onCollisionEnter(Collision other)
    {
       
    }
}
