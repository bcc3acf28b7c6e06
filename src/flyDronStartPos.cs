/*
 * Spawns one FlyDrone 1.5 units below this object at z 50 and switches it on the first time
 * switchOn is set, then shows startBoomSprite 1.3 s later for 0.2 s.
 */
using UnityEngine;

public class flyDronStartPos : MonoBehaviour
{
    public bool switchOn;
    public GameObject startBoomSprite, flyDronePrefab;
    bool switched, boomTimerOn;
    float boomTimer = 0.2f;


    // Update is called once per frame
    void Update()
    {
        if (boomTimerOn)
        {
            if(boomTimer > 0)
            {
                boomTimer -= Time.deltaTime;
            }
            else
            {
                startBoomSprite.SetActive(false);
            }
        }
        
        if(switchOn == true && switched == false)
        {
            // switched stays true, so setting switchOn again has no effect.
            switched = true;
            switchOn = false;
            vp_Timer.In(1.3f, delegate {
                startBoomSprite.SetActive(true);
                boomTimerOn = true;
            });
            GameObject flyDrone = Instantiate(flyDronePrefab, new Vector3(transform.position.x, transform.position.y - 1.5f, 50f), Quaternion.identity);
            flyDrone.name = "FlyDrone";
            flyDrone.GetComponent<FlyDrone>().switchOn = true; 
        }
    }
}
