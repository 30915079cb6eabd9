/*
 * One row of a sieving-loss test: the mass before and after sieving, the loss and the loss rate.
 * Two property sets share the same backing fields. The plain ones only store a value, while the
 * P-prefixed ones store it and then recalculate through OnDetailPropertyChanged. Setting PmBefroe
 * or PmAfter recomputes PmLoss. PmLoss's setter then recomputes PLossRate, and PLossRate's setter
 * calls the SetTotalLossRate callback so the owner can refresh its totals.
 */
using System;

using Utlity;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// 筛分损失试验明细
    /// </summary>
    [Serializable]
    public class Test020902DetailEntry : BaseEntry
    {
        /// <summary>
        /// Because this field is marked NonSerialized, it is null after deserialization, and
        /// AutoTotalLossRate then does nothing until an owner assigns it again.
        /// </summary>
        [NonSerialized]
        public Test010902EntrySetTotalLossRate SetTotalLossRate;//设置合计损失率

        #region Model
        private int _testdata1id;
        private string _testserialid;
        private int? _testserial;
        private string _graingrade;
        private decimal? _mbefroe;
        private decimal? _mafter;
        private decimal? _mloss;
        private decimal? _lossrate;
		public int TestData1ID
		{
			set{ _testdata1id=value;}
			get{return _testdata1id;}
		}

		public string TestSerialID
		{
			set{ _testserialid=value;}
			get{return _testserialid;}
		}


		public int? TestSerial
		{
			set{ _testserial=value;}
            get { return _testserial; }
		}

		public string GrainGrade
		{
			set{ _graingrade=value;}
			get{return _graingrade;}
		}

        /// <summary>
        /// 筛分前试样质量
        /// </summary>
		public decimal? mBefroe
		{
			set{ _mbefroe=value;}
			get{return _mbefroe;}
		}

        /// <summary>
        /// 筛分后试样质量
        /// </summary>
		public decimal? mAfter
		{
			set{ _mafter=value;}
			get{return _mafter;}
		}

        /// <summary>
        /// 筛分损失量
        /// </summary>
		public decimal? mLoss
		{
			set{ _mloss=value;}
			get{return _mloss;}
		}

        /// <summary>
        /// 损失率
        /// </summary>
		public decimal? LossRate
		{
			set{ _lossrate=value;}
			get{return _lossrate;}
		}
        #endregion Model

        #region PropertyModel
        /// <summary>
        /// Shares _graingrade with GrainGrade. Writing through the plain properties skips every
        /// recalculation, so the P-prefixed versions are the ones that keep loss, rate and totals
        /// consistent.
        /// </summary>
        public string PGrainGrade
        {
            set { _graingrade = value; OnDetailPropertyChanged("PGrainGrade"); }
            get { return _graingrade; }
        }

        /// <summary>
        /// 筛分前试样质量
        /// </summary>
        public decimal? PmBefroe
        {
            set { _mbefroe = value; OnDetailPropertyChanged("PmBefroe"); }
            get { return _mbefroe; }
        }

        /// <summary>
        /// 筛分后试样质量
        /// </summary>
        public decimal? PmAfter
        {
            set { _mafter = value; OnDetailPropertyChanged("PmAfter"); }
            get { return _mafter; }
        }

        /// <summary>
        /// 筛分损失量
        /// </summary>
        public decimal? PmLoss
        {
            set { _mloss = value; OnDetailPropertyChanged("PmLoss"); }
            get { return _mloss; }
        }

        /// <summary>
        /// 损失率
        /// </summary>
        public decimal? PLossRate
        {
            set { _lossrate = value; OnDetailPropertyChanged("PLossRate"); }
            get { return _lossrate; }
        }

        #endregion PropertyModel

        #region Method


        /// <summary>
        /// 主要用于哪些属性的变动，导致要刷新其他数据
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnDetailPropertyChanged(string propertyName)
        {
            // Any exception from the calculation chain is logged through LogManage and then thrown
            // again.
            try
            {
                // AutoGrainGrade always assigns PmLoss, and that assignment already cascades into
                // the rate and the totals, so the total callback can run several times for a
                // single edit of the before-mass.
                if (propertyName == "PmBefroe")
                {
                    AutoGrainGrade();
                    AutoLossRate();
                    AutoTotalLossRate();
                }

                // The after-mass only feeds the loss, and the rate and totals follow through the
                // PmLoss setter.
                if (propertyName == "PmAfter")
                {
                    AutoGrainGrade();
                }
                if (propertyName == "PmLoss")
                {
                    AutoLossRate();
                }
                // A rate change, whether typed in or computed, is passed on to the owner's totals.
                if (propertyName == "PLossRate")                
                {
                    AutoTotalLossRate();
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        #region 计算函数相关

        /// <summary>
        /// 筛分损失量计算
        /// </summary>
        private void AutoGrainGrade()
        {
            // If either mass is missing, the loss is cleared, and that null flows on to clear the
            // rate too.
            if(!mBefroe.HasValue ||!mAfter.HasValue )
            {
                PmLoss = null;
                return;
            }

            // Example: before 500.0 and after 487.6 give a loss of 12.4, rounded to 1 decimal.
            PmLoss = Utlity.DataConvert.RoundNumeric(this.GetMLoss(mBefroe.Value, mAfter.Value), 1);
        }
        /// <summary>
        /// The loss is before minus after. It is not clamped, so an after-mass larger than the
        /// before-mass gives a negative loss.
        /// </summary>
        private Func<decimal, decimal, decimal> GetMLoss = (mb, ma) =>
        {
            return  mb - ma;
        };

        /// <summary>
        /// 损失率
        /// </summary>
        private void AutoLossRate()
        {
           // The zero check keeps the division in GetLossRate from throwing DivideByZeroException.
           if(! mBefroe.HasValue ||! mLoss.HasValue || mBefroe.Value==0)
           {
               PLossRate = null;
               return;
           }

           // Continuing the example, 12.4 × 100 / 500 = 2.48, which RoundNumeric takes to 0
           // decimals.
           PLossRate = Utlity.DataConvert.RoundNumeric(this.GetLossRate(mLoss.Value, mBefroe.Value),0);
        }
        /// <summary>
        /// Gives the loss as a percentage of the before-mass.
        /// </summary>
        private Func<decimal, decimal, decimal> GetLossRate = (ml, mb) =>
        {
            return  ml*100 / mb;
        };

        /// <summary>
        /// 合计损失率处理：试验筛分前试样质量合计/筛分损失量合计/损失率
        /// </summary>
        private void AutoTotalLossRate()
        {
            // Without an owner callback, the row computes only its own values.
            if (SetTotalLossRate!=null)
            {
                SetTotalLossRate();
            }
        }

        #endregion 计算函数相关

        /// <summary>
        /// 只用来判断所有字段是否为空
        /// </summary>
        /// <returns></returns>
        public bool CheckNull()
        {
            // Returns false only when GrainGrade and all four numeric fields are empty, and true
            // when any of them holds data. The ID and serial fields are not examined.
            if (string.IsNullOrEmpty(this.GrainGrade)
                && !this.mBefroe.HasValue
                && !this.mAfter.HasValue
                && !this.mLoss.HasValue
                && !this.LossRate.HasValue)
            {
                return false;
            }
            return true;
        }
        #endregion Method
    }
}
