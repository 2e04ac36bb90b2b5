// Stand-in for iTween (tweening, outside code): nothing is animated here; MoveTo puts the object
// at once where the tween would end.
using System.Collections;
using UnityEngine;

public class iTween
{
    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        bool local = args["islocal"] is true;
        Vector3 p = local ? t.localPosition : t.position;
        p.y = Convert.ToSingle(args["y"]);
        if (local) t.localPosition = p; else t.position = p;
    }
}
