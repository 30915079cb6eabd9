/*
 * Plain serializable record pairing a SpcfModel string with two decimals, D and Area, which
 * default to 0 rather than null and change without notification.
 */
using System;

namespace Entry.TestBase.Test11
{
    [Serializable]
    public class SpcfModeleAndDArea : BaseEntry
    {
        private string _spcfmodel;

        public string SpcfModel
        {
            get { return _spcfmodel; }
            set { _spcfmodel = value; }
        }
        private decimal _d;

        public decimal D
        {
            get { return _d; }
            set { _d = value; }
        }
        private decimal _area;

        public decimal Area
        {
            get { return _area; }
            set { _area = value; }
        }
    }
}
