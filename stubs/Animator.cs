// Stand-in for Unity's Animator (engine stand-in; keeps bool parameters only, see README).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Parallel lists rather than a Dictionary, so Instantiate gives each copy its own parameters.
        private List<string> boolNames = new List<string>();
        private List<bool> boolValues = new List<bool>();

        public void SetBool(string name, bool value)
        {
            int i = boolNames.IndexOf(name);
            if (i < 0) { boolNames.Add(name); boolValues.Add(value); }
            else boolValues[i] = value;
        }

        public bool GetBool(string name)
        {
            int i = boolNames.IndexOf(name);
            return i >= 0 && boolValues[i];
        }

        public override string ToString()
        {
            string s = "Animator";
            for (int i = 0; i < boolNames.Count; i++) s += $" {boolNames[i]}={boolValues[i]}";
            return s;
        }
    }
}
