/*
 * Holds one row with four grain grade labels, four sample masses, a before mass, an after mass and
 * a resulting LossRate. Each setter raises OnPropertyChanged with its own name, and
 * OnValueChangedCals feeds two callbacks: a change to a sample mass or to mAfter hands this row to
 * myCalcs, and a change to LossRate calls myAvg. myCalcs receives the row itself, so one handler
 * can serve every row, while myAvg takes no argument and has to find its values elsewhere.
 */
using System;
using Utlity;
using System.Data.Common;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// 细节
    /// </summary>
    [Serializable]
    public class Test020401DetailEntry : BaseEntry
    {

        #region htmlControl
        /// <summary>
        /// 测试记录
        /// </summary>
        public delegate void Test020401EntryValueChanged(Test020401DetailEntry entry);
        /// <summary>
        /// 测试记录
        /// </summary>
        public Test020401EntryValueChanged myCalcs;

        // 平均值
        public delegate void Test020401EntryAvg();

        /// <summary>
        /// 测试记录
        /// </summary>
        public Test020401EntryAvg myAvg;

        #endregion

        /// <summary>
        /// The grain grade fields are plain strings with no calculation attached; changing them
        /// never reaches either callback.
        /// </summary>
        private string _graingrade1;
        /// <summary>
        /// 20(19.00～16.00) 
        /// </summary>
        public string GrainGrade1
        {
            get { return _graingrade1; }
            set { _graingrade1 = value; OnPropertyChanged("GrainGrade1"); }
        }
        private string _graingrade2;
        /// <summary>
        /// 10(9.50～4.75)
        /// </summary>
        public string GrainGrade2
        {
            get { return _graingrade2; }
            set { _graingrade2 = value; OnPropertyChanged("GrainGrade2"); }
        }
        private string _graingrade3;
        /// <summary>
        /// 40(37.50～31.50)
        /// </summary>
        public string GrainGrade3
        {
            get { return _graingrade3; }
            set { _graingrade3 = value; OnPropertyChanged("GrainGrade3"); }
        }
        private string _graingrade4;
        /// <summary>
        /// 0.03(0.080～0.063)
        /// </summary>
        public string GrainGrade4
        {
            get { return _graingrade4; }
            set { _graingrade4 = value; OnPropertyChanged("GrainGrade4"); }
        }

        private decimal? _msmpl1;
        /// <summary>
        /// 试样1
        /// </summary>
        public decimal? mSmpl1
        {
            get { return _msmpl1; }
            set { _msmpl1 = value; OnPropertyChanged("mSmpl1"); }
        }
        private decimal? _msmpl2;
        /// <summary>
        /// 试样2
        /// </summary>
        public decimal? mSmpl2
        {
            get { return _msmpl2; }
            set { _msmpl2 = value; OnPropertyChanged("mSmpl2"); }
        }
        private decimal? _msmpl3;
        /// <summary>
        /// 试样3
        /// </summary>
        public decimal? mSmpl3
        {
            get { return _msmpl3; }
            set { _msmpl3 = value; OnPropertyChanged("mSmpl3"); }
        }
        private decimal? _msmpl4;
        /// <summary>
        /// 试样4
        /// </summary>
        public decimal? mSmpl4
        {
            get { return _msmpl4; }
            set { _msmpl4 = value; OnPropertyChanged("mSmpl4"); }
        }

        /// <summary>
        /// mBefore is not among the names checked in OnValueChangedCals, so editing it alone does
        /// not call myCalcs. The row passed to the handler on the next sample or mAfter edit still
        /// carries the new value.
        /// </summary>
        private decimal? _mbefore;
        /// <summary>
        /// 试验前石粉质量(M1)
        /// </summary>
        public decimal? mBefore
        {
            get { return _mbefore; }
            set { _mbefore = value; OnPropertyChanged("mBefore"); }
        }

        private decimal? _mafter;
        /// <summary>
        /// 冲洗后石粉和容器的质量(M2)
        /// </summary>
        public decimal? mAfter
        {
            get { return _mafter; }
            set { _mafter = value; OnPropertyChanged("mAfter"); }
        }


        /// <summary>
        /// Set this through the property, not the field, whenever the average must follow: only a
        /// change notified under the name LossRate is matched for myAvg.
        /// </summary>
        private decimal? _lossrate;
        public decimal? LossRate
        {
            get { return _lossrate; }
            set { _lossrate = value; OnPropertyChanged("LossRate"); }
        }

        /// <summary>
        /// 值改变计算
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);

            // The row is passed as the argument so the handler works on the row that changed
            // without having to look it up.
            if (propertyName == "mSmpl1" || propertyName == "mSmpl2" || propertyName == "mSmpl3" || propertyName == "mSmpl4" || propertyName == "mAfter")//数值a发生改变
            {
                // myCalcs runs only when it is assigned.
                if (myCalcs != null)
                    myCalcs(this);
            }

            // Any LossRate set, including one made by myCalcs, triggers myAvg when it is assigned.
            if (propertyName == "LossRate" && myAvg != null)//数值a发生改变
            {
                myAvg();
            }

        }
    }
}
