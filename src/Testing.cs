/*
 * Shows a damage marker on the object tagged "MainPlayer" when it enters a trigger belonging to
 * the "AI" hierarchy, with a cooldown between hits. fronttime counts seconds through FrontTimer,
 * and a hit only counts once it reaches 5; starting at 2 lets the first hit count after about
 * three seconds.
 */
using UnityEngine;

public class Testing : MonoBehaviour {
    public bool fronthit;
    public int fronttime = 2;
    public static Testing ins;
    
    void Awake()
    {
        ins = this;
    }

    void Start ()
    {
        InvokeRepeating("FrontTimer", 1, 1);
    }

    void FrontTimer()
    {
        // Counts seconds once a second and stops the timer as soon as the count reaches 5.
        if (++fronttime >= 5)
        {
            CancelInvoke("FrontTimer");
        }

    }

    void OnTriggerEnter(Collider other)
    { print(other.gameObject.transform.root.gameObject.name);
        if (other.gameObject.transform.root.gameObject.name == "AI")
        {
            fronthit = true;
            if (this.gameObject.tag == "MainPlayer")
            {
                if (fronttime >= 5)
                {
                    // fronthit is still true here, so ShowDamage takes the plus branch; fronthit
                    // stays true whenever the tag or cooldown check fails.
                    ShowDamage();
                    fronthit = false;
                    fronttime = 0;
                    
                }
            }
        }
    }

    public void ShowDamage()
    {
        // Resetting fronttime and restarting FrontTimer begins a new five-second wait before the
        // next hit.
        fronttime = 0;
        GameObject obj = Resources.Load("damage") as GameObject;
        GameObject marker = Instantiate(obj, transform.position, transform.rotation);
        marker.transform.parent = transform;
        if (fronthit)
        {
            marker.GetComponent<Damage>().ShowPlus();
            print("hit front");
            fronthit = false;
            InvokeRepeating("FrontTimer", 1, 1);
        }
        else
        {
            marker.GetComponent<Damage>().ShowMinus();
            print("hit side");
            InvokeRepeating("FrontTimer", 1, 1);
        }
    }




}
