/*
 * Holds one row of a two-run sieve analysis. For each run it keeps the mass retained, its share,
 * the cumulative retained and the passing percentages, and the row also holds their average and
 * the standard's upper and lower limits. Every setter stores its value and calls OnPropertyChanged
 * with its own property name, and OnValueChangedCals matches those same names, so a rename must be
 * made on both sides. Only edits to the two retained masses reach myCalcs; nothing in the class
 * computes the percentages itself.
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
    public class Test020101DetailEntry : BaseEntry
    {

        #region htmlControl
        /// <summary>
        /// 测试记录
        /// </summary>
        public delegate void Test020101Calcs();
        /// <summary>
        /// 测试记录
        /// </summary>
        public Test020101Calcs myCalcs;
        #endregion

        /// <summary>
        /// Kept as a string because the same column holds both hole sizes and the text labels of
        /// summary rows, and OnValueChangedCals compares against those labels.
        /// </summary>
        private string _sieveholesize;
        /// <summary>
        /// 筛孔孔径(mm)
        /// </summary>
        public string SieveHoleSize
        {
            get { return _sieveholesize; }
            set { _sieveholesize = value; OnPropertyChanged("SieveHoleSize"); }
        }
        /// <summary>
        /// mSieveResi and the fields after it belong to the first run; the fields ending in 2 hold
        /// the same quantities for the second run.
        /// </summary>
        private decimal? _msieveresi;
        /// <summary>
        /// 每级筛上筛余量g
        /// </summary>
        public decimal? mSieveResi
        {
            get { return _msieveresi; }
            set { _msieveresi = value; OnPropertyChanged("mSieveResi"); }
        }
        private decimal? _subsieveresi;
        /// <summary>
        /// 占该石重百分比(%)
        /// </summary>
        public decimal? SubSieveResi
        {
            get { return _subsieveresi; }
            set { _subsieveresi = value; OnPropertyChanged("SubSieveResi"); }
        }
        private decimal? _accsieveresi;
        /// <summary>
        /// 累计筛余(%)
        /// </summary>
        public decimal? AccSieveResi
        {
            get { return _accsieveresi; }
            set { _accsieveresi = value; OnPropertyChanged("AccSieveResi"); }
        }
        private decimal? _passrate;
        /// <summary>
        /// 质量通过百分率(%)
        /// </summary>
        public decimal? PassRate
        {
            get { return _passrate; }
            set { _passrate = value; OnPropertyChanged("PassRate"); }
        }
        private decimal? _msieveresi2;
        /// <summary>
        /// 每级筛上筛余量g
        /// </summary>
        public decimal? mSieveResi2
        {
            get { return _msieveresi2; }
            set { _msieveresi2 = value; OnPropertyChanged("mSieveResi2"); }
        }
        private decimal? _subsieveresi2;
        /// <summary>
        /// 占该石重百分比(%)
        /// </summary>
        public decimal? SubSieveResi2
        {
            get { return _subsieveresi2; }
            set { _subsieveresi2 = value; OnPropertyChanged("SubSieveResi2"); }
        }
        private decimal? _accsieveresi2;
        /// <summary>
        /// 累计筛余(%)
        /// </summary>
        public decimal? AccSieveResi2
        {
            get { return _accsieveresi2; }
            set { _accsieveresi2 = value; OnPropertyChanged("AccSieveResi2"); }
        }
        private decimal? _passrate2;
        /// <summary>
        /// 质量通过百分率(%)
        /// </summary>
        public decimal? PassRate2
        {
            get { return _passrate2; }
            set { _passrate2 = value; OnPropertyChanged("PassRate2"); }
        }
        /// <summary>
        /// AvgPassRate, MaxStdPassRate and MinStdPassRate have no calculation in this class and are
        /// only stored and notified when set from outside.
        /// </summary>
        private decimal? _avgpassrate;
        /// <summary>
        /// 通过百分率平均值
        /// </summary>
        public decimal? AvgPassRate
        {
            get { return _avgpassrate; }
            set { _avgpassrate = value; OnPropertyChanged("AvgPassRate"); }
        }
        private decimal? _maxstdpassrate;
        /// <summary>
        /// 标准要求
        /// </summary>
        public decimal? MaxStdPassRate
        {
            get { return _maxstdpassrate; }
            set { _maxstdpassrate = value; OnPropertyChanged("MaxStdPassRate"); }
        }
        private decimal? _minstdpassrate;
        /// <summary>
        /// 标准要求
        /// </summary>
        public decimal? MinStdPassRate
        {
            get { return _minstdpassrate; }
            set { _minstdpassrate = value; OnPropertyChanged("MinStdPassRate"); }
        }

        /// <summary>
        /// 值改变计算
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            // Summary rows are told apart only by their label text (total after sieving, loss,
            // loss rate, total after loss), so a mass typed on them does not start the per-sieve
            // calculation. A null SieveHoleSize matches none of the labels and does start it. The
            // label strings must match the row labels exactly, character for character.
            if ((propertyName == "mSieveResi" || propertyName == "mSieveResi2") && (SieveHoleSize != "筛分后总量(g)" && SieveHoleSize != "损耗(g)" && SieveHoleSize != "损耗率(%)" && SieveHoleSize != "损耗后总量(g)"))
            {
                // myCalcs takes no arguments and runs only when it is assigned.
                if (myCalcs != null)
                    myCalcs();
            }
        }
    }
}
