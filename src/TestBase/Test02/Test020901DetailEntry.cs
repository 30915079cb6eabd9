/*
 * Stores one grain-grade row of a before/after mass test, with a plain property set and a
 * P-prefixed twin set over the same backing fields. Only the P setters for grade, masses, loss and
 * rate call OnDetailPropertyChanged, which drives a cascade. A mass change recomputes the loss as
 * before minus after. Writing PmLoss recomputes the rate as loss times 100 over before. Writing
 * PLossRate calls the SetTotalLossRate callback so a caller can refresh a total. Writing the plain
 * properties, or PTestSerial, starts no calculation.
 */
using System;

using Utlity;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test020901DetailEntry : BaseEntry
    {
        #region 

        /// <summary>
        /// Marked NonSerialized so the callback is not carried through serialization. It is checked
        /// for null before each call.
        /// </summary>
        [NonSerialized]
        public Test010901EntrySetTotalLossRate SetTotalLossRate;

        //试验数据1的序列
        private int _testdata1id;
        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }

        //唯一识别检测
        private String _testserialid;
        public String TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        //测量顺序
        private Nullable<int> _testserial;
        public Nullable<int> TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        //颗粒等级
        private String _graingrade;
        public String GrainGrade
        {
            get { return _graingrade; }
            set { _graingrade = value; }
        }

        //磨前质量    
        private Nullable<decimal> _mbefroe;
        public Nullable<decimal> mBefroe
        {
            get { return _mbefroe; }
            set { _mbefroe = value; }
        }

        //磨后质量
        private Nullable<decimal> _mafter;
        public Nullable<decimal> mAfter
        {
            get { return _mafter; }
            set { _mafter = value; }
        }

        //磨损量
        private Nullable<decimal> _mloss;
        public Nullable<decimal> mLoss
        {
            get { return _mloss; }
            set { _mloss = value; }
        }

        //磨损率
        private Nullable<decimal> _lossrate;
        public Nullable<decimal> LossRate
        {
            get { return _lossrate; }
            set { _lossrate = value; }
        }


        #endregion

        #region PM 组
        /// <summary>
        /// Shares _testserial with TestSerial but, unlike the other P properties, triggers nothing
        /// when set.
        /// </summary>
        public Nullable<int> PTestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        public String PGrainGrade
        {
            get { return _graingrade; }
            set
            {
                _graingrade = value;
                OnDetailPropertyChanged("PGrainGrade");
            }
        }

        public Nullable<decimal> PmBefroe
        {
            get { return _mbefroe; }
            set
            {
                _mbefroe = value;
                OnDetailPropertyChanged("PmBefroe");
            }
        }

        public Nullable<decimal> PmAfter
        {
            get { return _mafter; }
            set
            {
                _mafter = value;
                OnDetailPropertyChanged("PmAfter");
            }
        }

        public Nullable<decimal> PmLoss
        {
            get { return _mloss; }
            set
            {
                _mloss = value;
                OnDetailPropertyChanged("PmLoss");
            }
        }

        public Nullable<decimal> PLossRate
        {
            get { return _lossrate; }
            set
            {
                _lossrate = value;
                OnDetailPropertyChanged("PLossRate");
            }
        }
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                // Setting PmBefroe recomputes the rate twice and calls the total callback three
                // times. The first pass is the cascade through PmLoss and PLossRate, and the
                // explicit calls that follow add the rest.
                if (propertyName == "PmBefroe")
                {
                    AutoGrainGrade();
                    AutoLossRate();
                    AutoTotalLossRate();
                }
                if (propertyName == "PmAfter")
                {
                    AutoGrainGrade();
                }
                if (propertyName == "PmLoss")
                {
                    AutoLossRate();
                }
                if (propertyName == "PLossRate")
                {
                    AutoTotalLossRate();
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace before rethrowing, so the failure still reaches
                // whoever set the property.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Computes the loss, not the grade. If either mass is missing, PmLoss is cleared, and that
        /// null flows on to PLossRate and the total callback. Example: before 5000, after 4873.46
        /// gives 126.54, stored as 126.5.
        /// </summary>
        private void AutoGrainGrade()
        {
            if (mBefroe == null || mAfter == null)
            {
                PmLoss = null;
                return;
            }
            PmLoss = DataConvert.RoundNumeric(GetMLoss((decimal)mBefroe, (decimal)mAfter), 1);
        }

        Func<decimal, decimal, decimal> GetMLoss =
            (mb, ma) => mb - ma;

        /// <summary>
        /// Reads mLoss, the rounded stored loss, not the raw difference. A missing value or a zero
        /// before-mass clears PLossRate instead of dividing by zero. Example: loss 126.5 over
        /// before 5000 gives 2.53, rounded to no decimals as 3.
        /// </summary>
        private void AutoLossRate()
        {
            if (mBefroe == null || mLoss == null || mBefroe == 0)
            {
                PLossRate = null;
                return;
            }
            PLossRate = DataConvert.RoundNumeric(GetLossRate((decimal)mLoss, (decimal)mBefroe), 0);
        }

        Func<decimal, decimal, decimal> GetLossRate =
            (ml, mb) => ml * 100 / mb;

        private void AutoTotalLossRate()
        {
            if (SetTotalLossRate != null)
            {
                SetTotalLossRate();
            }
        }

        /// <summary>
        /// Returns true when at least one of grade, before mass, after mass, loss or rate has a
        /// value, and false only when all five are empty. The IDs and TestSerial are not checked.
        /// </summary>
        public bool CheckNull()
        {
            if (!string.IsNullOrEmpty(GrainGrade) || mBefroe != null || mAfter != null || mLoss != null || LossRate != null)
                return true;
            return false;
        }

        #endregion
    }
}
