/*
 * Holds the sample masses of two specimens, before and after, with a percentage for each and their
 * average. The plain properties and the P-prefixed display properties share the same backing
 * fields; only the display ones raise OnPropertyChanged. OnValueChangedCals takes the name of a
 * changed display property. For a mass name it recomputes that specimen's percentage as after ×
 * 100 / before, rounded to one decimal. For a percentage name it recomputes the average.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// 2-18-01:试验1-1试样尺寸明细实体类
    /// </summary>
    [Serializable]
    public class Test021801DetailEntry:BaseEntry
    {

		#region 属性

        private decimal? _msmpl1;
        /// <summary>
        /// Setting through this name stores the value without any change notification; PmSmpl1
        /// writes the same field and raises one.
        /// </summary>
        public decimal? mSmpl1
        {
            get { return _msmpl1; }
            set { _msmpl1 = value; }
        }

        private decimal? _msmplafter1;
        public decimal? mSmplAfter1
        {
            get { return _msmplafter1; }
            set { _msmplafter1 = value; }
        }

        private decimal? _pctimpact1;
        public decimal? PctImpact1
        {
            get { return _pctimpact1; }
            set { _pctimpact1 = value; }
        }

        private decimal? _msmpl2;
        public decimal? mSmpl2
        {
            get { return _msmpl2; }
            set { _msmpl2 = value; }
        }
        private decimal? _msmplafter2;
        public decimal? mSmplAfter2
        {
            get { return _msmplafter2; }
            set { _msmplafter2 = value; }
        }
        private decimal? _pctimpact2;
        public decimal? PctImpact2
        {
            get { return _pctimpact2; }
            set { _pctimpact2 = value; }
        }

        /// <summary>
        /// Average of the two percentages, shared with PAvgPctImpact.
        /// </summary>
        private decimal? _avgpctimpact;
        public decimal? AvgPctImpact
        {
            get { return _avgpctimpact; }
            set { _avgpctimpact = value; }
        }
        #endregion

        #region 显示属性

        /// <summary>
        /// pmSmpl1
        /// </summary>
        public decimal? PmSmpl1
        {
            get
            {
                return _msmpl1;
            }
            set
            {
                this._msmpl1 = value;
                // Raises the notice after storing, so listeners read the new value; the name
                // passed matches the string checked in OnValueChangedCals.
                this.OnPropertyChanged("PmSmpl1");
            }
        }



        /// <summary>
        /// pmSmplAfter1
        /// </summary>
        public decimal? PmSmplAfter1
        {
            get
            {
                return _msmplafter1;
            }
            set
            {
                this._msmplafter1 = value;
                this.OnPropertyChanged("PmSmplAfter1");
            }
        }

        /// <summary>
        /// pctImpact1
        /// </summary>
        public decimal? PPctImpact1
        {
            get
            {
                return _pctimpact1;
            }
            set
            {
                this._pctimpact1 = value;
                // Setting a percentage raises a notice under its own name, the same name the
                // average branch in OnValueChangedCals checks.
                this.OnPropertyChanged("PPctImpact1");
            }
        }




        /// <summary>
        /// pmSmpl2
        /// </summary>
        public decimal? PmSmpl2
        {
            get
            {
                return _msmpl2;
            }
            set
            {
                this._msmpl2 = value;
                this.OnPropertyChanged("PmSmpl2");
            }
        }


        /// <summary>
        /// pmSmplAfter2
        /// </summary>
        public decimal? PmSmplAfter2
        {
            get
            {
                return _msmplafter2;
            }
            set
            {
                this._msmplafter2 = value;
                this.OnPropertyChanged("PmSmplAfter2");
            }
        }

        /// <summary>
        /// pctImpact2
        /// </summary>
        public decimal? PPctImpact2
        {
            get
            {
                return _pctimpact2;
            }
            set
            {
                this._pctimpact2 = value;
                this.OnPropertyChanged("PPctImpact2");
            }
        }
        /// <summary>
        /// avgpctimpact
        /// </summary>
        public decimal? PAvgPctImpact
        {
            get
            {
                return _avgpctimpact;
            }
            set
            {
                this._avgpctimpact = value;
                this.OnPropertyChanged("PAvgPctImpact");
            }
        }
        #endregion


        #region 计算方法

        /// <summary>
        /// 检查值的合法性，进行计算
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(String propertyName)
        {
            try
            {
                decimal? ret;
                // A change to either mass of specimen 1 recomputes its percentage; other property
                // names skip this branch.
                if (propertyName == "PmSmplAfter1" || propertyName == "PmSmpl1")
                {
                    // A missing mass or a zero before-mass clears the percentage instead, which
                    // also keeps GetCrush from dividing by zero. Example: before 200 and after 190
                    // give 190 × 100 / 200 = 95, stored as 95.0.
                    if (PmSmplAfter1 != null && PmSmpl1 != null && PmSmpl1.Value != 0)
                    {
                        this.PPctImpact1 = DataConvert.RoundNumeric(GetCrush(PmSmplAfter1.Value, PmSmpl1.Value), 1);
                    }
                    else
                    {
                        this.PPctImpact1 = null;
                    }
                }
                // Same rule for specimen 2, independent of specimen 1.
                if (propertyName == "PmSmplAfter2" || propertyName == "PmSmpl2")
                {
                    if (PmSmplAfter2 != null && PmSmpl2 != null && PmSmpl2.Value != 0)
                    {
                        this.PPctImpact2 = DataConvert.RoundNumeric(GetCrush(PmSmplAfter2.Value, PmSmpl2.Value), 1);
                    }
                    else
                    {
                        this.PPctImpact2 = null;
                    }
                }
                //计算均值
                if (propertyName == "PPctImpact1" || propertyName == "PPctImpact2")
                {
                    // Reads the plain properties, which share fields with PPctImpact1 and
                    // PPctImpact2; this branch runs only when called with a percentage name, not
                    // directly for a mass change.
                    ret = TestCalculate.GetAve(new List<decimal?>() { this.PctImpact1, this.PctImpact2 });
                    if (ret != null)
                    {
                        // Rounded to one decimal like the percentages.
                        this.PAvgPctImpact = DataConvert.RoundNumeric(ret.Value, 1);
                    }
                    else
                    {
                        // A null result from GetAve clears the stored average.
                        this.PAvgPctImpact = null;
                    }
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
        /// Percentage of mass after versus before, computed in decimal arithmetic; the callers
        /// above pass it only a non-zero before-mass.
        /// </summary>
        private Func<decimal, decimal, decimal> GetCrush = (arg1,arg2) =>
                                   arg1 * 100 / arg2;

        #endregion
    }
}
