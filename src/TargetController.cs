/*
 * Chooses which object the AI car on this object chases: the nearest of the other children of the
 * "AI" scene object, or the object tagged "MainPlayer". Start schedules ChangeTarget, which first
 * has CheckTargets rebuild the targets array, then fills alldist with one distance per targets
 * slot and takes the smallest. Both methods do nothing while GameManager's restart object is
 * active.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetController : MonoBehaviour
{
    public GameObject AIparent;
    public GameObject[] targets;
    public static TargetController ins;
    public float dist;
    public List<float> alldist;
    float leastdist;

    public List<Transform> childtargets;
    private int targetcount;

    void Awake()
    {
          AIparent = GameObject.Find("AI");
    }

    public void CheckTargets()
    {
        if (GameManager.ins.restart.activeInHierarchy)
        {
            return;
        }
        // A car whose chase target is itself has no real target, so it is cleared and a new one is
        // chosen.
        if (GetComponent<RCC_AICarController>().targetChase == transform)
        {
            GetComponent<RCC_AICarController>().targetChase = null;
            ChangeTarget();

        }

        if (GameObject.FindGameObjectWithTag("MainPlayer"))
        {
            // When this car is the only child of "AI", or "AI" has no children, it simply chases
            // the player and no targets array is built.
            if (AIparent.transform.childCount <= 1 && GameObject.FindGameObjectWithTag("MainPlayer") != null)
            {
                if (!GetComponent<RCC_AICarController>().enabled)
                {
                    GetComponent<RCC_AICarController>().enabled = true;
                }
                GetComponent<RCC_AICarController>().targetChase = GameObject.FindGameObjectWithTag("MainPlayer").transform;
               
                return;
            }

           

            // With a player, the array has one slot per child plus a final slot, and the player
            // fills both this car's own slot and the final one. For example, with three children
            // and this car as child 1, targets is [child 0, player, child 2, player], which
            // ChangeTarget's distances match index for index.
            targets = new GameObject[AIparent.transform.childCount + 1];
            for (int i = 0; i < AIparent.transform.childCount +1; i++)
            {
                if (i < AIparent.transform.childCount)
                {
                    targets[i] = AIparent.transform.GetChild(i).gameObject;
                    if (AIparent.transform.GetChild(i) == transform)
                    {
                        targets[i] = GameObject.FindGameObjectWithTag("MainPlayer");
                    }

                }
                else
                {
                   
                    targets[AIparent.transform.childCount] = GameObject.FindGameObjectWithTag("MainPlayer"); 
                }

            }
        }
        else
        {
            // Without a player, this car's own slot keeps the car itself; if ChangeTarget then
            // picks it at distance zero, the self check at the top of the next CheckTargets call
            // clears it.
            targets = new GameObject[AIparent.transform.childCount];
            for (int i = 0; i < AIparent.transform.childCount; i++)
            {
                targets[i] = AIparent.transform.GetChild(i).gameObject;
            }
            return;

        }
       
    }




    void Start()
    {
        // ChangeTarget runs once after 2 seconds, then every 3 seconds from the third second on.
        Invoke("ChangeTarget", 2);
        InvokeRepeating("ChangeTarget", 3, 3);
    }

    void Update()
    {

    }


    void ChangeTarget()
    {
        if (GameManager.ins.restart.activeInHierarchy)
        {
            return;
        }
        CheckTargets();
        // A car left alone has been given the player's car by CheckTargets.
        if (AIparent.transform.childCount <= 1)
        {
            return;
        }

        if (!GetComponent<RCC_AICarController>().enabled)
        {
            GetComponent<RCC_AICarController>().enabled = true;
        }
        // One distance for each slot of targets, the car's own slot (the player's car, if any) included.
        for (int i = 0; i < AIparent.transform.childCount; i++)
        {
            dist = Vector3.Distance(transform.position, targets[i].transform.position);
            alldist.Add(dist);
        }
        GameObject player = GameObject.FindGameObjectWithTag("MainPlayer");
        // The player's distance lands at index childCount, which matches the final slot
        // CheckTargets gave the player.
        if (player != null)
        {
            dist = Vector3.Distance(transform.position, player.transform.position);
            alldist.Add(dist);
        }

        for (int i = 0; i < alldist.Count; i++)
        {
            if (i == 0)
            {
                leastdist = alldist[i];
            }

            // Using >= lets a later slot win a tie; with distances [10, 4, 4, 4], the final slot,
            // the player, is chosen.
            if (leastdist >= alldist[i])
            {
                leastdist = alldist[i];
                GetComponent<RCC_AICarController>().targetChase = targets[i].transform;
            }
        }

        for (int i = 0; i < 4; i++)

        {
            // While there is a player's car, the third child of "AI" always chases it, whatever the
            // nearest-target choice was.
            if (AIparent.transform.childCount >= 3 && player != null)
            {
                AIparent.transform.GetChild(2).gameObject.GetComponent<RCC_AICarController>().targetChase = GameObject.FindGameObjectWithTag("MainPlayer").transform;
            }
        }

        // alldist is appended to on each call, so it has to be emptied here to keep its indices in
        // line with targets on the next call.
        targetcount = 0;
        childtargets.Clear();
        alldist.Clear();
        if (!GetComponent<RCC_AICarController>().enabled)
        {
            GetComponent<RCC_AICarController>().enabled = true;
        }

    }


}
