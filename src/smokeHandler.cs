using UnityEngine;

public class smokeHandler : MonoBehaviour {

    public GameObject smoke1;
    public GameObject smoke2;
    public GameObject smoke3;
    public GameObject smoke4;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only smoke1 and smoke2 have activators here; smoke3 and smoke4 are fields with no method
    /// that turns them on.
    /// </summary>
    public void activeSmoke1()
    {
        smoke1.SetActive(true);

    }
    public void activeSmoke2()
    {
        smoke2.SetActive(true);
    }

}
