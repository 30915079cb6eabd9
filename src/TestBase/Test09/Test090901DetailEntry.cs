/*
 * Holds one run of a fine-aggregate test: the empty cylinder mass, the cylinder-plus-mixture mass,
 * a third mass, and the percentage derived from them. Plain properties and their P-prefixed twins
 * share backing fields, and only the P setters call OnDetailPropertyChanged. A change to any of
 * the three masses recomputes PPctLoss, and setting PPctLoss raises AutoAvgPctLoss. Each handled
 * change then invokes RefreshData and recomputes IsNullEntry.
 */
using System;

namespace Entry.TestBase.Test09
{
    /// <summary>
    /// 细集料棱角性试验试验
    /// </summary>
    [Serializable]
    public class Test090901DetailEntry : BaseEntry
    {
        /// <summary>
        /// 是否是空的实体
        /// </summary>
        public bool IsNullEntry { get; private set; }
        /// <summary>
        /// 刷新数据
        /// </summary>
        [NonSerialized]
        public Test090901EntryRefreshData RefreshData;
        /// <summary>
        /// 刷新信息
        /// </summary>
        [NonSerialized]
        public Test090901EntryShowAvgMessage RefreshMsg;
        /// <summary>
        /// 自动刷新值
        /// </summary>
        [field: NonSerialized]
        public event Test090901EntryAutoAvg AutoAvgPctLoss;
        private int _testdata1id; //整数,试验方案数表ID
                                  /// <summary>
                                  /// 试验方案数表ID
                                  /// </summary>
        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }
        private string _testserialid; //string(40),试验序号。若单次试验，只填一个，；双次试验或三次，每次填一次，用逗号隔开。
                                      /// <summary>
                                      /// 试验序号。若单次试验，只填一个，；双次试验或三次，每次填一次，用逗号隔开。
                                      /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        private int? _testserial; //整数,试验序号
                                  /// <summary>
                                  /// 试验序号
                                  /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }
        private decimal? _mbeaker; //decimal(7,2),空量筒质量
                                   /// <summary>
                                   /// 空量筒质量
                                   /// </summary>
        public decimal? mBeaker
        {
            get { return _mbeaker; }
            set { _mbeaker = value; }
        }
        private decimal? _mbeakermixture; //decimal(7,2),量筒与混合料质量
                                          /// <summary>
                                          /// 量筒与混合料质量
                                          /// </summary>
        public decimal? mBeakerMixture
        {
            get { return _mbeakermixture; }
            set { _mbeakermixture = value; }
        }
        private decimal? _mbeakeradhe; //decimal(7,2),量筒内混合料质量
                                       /// <summary>
                                       /// 量筒内混合料质量
                                       /// </summary>
        public decimal? mBeakerAdhe
        {
            get { return _mbeakeradhe; }
            set { _mbeakeradhe = value; }
        }
        /// <summary>
        /// A percentage stored through PctLoss raises no AutoAvgPctLoss; set PPctLoss to raise it.
        /// </summary>
        private decimal? _pctloss; //decimal(4,2),百分率
                                   /// <summary>
                                   /// 百分率
                                   /// </summary>
        public decimal? PctLoss
        {
            get { return _pctloss; }
            set { _pctloss = value; }
        }


        /// <summary>
        /// 空量筒质量
        /// </summary>
        public decimal? PmBeaker
        {
            get { return _mbeaker; }
            // Each of the three mass setters recomputes PPctLoss at once, so PPctLoss stays null
            // while any of the masses is missing.
            set { _mbeaker = value; OnDetailPropertyChanged("PmBeaker"); }
        }
        /// <summary>
        /// 量筒与混合料质量
        /// </summary>
        public decimal? PmBeakerMixture
        {
            get { return _mbeakermixture; }
            set { _mbeakermixture = value; OnDetailPropertyChanged("PmBeakerMixture"); }
        }
        /// <summary>
        /// 量筒内混合料质量
        /// </summary>
        public decimal? PmBeakerAdhe
        {
            get { return _mbeakeradhe; }
            set { _mbeakeradhe = value; OnDetailPropertyChanged("PmBeakerAdhe"); }
        }
        /// <summary>
        /// 百分率
        /// </summary>
        public decimal? PPctLoss
        {
            get { return _pctloss; }
            // Every assignment, including the one made by the recalculation, raises
            // AutoAvgPctLoss.
            set { _pctloss = value; OnDetailPropertyChanged("PPctLoss"); }
        }

        /// <summary>
        /// The arguments are (PmBeakerAdhe, PmBeaker, PmBeakerMixture), and the result is (adhe -
        /// beaker) * 100 / (mixture - beaker). For example, 120, 100 and 300 give 20 * 100 / 200 =
        /// 10.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetPctLoss = (arg1, arg2, arg3) => (arg1 - arg2) * 100 / (arg3 - arg2);

        /// <summary>
        /// 构造试验方案数表属性实体
        /// </summary>
        public Test090901DetailEntry() { IsNullEntry = true; }

        /// <summary>
        /// 当子实体某个属性改变时触发的事件
        /// </summary>
        /// <param name="propertyName">改变的属性名称</param>
        private void OnDetailPropertyChanged(string propertyName)
        {
            // Failures are logged with their message and stack trace, then rethrown to the caller
            // of the setter.
            try
            {
                if (propertyName == "PmBeakerAdhe" || propertyName == "PmBeaker" || propertyName == "PmBeakerMixture")
                {
                    // The denominator check matches GetPctLoss: a mixture mass equal to the empty
                    // cylinder mass would divide by zero, so that case yields null, just like a
                    // missing mass.
                    if (PmBeakerAdhe != null && PmBeaker != null
                        && PmBeakerMixture != null && PmBeakerMixture - PmBeaker != 0
                        )
                    {
                        // The result goes through RoundNumeric with 2 digits. Assigning through
                        // PPctLoss re-enters this method, so AutoAvgPctLoss fires in the nested
                        // call, and RefreshData and CheckNull run in both the nested and the outer
                        // call.
                        PPctLoss = Utlity.DataConvert.RoundNumeric(GetPctLoss(PmBeakerAdhe.Value, PmBeaker.Value
                            , PmBeakerMixture.Value), 2);
                    }
                    else
                    {
                        // Clearing also goes through PPctLoss, so AutoAvgPctLoss fires when a run
                        // becomes incomplete as well.
                        PPctLoss = null;
                    }
                }
                if (propertyName == "PPctLoss")
                {
                    // The event field is NonSerialized, so after deserialization it has no
                    // subscribers until handlers are added again.
                    if (AutoAvgPctLoss != null)
                        AutoAvgPctLoss();
                }

                if (RefreshData != null)
                    RefreshData();
                // The entry is empty only while all three masses are null; PctLoss is not
                // considered.
                CheckNull();
            }
            catch (Exception e)
            {
                Utlity.LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }

        /// <summary>
        /// 检查是否是空实体
        /// </summary>
        private void CheckNull()
        { IsNullEntry = mBeaker == null && mBeakerMixture == null && mBeakerAdhe == null; }

        /// <summary>
        /// 设置非空实体
        /// </summary>
        public void SetNoNull()
        {
            // Sets IsNullEntry back to true; CheckNull recomputes it on the next handled P setter
            // change.
            IsNullEntry = true;
        }
    }
}
