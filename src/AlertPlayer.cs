/*
 * Alerts the parent AI when something stays in this trigger. The something is either a character
 * whose CharacterDamage hitPoints is below 200, or another AI that is already shooting. This lets
 * shooting spread from one AI to the AIs near it.
 */
using UnityEngine;

public class AlertPlayer : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {



    }

    public void OnTriggerStay(Collider other)
    {




        if (other.GetComponentInParent<CharacterDamage>() && other.GetComponentInParent<CharacterDamage>().hitPoints < 200)
        {
            if (!GetComponentInParent<AI>().startShooting)
            {
                GetComponentInParent<AI>().startShooting = true;
            }

        }
        else if (other.GetComponentInParent<AI>() && other.GetComponentInParent<AI>().startShooting)
        {
            if (!GetComponentInParent<AI>().startShooting)
            {
                GetComponentInParent<AI>().startShooting = true;
            }

        }


    }

}
