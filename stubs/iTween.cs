// Stand-in for the iTween animation plug-in: nothing is drawn here, so a tween prints the object
// it would animate and its arguments.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween
{
    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    /// <summary>
    /// Builds the arguments from key, value pairs.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void PunchScale(GameObject target, Hashtable args)
    {
        Console.WriteLine("iTween: PunchScale " + target.name + " " + string.Join(" ", args.Keys.Cast<string>().OrderBy(key => key).Select(key => key + "=" + args[key])));
    }
}
