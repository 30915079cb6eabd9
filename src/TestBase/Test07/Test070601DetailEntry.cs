/*
 * Holds two parallel moisture-content trials for one soil sample and recalculates them as the
 * readings change. Most P-prefixed setters store their value and call OnDetailPropertyChanged,
 * which fills in the dependent P-properties. Because those setters call it again, one edit
 * cascades from box masses to water and dry-soil masses, then to each trial's moisture content,
 * then to the average and the over-limit message. The plain properties share the same fields but
 * store without recalculating. Messages go to SetMsg subscribers and RefreshMsg, RefreshData is
 * invoked after every step, and CheckNull tells whether the row holds any data.
 */
using System;
using System.Runtime.CompilerServices;

namespace Entry.TestBase.Test07
{
    /// <summary>
    /// 表面含水量检测委托
    /// </summary>
    /// <param name="value">值</param>
    public delegate void Test070601EntrySetStr(string value);
    /// <summary>
    /// 成型含水量检测明细
    /// </summary>
    [Serializable]
    public class Test070601DetailEntry : BaseEntry
    {
        /// <summary>
        /// 两个含水量的平行差值超限，请重新试验！
        /// </summary>
        private const string Msg = "两个含水量的平行差值超限，请重新试验！";

        /// <summary>
        /// 刷新检测数据
        /// </summary>
        [NonSerialized]
        public Test070601EntryRefreshData RefreshData;
        /// <summary>
        /// 设置平均值消息
        /// </summary>
        [NonSerialized]
        public Test070601EntryShowAvgMessage RefreshMsg;
        /// <summary>
        /// 设置消息委托
        /// </summary>
        [NonSerialized]
        private Test070601EntrySetStr setMsgHandler;
        /// <summary>
        /// 设置消息委托
        /// </summary>
        public event Test070601EntrySetStr SetMsg
        {
            // Add and remove lock on this instance, so subscribers added from several threads do
            // not overwrite each other's changes to setMsgHandler; the handler field is not
            // serialized, so subscriptions do not survive serialization.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { setMsgHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { setMsgHandler -= value; }
        }
        /// <summary>
        /// TestData1ID and TestSerialID have no P-prefixed counterpart, and PTestSerial only stores
        /// its value; none of the three starts a calculation or is checked by CheckNull.
        /// </summary>
        private int _testdata1id;
        /// <summary>
        /// 数据1ID
        /// </summary>
        public int TestData1ID
        {
            get { return _testdata1id; }
            set
            {
                _testdata1id = value;
            }
        }

