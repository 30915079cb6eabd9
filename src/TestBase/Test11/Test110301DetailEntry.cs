/*
 * Holds one row of a material weight-gain test: a start time, an initial force, forces read at 10
 * min, 72 h and 100 h, and relative rates derived from them. Every setter raises OnPropertyChanged
 * with its own property name, and OnValueChangedCals tests those names to pick which rate to
 * recompute. A change to InitLoad refreshes all three computed rates, while a change to one later
 * force refreshes only its own rate. RelaRate1000 is only stored; no calculation here writes it.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test11
{
    /// <summary>
    /// 材料增重 明细
    /// </summary>
    [Serializable]
    public class Test110301DetailEntry : BaseEntry
    {
        public Test110301DetailEntry() { }

        #region 字段
        /// <summary>
        /// 开始时间
        /// </summary>
        private string _starttime;
        public string StartTime
        {
            get { return _starttime; }
            set { _starttime = value; OnPropertyChanged("StartTime"); }
        }




        /// <summary>
        /// 初始力
        /// </summary>
        private decimal? _initload;
        public decimal? InitLoad
        {
            get { return _initload; }
            set { _initload = value; OnPropertyChanged("InitLoad"); }
        }

        /// <summary>
        /// 10min力
        /// </summary>
        private decimal? _load10;
        public decimal? Load10
        {
            get { return _load10; }
            set { _load10 = value; OnPropertyChanged("Load10"); }
        }

        /// <summary>
        ///72h 力
        /// </summary>
        private decimal? _load72;
        public decimal? Load72
        {
            get { return _load72; }
            set { _load72 = value; OnPropertyChanged("Load72"); }
        }

        /// <summary>
        /// 100h 力
        /// </summary>
        private decimal? _load100;
        public decimal? Load100
        {
            get { return _load100; }
            set { _load100 = value; OnPropertyChanged("Load100"); }
        }

        /// <summary>
        /// 10min 材料相对增重率
        /// </summary>
        private decimal? _relarate10;
        public decimal? RelaRate10
        {
            get { return _relarate10; }
            // This setter raises its own name too, which matches no branch in OnValueChangedCals,
            // so writing a rate does not start another recalculation.
            set { _relarate10 = value; OnPropertyChanged("RelaRate10"); }
        }

        /// <summary>
        /// 72h 材料相对增重率
        /// </summary>
        private decimal? _relarate72;
        public decimal? RelaRate72
        {
            get { return _relarate72; }
            set { _relarate72 = value; OnPropertyChanged("RelaRate72"); }
        }

        /// <summary>
        /// 100h 材料相对增重率
        /// </summary>
        private decimal? _relarate100;
        public decimal? RelaRate100
        {
            get { return _relarate100; }
            set { _relarate100 = value; OnPropertyChanged("RelaRate100"); }
        }

        /// <summary>
        /// 1000h 材料相对增重率
        /// </summary>
        private decimal? _relarate1000;
        public decimal? RelaRate1000
        {
            get { return _relarate1000; }
            set { _relarate1000 = value; OnPropertyChanged("RelaRate1000"); }
        }
        #endregion
        /// <summary>
        /// 重写计算方法
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "InitLoad" || propertyName == "Load10")
            {
                // InitLoad is the divisor, and decimal division by zero throws, so zero is
                // screened out; any missing input clears the rate to null instead of leaving an
                // old value.
                if (InitLoad != null && Load10 != null && InitLoad != 0)
                {
                    // The rate is the drop from the initial force as a percentage of it, rounded
                    // with 2 passed to DataConvert.RoundNumeric. Example: InitLoad 200 and Load10
                    // 190 give (10 × 100) / 200 = 5; a Load10 of 210 gives −5.
                    RelaRate10 = DataConvert.RoundNumeric(((InitLoad.Value - Load10.Value) * 100) / InitLoad.Value,2);
                }
                else
                {
                    RelaRate10 = null;
                }
            }
            // These are separate ifs, not else-ifs, because a change to InitLoad must reach all
            // three blocks.
            if (propertyName == "InitLoad" || propertyName == "Load72")
            {
                if (InitLoad != null && Load72 != null && InitLoad != 0)
                {
                    // Same formula with the 72 h force: InitLoad 80 and Load72 76 give 400 / 80 =
                    // 5.
                    RelaRate72 = DataConvert.RoundNumeric(((InitLoad.Value - Load72.Value) * 100) / InitLoad.Value, 2);
                }
                else
                {
                    RelaRate72 = null;
                }
            }
            if (propertyName == "InitLoad" || propertyName == "Load100")
            {
                if (InitLoad != null && Load100 != null && InitLoad != 0)
                {
                    RelaRate100 = DataConvert.RoundNumeric(((InitLoad.Value - Load100.Value) * 100) / InitLoad.Value, 2);
                }
                else
                {
                    RelaRate100 = null;
                }
            }
        }

    }
}
