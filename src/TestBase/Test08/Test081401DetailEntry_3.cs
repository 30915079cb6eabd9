/*
 * Holds a single string value, ElecPlate, and raises the base class property-changed notification
 * with that name each time it is set.
 */
using System;

namespace Entry.TestBase.Test08
{
    /// <summary>
    /// 钢板砖、钢板、复堆弹条、钢弹等Entry
    /// </summary>
    [Serializable]
    public class Test081401DetailEntry_3 : BaseEntry
    {
        private string _elecplate;
        public string ElecPlate
        {
            get { return _elecplate; }
            set
            {
                _elecplate = value;
                this.OnPropertyChanged("ElecPlate");
            }
        }

    }
}
