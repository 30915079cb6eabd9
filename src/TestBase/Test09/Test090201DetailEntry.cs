/*
 * Holds one row of mix-design material data and tracks whether the row is still empty. Each value
 * lives in one private field that two properties share. The plain properties only store the value.
 * The P-prefixed properties carry IgnoreProperty, and three of their setters (ratio and both
 * densities) also call OnDetailPropertyChanged. That call raises AutoDate1, then invokes
 * RefreshData, then recomputes IsNullEntry through CheckNull.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test09
{
    /// <summary>
    /// <Test090201 – T配合比设计资料 >
    ///集料类型 MarshallGroupType  int  是
    ///矿料名称 Mineral varchar(50) yes
    ///矿料比例 MineralRatio decimal yes
    ///视密相对密度 dRelativeBulk decimal yes
    ///表干相对密度 dRelativeAprt decmial yes
    /// </summary>
    [Serializable]
    public class Test090201DetailEntry : BaseEntry
    {
        /// <summary>
        /// 试验序号
        /// </summary>
        private int _testdata1id;
        /// <summary>
        /// 试验编号
        /// </summary>
        private string _testserialid;
        /// <summary>
        /// 集料类型
        /// </summary>
        private int _marshallgrouptype = 0;
        /// <summary>
        /// 矿料名称 
        /// </summary>
        private string _mineral;
        /// <summary>
        /// 矿料比例 
        /// </summary>
        private decimal? _mineralratio;
        /// <summary>
        /// 视密相对密度
        /// </summary>
        private decimal? _drelativebulk;
        /// <summary>
        /// 表干相对密度 
        /// </summary>
        private decimal? _drelativeaprt;
        /// <summary>
        /// 试验序号
        /// </summary>
        public int TestData1ID { get { return _testdata1id; } set { _testdata1id = value; } }
        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestSerialID { get { return _testserialid; } set { _testserialid = value; } }
        /// <summary>
        /// 集料类型
        /// </summary>
        public int MarshallGroupType { get { return _marshallgrouptype; } set { _marshallgrouptype = value; } }
        /// <summary>
        /// Shares _marshallgrouptype with MarshallGroupType, and its setter raises no notification,
        /// unlike the ratio and density P setters.
        /// </summary>
        [IgnoreProperty]
        /// <summary>
        /// 集料类型
        /// </summary>
        public int PMarshallGroupType { get { return _marshallgrouptype; } set { _marshallgrouptype = value; } }
        /// <summary>
        /// 矿料名称
        /// </summary>
        public string Mineral { get { return _mineral; } set { _mineral = value; } }
        [IgnoreProperty]
        /// <summary>
        /// 矿料名称
        /// </summary>
        public string PMineral { get { return _mineral; } set { _mineral = value; } }
        /// <summary>
        /// 矿料比例
        /// </summary>
        public decimal? MineralRatio { get { return _mineralratio; } set { _mineralratio = value; } }
        /// <summary>
        /// Setting through here rather than MineralRatio runs OnDetailPropertyChanged, so
        /// subscribers and IsNullEntry follow the new value.
        /// </summary>
        [IgnoreProperty]
        /// <summary>
        /// 矿料比例
        /// </summary>
        public decimal? PMineralRatio { get { return _mineralratio; } set { _mineralratio = value; OnDetailPropertyChanged("PMineralRatio"); } }
        /// <summary>
        /// 视密相对密度
        /// </summary>
        public decimal? dRelativeBulk { get { return _drelativebulk; } set { _drelativebulk = value; } }
        [IgnoreProperty]
        /// <summary>
        /// 视密相对密度
        /// </summary>
        public decimal? PdRelativeBulk { get { return _drelativebulk; } set { _drelativebulk = value; OnDetailPropertyChanged("PdRelativeBulk"); } }
        /// <summary>
        /// 表干相对密度
        /// </summary>
        public decimal? dRelativeAprt { get { return _drelativeaprt; } set { _drelativeaprt = value; } }
        [IgnoreProperty]
        /// <summary>
        /// 表干相对密度
        /// </summary>
        public decimal? PdRelativeAprt { get { return _drelativeaprt; } set { _drelativeaprt = value; OnDetailPropertyChanged("PdRelativeAprt"); } }

        /// <summary>
        /// NonSerialized keeps the handler out of binary serialization of the row; it is invoked
        /// after every notifying setter.
        /// </summary>
        [NonSerialized]
        public Test090201EntryRefreshData RefreshData;

        [NonSerialized]
        public Test090201EntryShowAvgMessage RefreshMsg; 

        /// <summary>
        /// Backing delegate for the AutoDate1 event, kept out of serialization like the other
        /// handlers.
        /// </summary>
        [NonSerialized]
        private Test090201EntryAutoDate1 autoDate1;
        public event Test090201EntryAutoDate1 AutoDate1 {
            // Synchronized locks on the instance, so concurrent add and remove calls on the same
            // row cannot interleave while the delegate is combined.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.autoDate1 += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.autoDate1 -= value;
            }
        }
        private bool isNullEntry;
        public bool IsNullEntry {
            get {
                return this.isNullEntry;
            }
            private set {
                this.isNullEntry = value;
            }
        }
        /// <summary>
        /// A new row starts marked as empty until CheckNull sees a typed value.
        /// </summary>
        public Test090201DetailEntry() {
            this.IsNullEntry = true;
        }
        /// <summary>
        /// Steps run in a fixed order: AutoDate1 for the three watched names, then RefreshData,
        /// then CheckNull. Any exception is logged with its message and stack trace, then rethrown
        /// to the setter's caller.
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName) {
            try {
                // The three setters in this class that call here pass one of these names, so
                // AutoDate1 fires on each of them.
                if (propertyName == "PMineralRatio" || propertyName == "PdRelativeBulk" || propertyName == "PdRelativeAprt") {
                    if (this.autoDate1 != null) {
                        this.autoDate1();
                    }
                }
                if (RefreshData != null)
                {
                    RefreshData();
                }
                // Runs last, so IsNullEntry matches the field values as they stand after the
                // handlers have returned.
                this.CheckNull();
            } catch (Exception ex) {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        public void CheckNull() {
            // The row counts as empty only when Mineral is null or "" and all three numbers are
            // null. For example, MineralRatio = 0 makes it non-empty because 0 is not null.
            this.IsNullEntry = string.IsNullOrEmpty(this.Mineral) && this.MineralRatio == null && this.dRelativeBulk == null && this.dRelativeAprt == null;
        }
        /// <summary>
        /// Marks the row as empty whatever its values are, until the next CheckNull call recomputes
        /// the flag.
        /// </summary>
        public void SetNoNull() {
            IsNullEntry = true; ;
        }
    }
}
