/*
 * Holds an elongation record of three specimen measurements, each with a length before stretching,
 * a length after stretching and an elongation rate, plus the average of the rates and a color
 * string. Each value has two properties over one backing field: a plain one that only stores, and
 * a P-prefixed one that stores and then calls OnPropertyChanged with its own name.
 * OnValueChangedCals takes a changed property name, recomputes that pair's rate from its two
 * lengths, and recomputes the average when it is given a rate name.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// 伸长条件-试料尺寸
    /// </summary>
    [Serializable]
    public class Test022301DetailEntry1 : BaseEntry
    {
        /// <summary>
        /// 草图的颜色
        /// </summary>
        private string _colorchange;

        /// <summary>
        /// 拉伸前的长度
        /// </summary>
        private decimal? _linit1;

        /// <summary>
        /// 拉伸后的长度
        /// </summary>
        private decimal? _lfinal1;

        /// <summary>
        /// 拉伸率
        /// </summary>
        private decimal? _exparate1;

        /// <summary>
        /// 拉伸前的长度
        /// </summary>
        private decimal? _linit2;

        /// <summary>
        /// 拉伸后的长度
        /// </summary>
        private decimal? _lfinal2;

        /// <summary>
        /// 拉伸率
        /// </summary>
        private decimal? _exparate2;

        /// <summary>
        /// 拉伸前的长度
        /// </summary>
        private decimal? _linit3;

        /// <summary>
        /// 拉伸后的长度
        /// </summary>
        private decimal? _lfinal3;

        /// <summary>
        /// 拉伸率
        /// </summary>
        private decimal? _exparate3;

        /// <summary>
        /// 拉伸率平均
        /// </summary>
        private decimal? _avgexparate;

        /// <summary>
        /// 草图的颜色
        /// </summary>
        public string ColorChange
        {
            // Shares _colorchange with PColorChange, so a value set here is read back there, but
            // this setter raises no change notice.
            get { return _colorchange; }
            set { _colorchange = value; }
        }

        /// <summary>
        /// 拉伸前的长度
        /// </summary>
        public decimal? Linit1
        {
            // The plain length and rate properties write the same fields as their P-prefixed twins
            // without notification, so values set through them are not recalculated.
            get { return _linit1; }
            set { _linit1 = value; }
        }

        /// <summary>
        /// 拉伸后的长度
        /// </summary>
        public decimal? Lfinal1
        {
            get { return _lfinal1; }
            set { _lfinal1 = value; }
        }

        /// <summary>
        /// 拉伸率
        /// </summary>
        public decimal? ExpaRate1
        {
            get { return _exparate1; }
            set { _exparate1 = value; }
        }

        /// <summary>
        /// 拉伸前的长度
        /// </summary>
        public decimal? Linit2
        {
            get { return _linit2; }
            set { _linit2 = value; }
        }

        /// <summary>
        /// 拉伸后的长度
        /// </summary>
        public decimal? Lfinal2
        {
            get { return _lfinal2; }
            set { _lfinal2 = value; }
        }

        /// <summary>
        /// 拉伸率
        /// </summary>
        public decimal? ExpaRate2
        {
            get { return _exparate2; }
            set { _exparate2 = value; }
        }

        /// <summary>
        /// 拉伸前的长度
        /// </summary>
        public decimal? Linit3
        {
            get { return _linit3; }
            set { _linit3 = value; }
        }

        /// <summary>
        /// 拉伸后的长度
        /// </summary>
        public decimal? Lfinal3
        {
            get { return _lfinal3; }
            set { _lfinal3 = value; }
        }

        /// <summary>
        /// 拉伸率
        /// </summary>
        public decimal? ExpaRate3
        {
            get { return _exparate3; }
            set { _exparate3 = value; }
        }

        /// <summary>
        /// 拉伸率平均
        /// </summary>
        public decimal? AvgExpaRate
        {
            // Holds whatever was last stored; it is recomputed only when OnValueChangedCals runs
            // with one of the three rate names.
            get { return _avgexparate; }
            set { _avgexparate = value; }
        }

        /// <summary>
        /// 草图的颜色显示
        /// </summary>
        public string PColorChange
        {
            get { return _colorchange; }
            set
            {
                _colorchange = value;
                // The name passed is the P-prefixed property's own name, and OnValueChangedCals
                // matches on these exact strings.
                this.OnPropertyChanged("PColorChange");
            }
        }

        /// <summary>
        /// 拉伸前的长度
        /// </summary>
        public decimal? PLinit1
        {
            // Setting PLinit1 or PLfinal1 stores the value, then raises the notice under its own
            // name; this pattern repeats for all nine P-prefixed measurement properties.
            get { return _linit1; }
            set
            {
                _linit1 = value;
                this.OnPropertyChanged("PLinit1");
            }
        }

        /// <summary>
        /// 拉伸后的长度
        /// </summary>
        public decimal? PLfinal1
        {
            get { return _lfinal1; }
            set
            {
                _lfinal1 = value;
                this.OnPropertyChanged("PLfinal1");
            }
        }

        /// <summary>
        /// 拉伸率
        /// </summary>
        public decimal? PExpaRate1
        {
            get { return _exparate1; }
            set
            {
                _exparate1 = value;
                this.OnPropertyChanged("PExpaRate1");
            }
        }

        /// <summary>
        /// 拉伸前的长度
        /// </summary>
        public decimal? PLinit2
        {
            get { return _linit2; }
            set
            {
                _linit2 = value;
                this.OnPropertyChanged("PLinit2");
            }
        }

        /// <summary>
        /// 拉伸后的长度
        /// </summary>
        public decimal? PLfinal2
        {
            get { return _lfinal2; }
            set
            {
                _lfinal2 = value;
                this.OnPropertyChanged("PLfinal2");
            }
        }

        /// <summary>
        /// 拉伸率
        /// </summary>
        public decimal? PExpaRate2
        {
            get { return _exparate2; }
            set
            {
                _exparate2 = value;
                this.OnPropertyChanged("PExpaRate2");
            }
        }

        /// <summary>
        /// 拉伸前的长度
        /// </summary>
        public decimal? PLinit3
        {
            get { return _linit3; }
            set
            {
                _linit3 = value;
                this.OnPropertyChanged("PLinit3");
            }
        }

        /// <summary>
        /// 拉伸后的长度
        /// </summary>
        public decimal? PLfinal3
        {
            get { return _lfinal3; }
            set
            {
                _lfinal3 = value;
                this.OnPropertyChanged("PLfinal3");
            }
        }

        /// <summary>
        /// 拉伸率
        /// </summary>
        public decimal? PExpaRate3
        {
            get { return _exparate3; }
            set
            {
                _exparate3 = value;
                this.OnPropertyChanged("PExpaRate3");
            }
        }

        /// <summary>
        /// 拉伸率平均
        /// </summary>
        public decimal? PAvgExpaRate
        {
            get { return _avgexparate; }
            set
            {
                _avgexparate = value;
                this.OnPropertyChanged("PAvgExpaRate");
            }
        }

        /// <summary>
        /// 计算拉伸率
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            // The base class handling runs first, before any rate in this class is recomputed.
            base.OnValueChangedCals(propertyName);

            // A change to either length of pair 1 triggers the rate check; pairs 2 and 3 repeat
            // the same logic on their own fields.
            if (propertyName == "PLfinal1" || propertyName == "PLinit1")
            {
                // 线拉伸率计算
                if (PLfinal1 != null && PLinit1 != null && PLfinal1 >= PLinit1)
                {
                    // For example, PLinit1 = 125 and PLfinal1 = 150 give (150 - 125) * 100 / 125 =
                    // 20, which is then passed through RoundNumeric(2).
                    PExpaRate1 = (GetExpaRate(PLfinal1.Value, PLinit1.Value)).RoundNumeric(2);
                }
                else 
                {
                    // The rate is cleared when either length is missing or the final length is
                    // shorter than the initial one; equal lengths give 0 rather than null.
                    PExpaRate1 = null;
                }
            }

            if (propertyName == "PLfinal2" || propertyName == "PLinit2")
            {
                // 线拉伸率计算
                if (PLfinal2 != null && PLinit2 != null && PLfinal2 >= PLinit2)
                {
                    PExpaRate2 = (GetExpaRate(PLfinal2.Value, PLinit2.Value)).RoundNumeric(2);
                }
                else
                {
                    PExpaRate2 = null;
                }
            }

            // Only the three pairs named here are handled, so any other property name leaves all
            // rates unchanged.
            if (propertyName == "PLfinal3" || propertyName == "PLinit3")
            {
                // 线拉伸率计算
                if (PLfinal3 != null && PLinit3 != null && PLfinal3 >= PLinit3)
                {
                    PExpaRate3 = (GetExpaRate(PLfinal3.Value, PLinit3.Value)).RoundNumeric(2);
                }
                else
                {
                    PExpaRate3 = null;
                }
            }

            // The average is rebuilt from all three rates together, so a change to any single rate
            // refreshes it.
            if (propertyName == "PExpaRate1" || propertyName == "PExpaRate2" || propertyName == "PExpaRate3")
            {
                // 拉伸率平均
                decimal? avg;
                // Every rate is passed, including nulls, and how nulls are treated is left to
                // TestCalculate.GetAve.
                avg = TestCalculate.GetAve(new List<decimal?> { PExpaRate1, PExpaRate2, PExpaRate3 });
                // A null average clears PAvgExpaRate instead of keeping an out-of-date value.
                if (avg == null)
                {
                    PAvgExpaRate = null;
                }
                else
                {
                    // The average is passed through RoundNumeric(2), the same rounding applied to
                    // each single rate.
                    PAvgExpaRate = avg.Value.RoundNumeric(2);
                }
            }
            
        }

        /// <summary>
        /// 计算拉伸率
        /// </summary>
        private Func<decimal, decimal, decimal> GetExpaRate = (arg1, arg2) =>
        {
            // arg1 is the final length and arg2 the initial length, in the order the calls above
            // pass them.
            decimal result;
            // The length difference is scaled by 100 and divided by the fixed 125, not by arg2, so
            // the same difference gives the same rate whatever the initial length; for example,
            // 140 and 115 also give 25 * 100 / 125 = 20.
            result = (arg1 - arg2) * 100 / 125;
            return result;
        };
    }
}
