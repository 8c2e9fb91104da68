/*
 * Each frame casts a ray from the centre of the screen along this object's forward direction and
 * tells FPSPlayer whether an enemy is under the crosshair.
 */
using System.Linq;
using UnityEngine;

public class ChangeCrossHair : MonoBehaviour
{

    public bool isEnemyDetected = false;

    public float DetectorLength = 20000f;

    public FPSPlayer fpsPlayer;
    public Camera myCamera;              // Reference to the camera
    void Start()
    {
        myCamera = GetComponent<Camera>();
    }
    void Update()
    {
        Vector3 position = myCamera.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, 0));
        // RaycastAll returns its hits in no set order, so sorting them by distance lets the loop
        // below stop at the nearest hit that decides the result.
        var hits = Physics.RaycastAll(position, transform.forward, DetectorLength).OrderBy(h => h.distance).ToArray();

        // With no hit on a listed layer, no enemy is detected.
        isEnemyDetected = false;
        for (int i = 0; i < hits.Length; i++)
        {
            var hitResult = hits[i];
            if (hitResult.collider)
            {
                // Hits on layers 26, 10 and 19 end the search with no enemy, so they hide anything
                // behind them. Hits on layers 13 and 27 end it with an enemy. Hits on any other
                // layer are looked past.
                if (hitResult.collider.gameObject.layer == 26)
                {
                    isEnemyDetected = false;
                    break;
                }
                else if (hitResult.collider.gameObject.layer == 13 || hitResult.collider.gameObject.layer == 27)
                {
                    isEnemyDetected = true;
                    break;
                }
                else if (hitResult.collider.gameObject.layer == 10)
                {
                    isEnemyDetected = false;
                    break;
                }
             else  if (hitResult.collider.gameObject.layer == 19)
                {
                    isEnemyDetected = false;
                    break;
                }
            }
        }
        fpsPlayer.ChangeCrossHair(isEnemyDetected);
    }
}