        private string _testserialid;
        /// <summary>
        /// 试验编号主键
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
            }
        }

        private int? _testserial;
        /// <summary>
        /// 试验序号
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
            }
        }

        private string _box_1st;
        /// <summary>
        /// 第一次盒号
        /// </summary>
        public string Box_1st
        {
            get { return _box_1st; }
            set
            {
                _box_1st = value;
            }
        }

        /// <summary>
        /// The plain m- and w-properties write the same fields as their P-prefixed counterparts but
        /// start no calculation, so values set through them leave the derived fields as they were.
        /// </summary>
        private decimal? _m1_1st;
        /// <summary>
        /// 第一次盒质量m1(g)
        /// </summary>
        public decimal? m1_1st
        {
            get { return _m1_1st; }
            set
            {
                _m1_1st = value;
            }
        }

        private decimal? _m2_1st;
        /// <summary>
        /// 第一次盒加湿土质量m2(g)
        /// </summary>
        public decimal? m2_1st
        {
            get { return _m2_1st; }
            set
            {
                _m2_1st = value;
            }
        }

        private decimal? _m3_1st;
        /// <summary>
        /// 第一次盒加干土质量m3(g)
        /// </summary>
        public decimal? m3_1st
        {
            get { return _m3_1st; }
            set
            {
                _m3_1st = value;
            }
        }

        private decimal? _mwater1st;
        /// <summary>
        /// 第一次水份质量mw(g)
        /// </summary>
        public decimal? mWater1st
        {
            get { return _mwater1st; }
            set
            {
                _mwater1st = value;
            }
        }

        private decimal? _mdry1st;
        /// <summary>
        /// 第一次干土质量ms(g)
        /// </summary>
        public decimal? mDry1st
        {
            get { return _mdry1st; }
            set
            {
                _mdry1st = value;
            }
        }

        private decimal? _w1st;
        /// <summary>
        /// 第一次含水率w(%)
        /// </summary>
        public decimal? w1st
        {
            get { return _w1st; }
            set
            {
                _w1st = value;
            }
        }

        private string _box_2nd;
        /// <summary>
        /// 第二次盒号
        /// </summary>
        public string Box_2nd
        {
            get { return _box_2nd; }
            set
            {
                _box_2nd = value;
            }
        }

        private decimal? _m1_2nd;
        /// <summary>
        /// 第二次盒质量m1(g)
        /// </summary>
        public decimal? m1_2nd
        {
            get { return _m1_2nd; }
            set
            {
                _m1_2nd = value;
            }
        }

        private decimal? _m2_2nd;
        /// <summary>
        /// 第二次盒加湿土质量m2(g)
        /// </summary>
        public decimal? m2_2nd
        {
            get { return _m2_2nd; }
            set
            {
                _m2_2nd = value;
            }
        }

        private decimal? _m3_2nd;
        /// <summary>
        /// 第二次盒加干土质量m3(g)
        /// </summary>
        public decimal? m3_2nd
        {
            get { return _m3_2nd; }
            set
            {
                _m3_2nd = value;
            }
        }

        private decimal? _mwater2nd;
        /// <summary>
        /// 第二次水份质量mw(g)
        /// </summary>
        public decimal? mWater2nd
        {
            get { return _mwater2nd; }
            set
            {
                _mwater2nd = value;
            }
        }

        private decimal? _mdry2nd;
        /// <summary>
        /// 第二次干土质量ms(g)
        /// </summary>
        public decimal? mDry2nd
        {
            get { return _mdry2nd; }
            set
            {
                _mdry2nd = value;
            }
        }

        private decimal? _w2nd;
        /// <summary>
        /// 第2次含水率w(%)
        /// </summary>
        public decimal? w2nd
        {
            get { return _w2nd; }
            set
            {
                _w2nd = value;
            }
        }

        private decimal? _wavg;
        /// <summary>
        /// 含水率平均值
        /// </summary>
        public decimal? wAvg
        {
            get { return _wavg; }
            set
            {
                _wavg = value;
            }
        }

        /// <summary>
        /// 试验序号
        /// </summary>
        public int? PTestSerial
        {
            // Unlike the other P-prefixed properties, this one does not call
            // OnDetailPropertyChanged, so changing it starts no recalculation or refresh.
            get { return _testserial; }
            set
            {
                _testserial = value;
            }
        }

        /// <summary>
        /// 第一次盒号
        /// </summary>
        public string PBox_1st
        {
            get { return _box_1st; }
            set
            {
                _box_1st = value;
                // The box label feeds no formula, but the call still ends in RefreshData.
                OnDetailPropertyChanged("PBox_1st");
            }
        }

        /// <summary>
        /// 第一次盒质量m1(g)
        /// </summary>
        public decimal? Pm1_1st
        {
            get { return _m1_1st; }
            set
            {
                // Pm1_1st is the empty box mass and only enters the dry-soil mass.
                _m1_1st = value;

                OnDetailPropertyChanged("Pm1_1st");

            }
        }

        /// <summary>
        /// 第一次盒加湿土质量m2(g)
        /// </summary>
        public decimal? Pm2_1st
        {
            get { return _m2_1st; }
            set
            {
                _m2_1st = value;
                OnDetailPropertyChanged("Pm2_1st");
            }
        }

        /// <summary>
        /// 第一次盒加干土质量m3(g)
        /// </summary>
        public decimal? Pm3_1st
        {
            get { return _m3_1st; }
            set
            {
                _m3_1st = value;
                OnDetailPropertyChanged("Pm3_1st");
            }
        }

        /// <summary>
        /// 第一次水份质量mw(g)
        /// </summary>
        public decimal? PmWater1st
        {
            get { return _mwater1st; }
            set
            {
                _mwater1st = value;
                OnDetailPropertyChanged("PmWater1st");
            }
        }

        /// <summary>
        /// 第一次干土质量ms(g)
        /// </summary>
        public decimal? PmDry1st
        {
            get { return _mdry1st; }
            set
            {
                _mdry1st = value;
                OnDetailPropertyChanged("PmDry1st");
            }
        }

        /// <summary>
        /// 第一次含水率w(%)
        /// </summary>
        public decimal? Pw1st
        {
            get { return _w1st; }
            set
            {
                _w1st = value;
                OnDetailPropertyChanged("Pw1st");
            }
        }

        /// <summary>
        /// 第二次盒号
        /// </summary>
        public string PBox_2nd
        {
            get { return _box_2nd; }
            set
            {
                _box_2nd = value;
                OnDetailPropertyChanged("PBox_2nd");
            }
        }

        /// <summary>
        /// 第二次盒质量m1(g)
        /// </summary>
        public decimal? Pm1_2nd
        {
            get { return _m1_2nd; }
            set
            {
                _m1_2nd = value;
                OnDetailPropertyChanged("Pm1_2nd");
            }
        }

        /// <summary>
        /// 第二次盒加湿土质量m2(g)
        /// </summary>
        public decimal? Pm2_2nd
        {
            get { return _m2_2nd; }
            set
            {
                _m2_2nd = value;
                OnDetailPropertyChanged("Pm2_2nd");

            }
        }

        /// <summary>
        /// 第二次盒加干土质量m3(g)
        /// </summary>
        public decimal? Pm3_2nd
        {
            get { return _m3_2nd; }
            set
            {
                _m3_2nd = value;
                OnDetailPropertyChanged("Pm3_2nd");
            }
        }

        /// <summary>
        /// 第二次水份质量mw(g)
        /// </summary>
        public decimal? PmWater2nd
        {
            get { return _mwater2nd; }
            set
            {
                _mwater2nd = value;
                OnDetailPropertyChanged("PmWater2nd");
            }
        }

        /// <summary>
        /// 第二次干土质量ms(g)
        /// </summary>
        public decimal? PmDry2nd
        {
            get { return _mdry2nd; }
            set
            {
                _mdry2nd = value;
                OnDetailPropertyChanged("PmDry2nd");
            }
        }

        /// <summary>
        /// 第2次含水率w(%)
        /// </summary>
        public decimal? Pw2nd
        {
            get { return _w2nd; }
            set
            {
                _w2nd = value;
                OnDetailPropertyChanged("Pw2nd");
            }
        }

        /// <summary>
        /// 含水率平均值
        /// </summary>
        public decimal? PwAvg
        {
            get { return _wavg; }
            set
            {
                _wavg = value;
                OnDetailPropertyChanged("PwAvg");
            }
        }

        /// <summary>
        /// Set to Msg when the two trials disagree too much, and to an empty string each time the
        /// average is recalculated; its setter forwards the text to SetMsg subscribers.
        /// </summary>
        private string _overProofInfo;
        /// <summary>
        /// 平均值超限提示信息
        /// </summary>
        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set
            {
                _overProofInfo = value;
                OnDetailPropertyChanged("OverProofInfo");
            }
        }

        /// <summary>
        /// 计算求水质量
        /// </summary>
        private Func<decimal, decimal, decimal> GetmWater = (arg1, arg2) => arg1 - arg2;
        /// <summary>
        /// 计算求干土质量
        /// </summary>
        private Func<decimal, decimal, decimal> GetmDry = (arg1, arg2) => arg1 - arg2;
        /// <summary>
        /// 计算求含水率
        /// </summary>
        private Func<decimal, decimal, decimal> Getw = (arg1, arg2) => arg1 / arg2 * 100;

        /// <summary>
        /// 平均值检测超限检测
        /// </summary>
        private Func<decimal, decimal, bool> IsOverDiff = (arg1, arg2) =>
        {
            // The allowed spread between trials grows with the average: at most 0.5 for an average
            // up to 7, at most 1 above 7 up to 40, and at most 2 above 40; exceeding it returns
            // true. An average of 7 with a spread of 0.6 is over the limit, while 7.01 with 0.6 is
            // not.
            if ((arg1 <= 7 && arg2 > 0.5m) || (arg1 > 7 && arg1 <= 40 && arg2 > 1) || (arg1 > 40 && arg2 > 2))
            {
                return true;
            }
            return false;
        };


        /// <summary>
        /// 明细数据改变处理
        /// PmWater1st=（Pm2_1st-Pm3_1st)  PmDry1st＝（Pm3_1st-Pm1_1st) Pw1st=（PmWater1st/PmDry1st）*100
        /// PmWater2nd=（Pm2_2nd-Pm3_2nd)  PmDry2nd＝（Pm3_2nd-Pm1_2nd) Pw2nd=（PmWater2nd/PmDry2nd）*100
        /// PwAvg取Pw1st和Pw2nd的平均值，平行差值超限时提示重新试验。
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                // Water mass is the wet box mass minus the dry box mass, so Pm2_1st 50 and Pm3_1st
                // 45 give PmWater1st 5.00; assigning it re-enters this method, which carries the
                // change on to Pw1st.
                if (propertyName == "Pm2_1st" || propertyName == "Pm3_1st")
                {
                    if (Pm2_1st != null && Pm3_1st != null)
                        PmWater1st = Utlity.DataConvert.RoundNumeric(GetmWater(Pm2_1st.Value, Pm3_1st.Value), 2);
                    else
                        PmWater1st = null;
                }

                // Dry-soil mass is the dry box mass minus the empty box mass, so Pm3_1st 45 and
                // Pm1_1st 20 give 25.00; Pm3_1st appears in both branches, so one change to it
                // updates both masses.
                if (propertyName == "Pm3_1st" || propertyName == "Pm1_1st")
                {
                    if (Pm3_1st != null && Pm1_1st != null)
                        PmDry1st = Utlity.DataConvert.RoundNumeric(GetmDry(Pm3_1st.Value, Pm1_1st.Value), 2);
                    else
                        PmDry1st = null;
                }

                if (propertyName == "PmWater1st" || propertyName == "PmDry1st")
                {
                    // A zero dry mass would divide by zero, so Pw1st is cleared instead; with 5
                    // and 25 the content is 5 / 25 × 100 = 20.00.
                    if (PmWater1st != null && PmDry1st != null && PmDry1st != 0.0m)
                        Pw1st = Utlity.DataConvert.RoundNumeric(Getw(PmWater1st.Value, PmDry1st.Value), 2);
                    else
                        Pw1st = null;
                }

                // The second trial repeats the same three steps with its own fields.
                if (propertyName == "Pm2_2nd" || propertyName == "Pm3_2nd")
                {
                    if (Pm2_2nd != null && Pm3_2nd != null)
                        PmWater2nd = Utlity.DataConvert.RoundNumeric(GetmWater(Pm2_2nd.Value, Pm3_2nd.Value), 2);
                    else
                        PmWater2nd = null;
                }

                if (propertyName == "Pm3_2nd" || propertyName == "Pm1_2nd")
                {
                    if (Pm3_2nd != null && Pm1_2nd != null)
                        PmDry2nd = Utlity.DataConvert.RoundNumeric(GetmDry(Pm3_2nd.Value, Pm1_2nd.Value), 2);
                    else
                        PmDry2nd = null;
                }

                if (propertyName == "PmWater2nd" || propertyName == "PmDry2nd")
                {
                    if (PmWater2nd != null && PmDry2nd != null && PmDry2nd != 0.0m)
                        Pw2nd = Utlity.DataConvert.RoundNumeric(Getw(PmWater2nd.Value, PmDry2nd.Value), 2);
                    else
                        Pw2nd = null;
                }

                if (propertyName == "Pw1st" || propertyName == "Pw2nd")
                {
                    // Clearing first sends an empty message to subscribers, so an earlier
                    // over-limit warning disappears once the trials change.
                    OverProofInfo = string.Empty;

                    // When only one trial has a result, that value becomes the average with no
                    // spread check.
                    if (Pw1st == null && Pw2nd != null)
                    {
                        PwAvg = Pw2nd;
                    }
                    else if (Pw1st != null && Pw2nd == null)
                    {
                        PwAvg = Pw1st;
                    }
                    else if (Pw1st != null && Pw2nd != null)
                    {
                        // The average is rounded to two places, so 20.00 and 20.80 give 20.40.
                        decimal? avrData = Utlity.DataConvert.RoundNumeric(((Pw1st.Value + Pw2nd.Value) / 2), 2);

                        // A null from RoundNumeric clears the average rather than keeping the old
                        // one.
                        if (avrData == null)
                        {
                            PwAvg = null;
                        }
                        else
                        {
                            decimal diffValue = Math.Abs(Pw1st.Value - Pw2nd.Value);
                            // The spread is judged against the rounded average. 20.00 and 20.80
                            // differ by 0.80, which is within the limit of 1, so PwAvg becomes
                            // 20.40. 20.00 and 21.50 differ by 1.50, so PwAvg is cleared and the
                            // warning is set.
                            if (IsOverDiff(avrData.Value, diffValue))
                            {
                                PwAvg = null;
                                OverProofInfo = Msg;
                            }
                            else
                            {
                                PwAvg = avrData;
                            }
                        }
                    }
                    else
                    {
                        // Neither trial has a result, so the average is cleared.
                        PwAvg = null;
                    }
                }

                if (propertyName == "OverProofInfo")
                {
                    // RefreshMsg runs only when someone has subscribed to SetMsg.
                    if (setMsgHandler != null)
                    {
                        setMsgHandler(OverProofInfo);
                        if (RefreshMsg != null) RefreshMsg();
                    }
                }

                // This runs at the end of every call, including the nested ones from derived
                // setters, so one edit to Pm3_1st can trigger RefreshData several times.
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception exc)
            {
                // Errors are logged with their stack trace and rethrown.
                Utlity.LogManage.GetInstance().WriteError(exc.Message + "\n" + exc.StackTrace);
                throw exc;
            }
        }

        /// <summary>
        /// 检查检测表中所有数据是否都为空,都为空时检测表不被保存.避免存入无用信息
        /// </summary>
        /// <returns></returns>
        public bool CheckNull()
        {
            // Only the fifteen P-prefixed measurement and result values are checked; the IDs, the
            // serial number and OverProofInfo are ignored, so a row holding only those still
            // counts as empty.
            if (string.IsNullOrEmpty(this.PBox_1st) && this.Pm1_1st == null && this.Pm2_1st == null && this.Pm3_1st == null && this.PmWater1st == null && this.PmDry1st == null && this.Pw1st == null
                && string.IsNullOrEmpty(this.PBox_2nd) && this.Pm1_2nd == null && this.Pm2_2nd == null && this.Pm3_2nd == null && this.PmWater2nd == null && this.PmDry2nd == null && this.Pw2nd == null && this.PwAvg == null
                )
            {
                // True means every checked value is null or empty, and the row should not be
                // saved.
                return true;
            }
            return false;

        }
    }
}
