// Stand-in for the RCC car controllers (Realistic Car Controller, outside code): no car physics
// here, only the members that the game calls. OnCollisionEnter is the game's own addition to the
// car controller: it counts the hits and tells GameManager when a car is hit or out.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
    public bool engineRunning = true;
    public int requiredhits;
    public int hits;

    public void KillEngine()
    {
        engineRunning = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (hits >= requiredhits)
        {
            return;
        }
        hits++;
        if (tag == "MainPlayer")
        {
            GameManager.ins.UpdateHealthBar();
        }
        if (hits < requiredhits)
        {
            return;
        }
        if (tag == "MainPlayer")
        {
            GameManager.ins.DestroyedPlayer("YOU");
            GameManager.ins.ShowRestart();
        }
        else
        {
            GameManager.ins.DestroyedPlayer(name);
            Destroy(gameObject);
            GameManager.ins.ReduceCars();
        }
    }
}

public class RCC_AICarController : MonoBehaviour
{
    public Transform targetChase;
}
