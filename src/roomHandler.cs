/*
 * Activates one room object when an object tagged Player enters this trigger. Only the first flag
 * set, checked from Room1 to Room4, counts. For example, Room2 and Room3 both true opens only
 * room2. With no flag set, nothing happens.
 */
using UnityEngine;

public class roomHandler : MonoBehaviour {

    public GameObject room1;
    public GameObject room2;
    public GameObject room3;
    public GameObject room4;
    public bool Room1;
    public bool Room2;
    public bool Room3;
    public bool Room4;
	void OnTriggerEnter(Collider other)
    {
        if(other.tag.Equals("Player"))
        {
            if(Room1)
            {
                room1.SetActive(true);
            }
            else if (Room2)
            {
                room2.SetActive(true);
            }
            else if (Room3)
            {
                room3.SetActive(true);
            }
            else if (Room4)
            {
                room4.SetActive(true);
            }
        }
    }
}
