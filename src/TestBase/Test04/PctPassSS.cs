/*
 * Holds three range-text values, SS600, SS150 and SS075, one for each of three sieve sizes.
 */
using System;

namespace Entry.TestBase.Test04 {
    [Serializable]
    public class PctPassSS {
        private string _ss600;
        private string _ss150;
        private string _ss075;

        public string SS600 { get => _ss600; set => _ss600 = value; }
        public string SS150 { get => _ss150; set => _ss150 = value; }
        public string SS075 { get => _ss075; set => _ss075 = value; }
    }
}
