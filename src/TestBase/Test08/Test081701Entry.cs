/*
 * Keeps the flash-point and fire-point summary for this test, fed by up to two detail rows.
 * AddNewRow creates each row, numbers it and subscribes to its flash-point and fire-point change
 * events. Each event averages the two rows, or rejects them and sets OverProofInfo when they
 * differ by more than 8. A pressure change through Pp or PpUnit picks a correction value, and a
 * change to PCorrect or to an average recomputes the converted values by adding that correction.
 * The P-prefixed setters report their own names through OnPropertyChanged, and OnValueChangedCals
 * matches those same names, which links the steps into a chain.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test08
{
    /// <summary>
    /// 取样部分
    /// 标识代码8；子代码17
    /// </summary>
    [Serializable]
    public class Test081701Entry : BaseEntry
    {
        #region 字段

        /// <summary>
        /// These messages go into OverProofInfo when the two readings of one point are more than 8
        /// apart. The limit itself lives in the two difference lambdas below.
        /// </summary>
        private const string FLASH_POINT_WRONG_MSG = "两次闪点试验结果差值＞8，请重新试验！";
        private const string FIRE_POINT_WRONG_MSG = "两次燃点试验结果差值＞8，请重新试验！";
        /// <summary>
        /// Upper bound on detail rows. AddNewRow stops at this count, and both average methods read
        /// rows 0 and 1 directly, so they assume exactly this many rows exist.
        /// </summary>
        public const int DETAIL_COUNT = 2;
        
        /// <summary>
        /// 试验编号ID
        /// </summary>
        private string _testserialid;

        /// <summary>
        /// 大气压
        /// </summary>
        private decimal? _p;
        /// <summary>
        /// 平均值(闪点)
        /// </summary>
        private decimal? _tavgflashpoint;
        /// <summary>
        /// 平均值(着火点)
        /// </summary>
        private decimal? _tavgfirepoint;
        /// <summary>
        /// 修正值
        /// </summary>
        private decimal? _correct;
        /// <summary>
        /// 闪点换算值
        /// </summary>
        private decimal? _tflashpointconv;
        /// <summary>
        /// 着火点换算值
        /// </summary>
        private decimal? _tfirepointconv;
        
        /// <summary>
        /// 取样明细实体
        /// </summary>
        private List<Test081701DetailEntry> detailList;
        
        /// <summary>
        /// 大气压常量95.3kPa
        /// </summary>
        private static readonly decimal P95_3KPA = 953M / 10;
        /// <summary>
        /// 大气压常量84.5kPa
        /// </summary>
        private static readonly decimal P84_5KPA = 845M / 10;
        /// <summary>
        /// 大气压常量73.3kPa
        /// </summary>
        private static readonly decimal P73_3KPA = 733M / 10;
        /// <summary>
        /// 715mmHg
        /// </summary>
        private static readonly decimal P715MMHG = 715M;
        /// <summary>
        /// 634mmHg
        /// </summary>
        private static readonly decimal P634MMHG = 634M;
        /// <summary>
        /// 550mmHg
        /// </summary>
        private static readonly decimal P550MMHG = 550M;
        /// <summary>
        /// 修正值常量1
        /// </summary>
        private static readonly decimal CORRECT1 = 28M / 10;
        /// <summary>
        /// 修正值常量2
        /// </summary>
        private static readonly decimal CORRECT2 = 55M / 10;
        #endregion

        #region 方法
        /// <summary>
        /// 两个值的平均值
        /// </summary>
        private Func<decimal, decimal, decimal> GetAvg = (v1, v2) => (v1 + v2) / 2;
        /// <summary>
        /// 求闪点两个值之置是否过差从而再试
        /// </summary>
        private Func<decimal, decimal, bool> GetTFlashPointIsOverDiff = (v1, v2) => Math.Abs(v1 - v2) > 8;
        /// <summary>
        /// 求着火点两个值之置是否过差从而再试
        /// </summary>
        private Func<decimal, decimal, bool> GetTFirePointIsOverDiff = (v1, v2) => Math.Abs(v1 - v2) > 8;
        /// <summary>
        /// 求闪点换算值
        /// </summary>
        private Func<decimal, decimal, decimal> GetTFlashPointConv = (value, correct) => value + correct;
        /// <summary>
        /// 求着火点换算值
        /// </summary>
        private Func<decimal, decimal, decimal> GetTFirePointConv = (value, correct) => value + correct;
        #endregion

        #region 单位变量
        /// <summary>
        /// P的单位
        /// </summary>
        private string _punit = "kPa";
        #endregion

        #region 属性
        /// <summary>
        /// Starts with an empty list. Rows must be added through AddNewRow, which also wires the
        /// change events, before the averaging handlers can index rows 0 and 1.
        /// </summary>
        public Test081701Entry()
        {
            DetailList = new List<Test081701DetailEntry>();
        }
        /// <summary>
        /// 试验编号ID
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        /// <summary>
        /// 大气压
        /// </summary>
        public decimal? p
        {
            get { return _p; }
            // Setting through this accessor sends no notification. The correction is recomputed
            // only when the value arrives through Pp or PpUnit.
            set { _p = value; }
        }
        /// <summary>
        /// Unit string read by AutoCorrect. Only kPa (the default) and mmHg are recognized, and any
        /// other value leaves PCorrect as it was.
        /// </summary>
        public string pUnit
        {
            get { return _punit; }
            set { _punit = value; }
        }

        /// <summary>
        /// 平均值(闪点)
        /// </summary>
        public decimal? TavgFlashPoint
        {
            get { return _tavgflashpoint; }
            set { _tavgflashpoint = value; }
        }
        /// <summary>
        /// 平均值(着火点)
        /// </summary>
        public decimal? TavgFirePoint
        {
            get { return _tavgfirepoint; }
            set { _tavgfirepoint = value; }
        }
        /// <summary>
        /// 修正值
        /// </summary>
        public decimal? Correct
        {
            get { return _correct; }
            set { _correct = value; }
        }
        /// <summary>
        /// 闪点换算值
        /// </summary>
        public decimal? TFlashPointConv
        {
            get { return _tflashpointconv; }
            set { _tflashpointconv = value; }
        }
        /// <summary>
        /// 着火点换算值
        /// </summary>
        public decimal? TFirePointConv
        {
            get { return _tfirepointconv; }
            set { _tfirepointconv = value; }
        }

        /// <summary>
        /// 大气压
        /// </summary>
        public decimal? Pp
        {
            get { return _p; }
            set
            {
                _p = value;
                OnPropertyChanged("Pp");
            }
        }
        public string PpUnit
        {
            get { return _punit; }
            set
            {
                _punit = value;
                OnPropertyChanged("PpUnit");
            }
        }
        /// <summary>
        /// 平均值(闪点)
        /// </summary>
        public decimal? PTavgFlashPoint
        {
            get { return _tavgflashpoint; }
            set
            {
                _tavgflashpoint = value;
                OnPropertyChanged("PTavgFlashPoint");
            }
        }
        /// <summary>
        /// 平均值(着火点)
        /// </summary>
        public decimal? PTavgFirePoint
        {
            get { return _tavgfirepoint; }
            set
            {
                _tavgfirepoint = value;
                OnPropertyChanged("PTavgFirePoint");
            }
        }
        /// <summary>
        /// 修正值
        /// </summary>
        public decimal? PCorrect
        {
            get { return _correct; }
            set
            {
                _correct = value;
                OnPropertyChanged("PCorrect");
            }
        }
        /// <summary>
        /// 闪点换算值
        /// </summary>
        public decimal? PTFlashPointConv
        {
            get { return _tflashpointconv; }
            // Stored without notification, so assigning a converted value ends the chain here
            // instead of starting another recalculation.
            set { _tflashpointconv = value; }
        }
        /// <summary>
        /// 着火点换算值
        /// </summary>
        public decimal? PTFirePointConv
        {
            get { return _tfirepointconv; }
            set { _tfirepointconv = value; }
        }

        /// <summary>
        /// 取样明细实体
        /// </summary>
        public List<Test081701DetailEntry> DetailList
        {
            get { return detailList; }
            set { detailList = value; }
        }
        #endregion

        #region 事件
        //0817子实体一级实体0881的闪点发生变化
        private void Item_TFlashPointChanged()
        {
            // Subscribed to each row's TFlashPointChanged in AddNewRow. It recomputes the average
            // from both rows.
            AutoTavgFlashPoint();
        }

        /// <summary>
        /// 计算闪点平均值
        /// </summary>
        private void AutoTavgFlashPoint()
        {
            // Clears any earlier warning first, so a stale over-limit message disappears once the
            // readings agree again.
            OverProofInfo = "";
            //保存闪点实验值
            decimal? a = DetailList[0].PTFlashPoint;
            decimal? b = DetailList[1].PTFlashPoint;
            // When one reading is missing, the other is used alone. For example, a null and b 121
            // gives 121 after RoundNumeric with 0 digits.
            if (a == null && b == null)
                PTavgFlashPoint = null;
            else if (a == null)
            {
                PTavgFlashPoint = DataConvert.RoundNumeric(b.Value, 0);
            }
            else if (b == null)
            {
                PTavgFlashPoint = DataConvert.RoundNumeric(a.Value, 0);
            }
            else if (GetTFlashPointIsOverDiff(a.Value, b.Value))
            {
                // Readings more than 8 apart are rejected: the warning is set and the average is
                // cleared. For example, 120 and 129 differ by 9 and are rejected, while 120 and
                // 126 average to 123. A difference of exactly 8 still averages.
                OverProofInfo = FLASH_POINT_WRONG_MSG;
                PTavgFlashPoint = null;
            }
            else
                PTavgFlashPoint = DataConvert.RoundNumeric(GetAvg(a.Value, b.Value), 0);
        }

        //0817子实体一级实体0881的着火点发生变化
        private void Item_TFirePointChanged()
        {
            AutoTavgFirePoint();
        }

        /// <summary>
        /// 计算着火点平均值
        /// </summary>
        private void AutoTavgFirePoint()
        {
            // Same rules as the flash-point average, applied to PTFirePoint. It also clears
            // OverProofInfo, so a flash-point warning is removed when the fire point is
            // recomputed.
            OverProofInfo = "";
            decimal? a = DetailList[0].PTFirePoint;
            decimal? b = DetailList[1].PTFirePoint;
            if (a == null && b == null)
                PTavgFirePoint = null;
            else if (a == null)
            {
                PTavgFirePoint = DataConvert.RoundNumeric(b.Value, 0);
            }
            else if (b == null)
            {
                PTavgFirePoint = DataConvert.RoundNumeric(a.Value, 0);
            }
            else if (GetTFirePointIsOverDiff(a.Value, b.Value))
            {
                OverProofInfo = FIRE_POINT_WRONG_MSG;
                PTavgFirePoint = null;
            }
            else
                PTavgFirePoint = DataConvert.RoundNumeric(GetAvg(a.Value, b.Value), 0);
        }

        /// <summary>
        /// 0817属性变化事件
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // The base handling runs first, then the steps below in order. A new Pp or PpUnit
                // sets PCorrect, and setting PCorrect reports the name handled by the next two
                // checks.
                base.OnValueChangedCals(propertyName);
                if (propertyName == "Pp" || propertyName == "PpUnit")
                {
                    AutoCorrect();
                }

                // PCorrect matches this check and the next, so a new correction recomputes both
                // converted values and calls RefreshData once for each.
                if (propertyName == "PCorrect" || propertyName == "PTavgFlashPoint")
                {
                    AutoTFlashPointConv();
                    if (RefreshData != null)
                    {
                        RefreshData();
                    }
                }
                if (propertyName == "PCorrect" || propertyName == "PTavgFirePoint")
                {
                    AutoTFirePointConv();
                    if (RefreshData != null)
                    {
                        RefreshData();
                    }
                }

            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 自动求修正值
        /// </summary>
        private void AutoCorrect()
        {
            // Picks the correction from the pressure range. Comparisons with a null p are false,
            // so a missing pressure leads to a null correction. For example, 90 kPa gives 2.8, 80
            // kPa gives 5.5 and 100 kPa gives null; in mmHg, 700 gives 2.8 and 600 gives 5.5.
            switch (pUnit)
            {
                case "kPa":
                    //修正值1
                    if (P84_5KPA <= p && p <= P95_3KPA)
                    {
                        PCorrect = CORRECT1;
                        break;
                    }
                    //修正值2
                    else if (P73_3KPA <= p && p < P84_5KPA)
                    {
                        // The first range includes its lower bound and this range stops just below
                        // it, so exactly 84.5 kPa falls into CORRECT1.
                        PCorrect = CORRECT2;
                        break;
                    }
                    else
                    {
                        PCorrect = null;
                        break;
                    }
                case "mmHg":
                    //修正值1
                    if (P634MMHG <= p && p <= P715MMHG)
                    {
                        PCorrect = CORRECT1;
                        break;
                    }
                    //修正值2
                    else if (P550MMHG <= p && p < P634MMHG)
                    {
                        PCorrect = CORRECT2;
                        break;
                    }
                    else
                    {
                        PCorrect = null;
                        break;
                    }
                // An unrecognized unit leaves PCorrect unchanged rather than clearing it.
                default:
                    break;
            }
        }
        /// <summary>
        /// 自动求闪点换算值
        /// </summary>
        private void AutoTFlashPointConv()
        {
            // With no average there is no converted value. Otherwise the correction is added when
            // it is known: an average of 123 with a correction of 2.8 gives 125.8 before
            // RoundNumeric with 0 digits. With no correction, the average is passed on alone.
            if (PTavgFlashPoint == null)
            {
                PTFlashPointConv = null;
                return;
            }
            if (PCorrect == null)
                PTFlashPointConv = DataConvert.RoundNumeric(PTavgFlashPoint.Value, 0);
            else
                PTFlashPointConv = DataConvert.RoundNumeric(GetTFlashPointConv(PTavgFlashPoint.Value, PCorrect.Value), 0);
        }
        /// <summary>
        /// 自动求着火点换算值
        /// </summary>
        private void AutoTFirePointConv()
        {
            // Mirrors the flash-point conversion, using the fire-point average and the same
            // correction.
            if (PTavgFirePoint == null)
            {
                PTFirePointConv = null;
                return;
            }
            if (PCorrect == null)
                PTFirePointConv = DataConvert.RoundNumeric(PTavgFirePoint.Value, 0);
            else
                PTFirePointConv = DataConvert.RoundNumeric(GetTFirePointConv(PTavgFirePoint.Value, PCorrect.Value), 0);
        }
        /// <summary>
        /// 添加新的一行
        /// </summary>
        public void AddNewRow()
        {
            // Calls made once DETAIL_COUNT rows exist are ignored, so the list never grows past
            // two rows through this method.
            if (DetailList.Count >= DETAIL_COUNT)
            {
                return;
            }
            var n = new Test081701DetailEntry();
            // Serial numbers follow list position: the first row gets 1 and the second gets 2.
            n.TestSerial = detailList.Count + 1;
            // Wiring both events here is what lets each row's changes recompute the averages. Rows
            // added to DetailList by other means are not wired.
            n.TFlashPointChanged += new Action(Item_TFlashPointChanged);
            n.TFirePointChanged += new Action(Item_TFirePointChanged);
            DetailList.Add(n);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }
    #endregion
}
