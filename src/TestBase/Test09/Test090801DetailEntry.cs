/*
 * Holds one mineral row of the asphalt mixture maximum theoretical relative density test, with
 * mineral kind, dosage, and bulk and apparent relative densities. Each value has two properties
 * sharing one backing field: the plain ones store silently, while the P-prefixed ones other than
 * PMineral go through OnDetailPropertyChanged. That path raises AutoDate1, then calls the
 * RefreshData delegate, then recomputes IsNullEntry, so handlers run before the empty-row flag is
 * updated.
 */
using System;
using System.Windows.Forms;
using Utlity;

namespace Entry.TestBase.Test09
{
    /// <summary>
    /// 沥青混合料最大理论相对密度
    /// 说明:
    /// 明细实体类
    /// </summary>
    [Serializable]
    public class Test090801DetailEntry : BaseEntry
    {
        /// <summary>
        /// Not serialized, so a deserialized row starts with no subscribers; both this event and
        /// RefreshData are null-checked before use.
        /// </summary>
        [field: NonSerialized]
        public event Test090801EntryAutoDate1 AutoDate1;

        [NonSerialized]
        public Test090801EntryRefreshData RefreshData;
        [NonSerialized]
        public Test090801EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// True when the row has no mineral text and all three numbers are null; only the
        /// constructor, CheckNull and SetNoNull change it.
        /// </summary>
        public bool IsNullEntry { get; private set; }

        #region 数据实体
        private int _testdata1id;
        /// <summary>
        /// 流水号
        /// </summary>
        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }
        private string _testserialid;
        /// <summary>
        /// 主试验流水号
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        private string _mineral;
        /// <summary>
        /// 矿料种类
        /// </summary>
        public string Mineral
        {
            get { return _mineral; }
            set { _mineral = value; }
        }
        private decimal? _mineralratio;
        /// <summary>
        /// 矿料用量
        /// </summary>
        public decimal? MineralRatio
        {
            get { return _mineralratio; }
            set { _mineralratio = value; }
        }
        private decimal? _drelativebulk;
        /// <summary>
        /// 矿料毛体积相对密度
        /// </summary>
        public decimal? dRelativeBulk
        {
            get { return _drelativebulk; }
            set { _drelativebulk = value; }
        }
        private decimal? _drelativeaprt;
        /// <summary>
        /// 矿料表观相对密度
        /// </summary>
        public decimal? dRelativeAprt
        {
            get { return _drelativeaprt; }
            set { _drelativeaprt = value; }
        }
        #endregion
        #region 数据显示
        /// <summary>
        /// Writes the same field as Mineral but, unlike the other P setters, raises no callback, so
        /// entering only a mineral name leaves IsNullEntry unchanged until a numeric P property is
        /// set.
        /// </summary>
        [IgnoreProperty]
        public string PMineral
        {
            get { return _mineral; }
            set { _mineral = value; }
        }
        [IgnoreProperty]
        public decimal? PMineralRatio
        {
            get { return _mineralratio; }
            set { _mineralratio = value; OnDetailPropertyChanged("PMineralRatio"); }
        }
        [IgnoreProperty]
        public decimal? PdRelativeBulk
        {
            get { return _drelativebulk; }
            set { _drelativebulk = value; OnDetailPropertyChanged("PdRelativeBulk"); }
        }
        [IgnoreProperty]
        public decimal? PdRelativeAprt
        {
            get { return _drelativeaprt; }
            set { _drelativeaprt = value; OnDetailPropertyChanged("PdRelativeAprt"); }
        }

        #endregion

        public Test090801DetailEntry()
        {
            // Every new row starts flagged as null until CheckNull sees a typed value.
            IsNullEntry = true;
        }     
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                if (propertyName == "PMineralRatio" || propertyName == "PdRelativeBulk" || propertyName == "PdRelativeAprt")
                {                    
                    if (AutoDate1!=null)
                        AutoDate1();                    
                }
                if (RefreshData != null)
                {
                    RefreshData();
                }
                // Runs last, after the callbacks, so a handler reading IsNullEntry still sees the
                // previous value.
                CheckNull();
            }
            catch (Exception er)
            {
                // Logs message and stack trace and then rethrows, so the setter that triggered the
                // callback fails as well.
                LogManage.GetInstance().WriteError(er.Message + "\n" + er.StackTrace);
                throw er;
            }
        }
        private void CheckNull()
        {
            // An empty string counts as no mineral; e.g. a row with only MineralRatio 30 is not
            // null, and setting it back to null with Mineral empty makes it null again.
            IsNullEntry = string.IsNullOrEmpty(Mineral) && MineralRatio == null && dRelativeBulk == null && dRelativeAprt == null;
        }
        public void SetNoNull()
        {
            // Sets the flag to true regardless of the current values; the next CheckNull
            // recomputes it from them.
            IsNullEntry = true;
        }
  
        
    }
}
