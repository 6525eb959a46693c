// Stand-in for Unity's Animator (engine stand-in; keeps bool parameters only, see README).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // The bool parameters that are true; a List, so Instantiate gives each copy its own.
        private List<string> trueBools = new List<string>();

        public void SetBool(string name, bool value)
        {
            trueBools.Remove(name);
            if (value) trueBools.Add(name);
        }

        public bool GetBool(string name) => trueBools.Contains(name);

        public override string ToString() => "Animator" + string.Concat(trueBools.ConvertAll(n => " " + n + "=True"));
    }
}
