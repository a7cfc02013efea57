/*
 * Holds a list of hints, which the constructor creates empty.
 */
using System.Collections.Generic;

namespace Teacher.module.models
{
    public class HintsPackage
    {
        public HintsPackage()
        {
            items = new List<HintData>();
        }
        public List<HintData> items;
    }
}
