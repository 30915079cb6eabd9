/*
 * Models a shrinkage test made of ring and specimen dimensions plus a list of detail rows, and
 * recalculates derived values whenever a value is written through one of the P-prefixed
 * properties. Each P setter stores the shared backing field and calls OnValueChangedCals. That
 * method derives the ring volume from diameter and height, the volume change from ring and dry
 * volume, and each row's line shrink ratio. The derived P setters call it again, so one input
 * change cascades. Detail rows receive the parent's handlers and refresh callback when created by
 * AddNewRow or rewired by InitDetailDelegate, and RefreshData runs after each step whenever it is
 * set.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test01
{
    /// <summary>
    /// 01.02.03	收缩试验
    /// </summary>
    [Serializable]
    public class Test010203Entry : BaseEntry
    {
        /// <summary>
        /// 明细表条数
        /// </summary>
        private const int Detail_count = 9999;
        /// <summary>
        /// 试验刷新数据
        /// </summary>
        [NonSerialized]
        public Test010203EntryRefreshData RefreshData;

        private string _testserialid;

        private decimal? _hring;

        private decimal? _dring;

        private decimal? _vring;

        private decimal? _h;

        private decimal? _d;

        private decimal? _ddrybefore;

        private decimal? _msmplafter;

        private decimal? _vdry;

        private decimal? _pctvshrink;

        private decimal? _cshrink;

        private decimal? _shrinklimit;

        private List<Test010203DetailEntry> detailEntry;

        /// <summary>
        /// 试验序号ID
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
            }
        }
        /// <summary>
        /// 环刀高度 hRing
        /// </summary>
        public decimal? hRing
        {
            // The plain properties share backing fields with the P-prefixed ones but skip
            // OnValueChangedCals, so values written through them trigger no recalculation or
            // refresh.
            get { return _hring; }
            set
            {
                _hring = value;
            }
        }
        /// <summary>
        /// 环刀直径 Dring
        /// </summary>
        public decimal? Dring
        {
            get { return _dring; }
            set
            {
                _dring = value;
            }
        }
        /// <summary>
        /// 环刀的体积 Vring
        /// PI*【 Dring的平方/4】* hring /1000
        /// </summary>
        public decimal? Vring
        {
            get { return _vring; }
            set
            {
                _vring = value;
            }
        }
        /// <summary>
        /// 原状试样厚度 h
        /// </summary>
        public decimal? h
        {
            get { return _h; }
            set
            {
                _h = value;
            }
        }
        /// <summary>
        /// 原状试样直径 D
        /// </summary>
        public decimal? D
        {
            get { return _d; }
            set
            {
                _d = value;
            }
        }
        /// <summary>
        /// 原状试样干密度 dDryBefore
        /// </summary>
        public decimal? dDryBefore
        {
            get { return _ddrybefore; }
            set
            {
                _ddrybefore = value;
            }
        }
        /// <summary>
        /// 试验后试样含水量 mSmplAfter
        /// </summary>
        public decimal? mSmplAfter
        {
            get { return _msmplafter; }
            set
            {
                _msmplafter = value;
            }
        }
        /// <summary>
        /// 原状试样体积 Vdry
        /// </summary>
        public decimal? Vdry
        {
            get { return _vdry; }
            set
            {
                _vdry = value;
            }
        }
        /// <summary>
        /// 原状试样体积变化 pctVshrink
        /// </summary>
        public decimal? PctVshrink
        {
            get { return _pctvshrink; }
            set
            {
                _pctvshrink = value;
            }
        }
        /// <summary>
        /// 竖向收缩率 cShrink
        /// </summary>
        public decimal? Cshrink
        {
            get { return _cshrink; }
            set
            {
                _cshrink = value;
            }
        }
        /// <summary>
        /// 收缩率限值 shrinkLimit
        /// </summary>
        public decimal? ShrinkLimit
        {
            get { return _shrinklimit; }
            set
            {
                _shrinklimit = value;
            }
        }
        /// <summary>
        /// Same field as hRing; writing here recalculates the ring volume and every row's line
        /// shrink ratio.
        /// </summary>
        public decimal? PhRing
        {
            get { return _hring; }
            // OnValueChangedCals invokes RefreshData only when it has been assigned.
            set { _hring = value; OnValueChangedCals("PhRing"); }
        }
        public decimal? PDring
        {
            get { return _dring; }
            set { _dring = value; OnValueChangedCals("PDring"); }
        }
        /// <summary>
        /// Set by the cascade from PhRing or PDring, and in turn recomputes the volume change
        /// percentage.
        /// </summary>
        public decimal? PVring
        {
            get { return _vring; }
            set { _vring = value; OnValueChangedCals("PVring"); }
        }
        public decimal? Ph
        {
            get { return _h; }
            set { _h = value; OnValueChangedCals("Ph"); }
        }
        public decimal? PD
        {
            get { return _d; }
            set { _d = value; OnValueChangedCals("PD"); }
        }
        public decimal? PdDryBefore
        {
            get { return _ddrybefore; }
            set { _ddrybefore = value; OnValueChangedCals("PdDryBefore"); }
        }
        /// <summary>
        /// Writing the water content here copies it into every detail row.
        /// </summary>
        public decimal? PmSmplAfter
        {
            get { return _msmplafter; }
            set { _msmplafter = value; OnValueChangedCals("PmSmplAfter"); }
        }
        public decimal? PVdry
        {
            get { return _vdry; }
            set { _vdry = value; OnValueChangedCals("PVdry"); }
        }
        public decimal? PPctVshrink
        {
            get { return _pctvshrink; }
            set { _pctvshrink = value; OnValueChangedCals("PPctVshrink"); }
        }
        public decimal? PCshrink
        {
            get { return _cshrink; }
            set { _cshrink = value; OnValueChangedCals("PCshrink"); }
        }
        public decimal? PShrinkLimit
        {
            get { return _shrinklimit; }
            set { _shrinklimit = value; OnValueChangedCals("PShrinkLimit"); }
        }
        /// <summary>
        /// Replacing the list does not wire the new rows to this entry; InitDetailDelegate does
        /// that.
        /// </summary>
        public List<Test010203DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }
        public Test010203Entry()
        {
            // Starts with an empty list, so AddNewRow and the loops can run without a null check.
            detailEntry=new List<Test010203DetailEntry>();
        }

        public Test010203Entry(Test010203EntryRefreshData refreshData):this()
        {
            this.RefreshData = refreshData;
        }
        /// <summary>
        /// 值改变计算
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        public override void OnValueChangedCals(string propertyName)
        {
            // Base handling runs first, before any derived value here is updated.
            base.OnValueChangedCals(propertyName);

            //含水量
            if (propertyName == "PmSmplAfter")
            {
                // Copies the same value into each row through the row's own P setter.
                foreach (Test010203DetailEntry detail in DetailEntry)
                {
                    detail.PmSmplAfter = PmSmplAfter;
                }
            }
            if (propertyName == "PhRing" || propertyName == "PDring")
            {
                if (PhRing != null && PDring != null)
                {
                    // Ring volume = D²/4 × π × h / 1000, rounded to 2 places; for D 61.8 and h 20
                    // this is 3819.24/4 × π × 20 / 1000 ≈ 59.99. Setting PVring re-enters this
                    // method with "PVring".
                    PVring = (decimal?)(Utlity.DataConvert.RoundNumeric(GetvRing(PDring.Value, PhRing.Value), 2));
                }
                else
                {
                    // If either dimension is missing the volume is cleared, which in turn clears
                    // the volume change.
                    PVring = null;
                }
                // Only a height change reruns the line shrink ratios, since they divide by the
                // ring height and not by the diameter.
                if (propertyName == "PhRing" )
                {
                    LineShrinkRate();
                }
            }
            //体积变化率
            if (propertyName == "PVdry" || propertyName == "PVring")
            {
                // The zero check on PVring guards the division in GetvShrink.
                if (PVring != null && PVdry != null && PVring != 0)
                {
                    // Volume change % = (Vring − Vdry) × 100 / Vring, rounded to 1 place; Vring 60
                    // and Vdry 54 give 10.0.
                    PPctVshrink = (decimal?)(Utlity.DataConvert.RoundNumeric(GetvShrink(PVring.Value, PVdry.Value), 1));
                }
                else
                {
                    PPctVshrink = null;
                }
            }
            // Because derived setters re-enter this method, one input change can invoke the
            // callback several times, once per level of the cascade.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 添加行数
        /// </summary>
        public void AddNewRow()
        {
            // Uses the count before adding, so at most Detail_count rows can exist.
            if (this.DetailEntry.Count >= Detail_count)
            {
                return;
            }
            // TestSerial is 1-based: the first row gets 1, the hundredth gets 100.
            Test010203DetailEntry detailEntry = new Test010203DetailEntry() 
            { 
                TestSerialID = TestSerialID ,
                RefreshData=RefreshData,
                TestSerial=DetailEntry.Count+1
            };
            // Each new row is wired to recompute the line shrink ratios and to clear the curve
            // values on this entry.
            detailEntry.LineShrinkRate += new Test010203EntryShrinkRate(LineShrinkRate);
            detailEntry.ClearPic += new Test010203EntryClearPic(ClearPic);
            // New rows start with the entry's current water content.
            detailEntry.PmSmplAfter = PmSmplAfter;
            DetailEntry.Add(detailEntry);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        /// <summary>
        /// 初始化明细数据委托
        /// </summary>
        public void InitDetailDelegate()
        {
            // Reattaches the handlers to every existing row. Calling it twice on the same rows
            // adds each handler twice, so each would then run twice per raise.
            foreach (Test010203DetailEntry detail in DetailEntry)
            {
                detail.LineShrinkRate += new Test010203EntryShrinkRate(LineShrinkRate);
                detail.ClearPic +=new Test010203EntryClearPic(ClearPic);
                detail.RefreshData = RefreshData;
            }           
        }
       /// <summary>
        /// 线收缩率		PLineShrinkRatio	(Shrink-当前组的Shrink)/PhRing1
        ///对应TXT材文件的（ 线收缩率	Ph	9999.99	） 
       /// </summary>
       public void LineShrinkRate()
        {
            try
            {
                foreach (Test010203DetailEntry detail in DetailEntry)
                {
                    // Every row's ratio uses the first row's Shrink as its baseline, so the first
                    // row's own ratio comes out as 0. A missing value or a zero ring height leaves
                    // the ratio null.
                    if (detail.Shrink != null&&DetailEntry[0].Shrink != null&&PhRing!=null&&PhRing!=0)
                    {
                        // Ratio = (Shrink − first row's Shrink) / ring height, rounded to 2
                        // places; Shrink 1.5, baseline 0.5 and height 20 give 0.05.
                        detail.PLineShrinkRatio = Utlity.DataConvert.RoundNumeric(GetlShrink((decimal)detail.Shrink.Value, (decimal)DetailEntry[0].Shrink.Value, (decimal)PhRing.Value), 2);
                    }
                    else
                    {
                        detail.PLineShrinkRatio = null;
                    }
                }
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace before rethrowing, so the caller still sees the
                // failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        /// <summary>
        /// 清空"收缩变化-竖向收缩率"曲线
        /// </summary>
        public void ClearPic()
        {
            try
            {
                // Both values are cleared together only when both are set; if just one is present,
                // neither is touched.
                if (PShrinkLimit != null && PCshrink != null)
                {
                    // Each setter re-enters OnValueChangedCals, which invokes RefreshData.
                    PShrinkLimit = null;
                    PCshrink = null;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// (arg1 − arg2) / arg3: the row's Shrink minus the baseline Shrink, over the ring height.
        /// </summary>
        Func<decimal, decimal, decimal, decimal> GetlShrink = (decimal arg1,decimal arg2,decimal arg3) =>
        {
            return (arg1- arg2)/arg3;};

        /// <summary>
        /// arg1 is the diameter and arg2 the height, per the call in OnValueChangedCals.
        /// </summary>
        Func<decimal, decimal, decimal> GetvRing = (decimal arg1, decimal arg2) =>
        {
            return arg1 * arg1 / 4 * Convert.ToDecimal(Math.PI) * arg2 / 1000;
        };
        /// <summary>
        /// arg1 is the ring volume and arg2 the dry volume; the result is the percentage of ring
        /// volume lost.
        /// </summary>
        Func<decimal, decimal, decimal> GetvShrink = (decimal arg1, decimal arg2) =>
        {
            return (arg1 - arg2) * 100 / arg1;
        };
    }
}
