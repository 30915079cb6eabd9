/*
 * Holds the settings and results of a four-part inspection covering width, height, cross slope and
 * midline offset, each backed by its own detail entry whose rows supply measured values.
 * Allowed-deviation limits are kept twice, as nullable decimals and as strings, and each side's
 * setter writes the other's backing field. A limit change that reaches OnValueChangedCals calls
 * the shared RefreshData delegate. Each AutoAccess method gathers the non-null measured values
 * from one detail list and stores an average, S and Cv, or clears all three when no value is
 * present. The detail entries exist only after the delegate-taking constructor runs or after
 * callers assign them, and each AutoAccess method needs its own detail entry present.
 */
using System;
using Utlity;
using System.Collections.Generic;
namespace Entry.TestBase.Test14
{
    [Serializable]
    public class Test141001Entry : BaseEntry
    {
        /// <summary>
        /// Excluded from serialization, so a deserialized entry holds a null delegate.
        /// OnValueChangedCals checks for null before calling it.
        /// </summary>
        [NonSerialized]
        public Test141001EntryRefreshData RefreshData;

        /// <summary>
        /// Leaves RefreshData and all four detail entries null. Calling an AutoAccess method on
        /// such an object throws NullReferenceException unless the matching DetailEntry property is
        /// assigned first.
        /// </summary>
        public Test141001Entry()
        {
        }
     
        /// <summary>
        /// Runs the parameterless constructor, stores the delegate, then creates the four detail
        /// entries with that same delegate, so one callback serves this entry and every detail
        /// table.
        /// </summary>
        public Test141001Entry(Test141001EntryRefreshData refreshData)
            : this()
        {
            RefreshData = refreshData;
            DetailEntry_1 = new Test141001DetailEntry_1(RefreshData);
            DetailEntry_2 = new Test141001DetailEntry_2(RefreshData);
            DetailEntry_3 = new Test141001DetailEntry_3(RefreshData);
            DetailEntry_4 = new Test141001DetailEntry_4(RefreshData);
        }

        #region 测试项目属性
        /// <summary>
        /// 宽度
        /// </summary>
        private bool _iswidth = false;

        /// <summary>
        /// Marks whether this test item is selected, and each setter raises a change notice. The
        /// AutoAccess methods compute their statistics whether or not the flag is set.
        /// </summary>
        public bool IsWidth
        {
            get { return _iswidth; }
            set
            {
                _iswidth = value;
                OnPropertyChanged("IsWidth");
            }
        }

        /// <summary>
        /// 高度
        /// </summary>
        private bool _isheight = false;

        public bool IsHeight
        {
            get { return _isheight; }
            set
            {
                _isheight = value;
                OnPropertyChanged("IsHeight");
            }
        }

        /// <summary>
        /// 横坡
        /// </summary>
        private bool _isslope = false;

        public bool IsSlope
        {
            get { return _isslope; }
            set
            {
                _isslope = value;
                OnPropertyChanged("IsSlope");
            }
        }

        /// <summary>
        /// 中线偏移
        /// </summary>
        private bool _ismiddeviation = false;

        public bool IsMidDeviation
        {
            get { return _ismiddeviation; }
            set
            {
                _ismiddeviation = value;
                OnPropertyChanged("IsMidDeviation");
            }
        }

        private decimal? _permitdeviwidth1;

        /// <summary>
        /// Setting the number also sets PermitDeviWidth1Str, whose setter parses the text back into
        /// the same backing field. For example, 1.5m becomes "1.5" and parses back to 1.5, while
        /// null becomes an empty string and the field stays null. OnPropertyChanged is raised last,
        /// after both forms agree.
        /// </summary>
        public decimal? PermitDeviWidth1
        {
            get { return _permitdeviwidth1; }
            set
            {
                _permitdeviwidth1 = value;
                PermitDeviWidth1Str = value == null ? string.Empty : value.ToString();
                OnPropertyChanged("PermitDeviWidth1");
            }
        }

        private decimal? _permitdeviwidth2;

        /// <summary>
        /// Second width limit, kept in step with PermitDeviWidth2Str in the same way as the first.
        /// </summary>
        public decimal? PermitDeviWidth2
        {
            get { return _permitdeviwidth2; }
            set
            {
                _permitdeviwidth2 = value;
                PermitDeviWidth2Str = value == null ? string.Empty : value.ToString();
                OnPropertyChanged("PermitDeviWidth2");
            }
        }

        private string _permitdeviwidth1str;

        /// <summary>
        /// String form for text entry. Null or empty clears the number; otherwise Convert.ToDecimal
        /// parses it using the current culture. The text is stored before parsing, so input such as
        /// "abc" throws FormatException with the text already changed and the number left as it
        /// was. This setter raises no change notice.
        /// </summary>
        public string PermitDeviWidth1Str
        {
            get { return _permitdeviwidth1str; }
            set
            {
                _permitdeviwidth1str = value;
                if (string.IsNullOrEmpty(value))
                    _permitdeviwidth1 = null;
                else
                    _permitdeviwidth1 = Convert.ToDecimal(value);
            }
        }

        private string _permitdeviwidth2str;

        public string PermitDeviWidth2Str
        {
            get { return _permitdeviwidth2str; }
            set
            {
                _permitdeviwidth2str = value;
                if (string.IsNullOrEmpty(value))
                    _permitdeviwidth2 = null;
                else
                    _permitdeviwidth2 = Convert.ToDecimal(value);
            }
        }

        private decimal? _avgvaluewidth;

        /// <summary>
        /// Filled by AutoAccessWidth. It, SWidth and CvWidth are cleared together when no measured
        /// width exists.
        /// </summary>
        public decimal? AvgValueWidth
        {
            get { return _avgvaluewidth; }
            set
            {
                _avgvaluewidth = value;
                OnPropertyChanged("AvgValueWidth");
            }
        }

        private decimal? _swidth;

        public decimal? SWidth
        {
            get { return _swidth; }
            set
            {
                _swidth = value;
                OnPropertyChanged("SWidth");
            }
        }

        private decimal? _cvwidth;

        public decimal? CvWidth
        {
            get { return _cvwidth; }
            set
            {
                _cvwidth = value;
                OnPropertyChanged("CvWidth");
            }
        }

        private decimal? _permitdeviheight1;

        /// <summary>
        /// Height limits use the same number-to-string mirroring as the width limits, so either
        /// form can be bound and both stay consistent.
        /// </summary>
        public decimal? PermitDeviHeight1
        {
            get { return _permitdeviheight1; }
            set
            {
                _permitdeviheight1 = value;
                PermitDeviHeight1Str = value == null ? string.Empty : value.ToString();
                OnPropertyChanged("PermitDeviHeight1");
            }
        }

        private decimal? _permitdeviheight2;

        public decimal? PermitDeviHeight2
        {
            get { return _permitdeviheight2; }
            set
            {
                _permitdeviheight2 = value;
                PermitDeviHeight2Str = value == null ? string.Empty : value.ToString();
                OnPropertyChanged("PermitDeviHeight2");
            }
        }

        private string _permitdeviheight1str;

        public string PermitDeviHeight1Str
        {
            get { return _permitdeviheight1str; }
            set
            {
                _permitdeviheight1str = value;
                if (string.IsNullOrEmpty(value))
                    _permitdeviheight1 = null;
                else
                    _permitdeviheight1 = Convert.ToDecimal(value);
            }
        }

        private string _permitdeviheight2str;

        public string PermitDeviHeight2Str
        {
            get { return _permitdeviheight2str; }
            set
            {
                _permitdeviheight2str = value;
                if (string.IsNullOrEmpty(value))
                    _permitdeviheight2 = null;
                else
                    _permitdeviheight2 = Convert.ToDecimal(value);
            }
        }


        private decimal? _avgvalueheight;

        /// <summary>
        /// Written by AutoAccessHeight with rounding argument 3, the same as width.
        /// </summary>
        public decimal? AvgValueHeight
        {
            get { return _avgvalueheight; }
            set
            {
                _avgvalueheight = value;
                OnPropertyChanged("AvgValueHeight");
            }
        }

        private decimal? _sheight;

        public decimal? SHeight
        {
            get { return _sheight; }
            set
            {
                _sheight = value;
                OnPropertyChanged("SHeight");
            }
        }

        private decimal? _cvheight;

        public decimal? CvHeight
        {
            get { return _cvheight; }
            set
            {
                _cvheight = value;
                OnPropertyChanged("CvHeight");
            }
        }

        private decimal? _permitdevislope1;

        /// <summary>
        /// Slope limits use the same pair of decimal and string setters, and a null limit shows as
        /// an empty string.
        /// </summary>
        public decimal? PermitDeviSlope1
        {
            get { return _permitdevislope1; }
            set
            {
                _permitdevislope1 = value;
                PermitDeviSlope1Str = value == null ? string.Empty : value.ToString();
                OnPropertyChanged("PermitDeviSlope1");
            }
        }

        private decimal? _permitdevislope2;

        public decimal? PermitDeviSlope2
        {
            get { return _permitdevislope2; }
            set
            {
                _permitdevislope2 = value;
                PermitDeviSlope2Str = value == null ? string.Empty : value.ToString();
                OnPropertyChanged("PermitDeviSlope2");
            }
        }

        private string _permitdevislope1str;

        public string PermitDeviSlope1Str
        {
            get { return _permitdevislope1str; }
            set
            {
                _permitdevislope1str = value;
                if (string.IsNullOrEmpty(value))
                    _permitdevislope1 = null;
                else
                    _permitdevislope1 = Convert.ToDecimal(value);
            }
        }

        private string _permitdevislope2str;

        public string PermitDeviSlope2Str
        {
            get { return _permitdevislope2str; }
            set
            {
                _permitdevislope2str = value;
                if (string.IsNullOrEmpty(value))
                    _permitdevislope2 = null;
                else
                    _permitdevislope2 = Convert.ToDecimal(value);
            }
        }

        private decimal? _avgvalueslope;

        /// <summary>
        /// Written by AutoAccessSlope with rounding argument 1, coarser than width and height.
        /// </summary>
        public decimal? AvgValueSlope
        {
            get { return _avgvalueslope; }
            set
            {
                _avgvalueslope = value;
                OnPropertyChanged("AvgValueSlope");
            }
        }

        private decimal? _sslope;

        public decimal? SSlope
        {
            get { return _sslope; }
            set
            {
                _sslope = value;
                OnPropertyChanged("SSlope");
            }
        }

        private decimal? _cvslope;

        public decimal? CvSlope
        {
            get { return _cvslope; }
            set
            {
                _cvslope = value;
                OnPropertyChanged("CvSlope");
            }
        }

        private decimal? _permitdevimiddeviation;

        /// <summary>
        /// Midline deviation has a single limit rather than a pair, mirrored to
        /// PermitDeviMidDeviationStr like the others.
        /// </summary>
        public decimal? PermitDeviMidDeviation
        {
            get { return _permitdevimiddeviation; }
            set
            {
                _permitdevimiddeviation = value;
                PermitDeviMidDeviationStr = value == null ? string.Empty : value.ToString();
                OnPropertyChanged("PermitDeviMidDeviation");
            }
        }

        private string _permitdevimiddeviationstr;

        public string PermitDeviMidDeviationStr
        {
            get { return _permitdevimiddeviationstr; }
            set
            {
                _permitdevimiddeviationstr = value;
                if (string.IsNullOrEmpty(value))
                    _permitdevimiddeviation = null;
                else
                    _permitdevimiddeviation = Convert.ToDecimal(value);
            }
        }

        private decimal? _avgvaluemiddeviation;

        /// <summary>
        /// Written by AutoAccessMidDeviation with rounding argument 0.
        /// </summary>
        public decimal? AvgValueMidDeviation
        {
            get { return _avgvaluemiddeviation; }
            set
            {
                _avgvaluemiddeviation = value;
                OnPropertyChanged("AvgValueMidDeviation");
            }
        }

        private decimal? _smiddeviation;

        public decimal? SMidDeviation
        {
            get { return _smiddeviation; }
            set
            {
                _smiddeviation = value;
                OnPropertyChanged("SMidDeviation");
            }
        }

        private decimal? _cvmiddeviation;

        public decimal? CvMidDeviation
        {
            get { return _cvmiddeviation; }
            set
            {
                _cvmiddeviation = value;
                OnPropertyChanged("CvMidDeviation");
            }
        }
        #endregion

        /// <summary>
        /// Runs the base handling first, then calls RefreshData for any of the seven limit property
        /// names so whoever supplied the delegate can update its data. Other names, including the
        /// Str variants and the result properties, do not trigger it. With no delegate, as after
        /// deserialization or the parameterless constructor, nothing is refreshed.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            //设定值更改后刷新列数据
            if (propertyName == "PermitDeviMidDeviation" || propertyName == "PermitDeviWidth1" || propertyName == "PermitDeviWidth2" || propertyName == "PermitDeviHeight1" || propertyName == "PermitDeviHeight2" || propertyName == "PermitDeviSlope1" || propertyName == "PermitDeviSlope2")
            {
                if (RefreshData != null)
                    RefreshData();
            }
        }


        #region 添加自动计算平均值、标准偏差、变异系数
        /// <summary>
        /// 更新基本参数相关数据
        /// </summary>
        public void AutoAccessWidth()
        {
            List<decimal> list = new List<decimal>();
            for (int i = 0; i < DetailEntry_1.DetailList.Count; i++)
            {
                // Only rows whose ActualWidth is non-null are collected. Rows of 3.52, null and
                // 3.48 give the list {3.52, 3.48}, and if every row is null the list is empty and
                // all three results are cleared.
                if (DetailEntry_1.DetailList[i].ActualWidth != null)
                    list.Add(Convert.ToDecimal(DetailEntry_1.DetailList[i].ActualWidth));
            }
            if (list.Count == 0)
            {
                AvgValueWidth = null;
                SWidth = null;
                CvWidth = null;
            }
            else
            {
                // Convert.ToDecimal turns a null result from AutoAvg into 0 instead of throwing,
                // unlike the .Value calls in the other AutoAccess methods. S is set only when
                // AutoS is non-null and the average is present, and Cv only when AutoCv is
                // non-null and S is present, so a missing S always leaves Cv null.
                AvgValueWidth = DataConvert.RoundNumeric(Convert.ToDecimal(TestCalculate.AutoAvg(list)), 3);
                SWidth = TestCalculate.AutoS(list) == null || AvgValueWidth == null ? null : DataConvert.RoundNumeric(TestCalculate.AutoS(list).Value, 2);
                CvWidth = TestCalculate.AutoCv(list) == null || SWidth == null ? null : DataConvert.RoundNumeric(TestCalculate.AutoCv(list).Value, 2);
            }
        }

        /// <summary>
        /// 更新基本参数相关数据
        /// </summary>
        public void AutoAccessHeight()
        {
            List<decimal> list = new List<decimal>();
            for (int i = 0; i < DetailEntry_2.DetailList.Count; i++)
            {
                if (DetailEntry_2.DetailList[i].ActualHeight != null)
                    list.Add(Convert.ToDecimal(DetailEntry_2.DetailList[i].ActualHeight));
            }
            if (list.Count == 0)
            {
                AvgValueHeight = null;
                SHeight = null;
                CvHeight = null;
            }
            else
            {
                decimal? Avg = TestCalculate.AutoAvg(list);
                // Avg.Value throws InvalidOperationException if AutoAvg returns null. The list is
                // non-empty on this branch.
                AvgValueHeight = DataConvert.RoundNumeric(Avg.Value, 3);
                SHeight = TestCalculate.AutoS(list) == null || AvgValueHeight == null ? null : DataConvert.RoundNumeric(TestCalculate.AutoS(list).Value, 2);
                CvHeight = TestCalculate.AutoCv(list) == null || SHeight == null ? null : DataConvert.RoundNumeric(TestCalculate.AutoCv(list).Value, 2);
            }
        }

        /// <summary>
        /// 更新基本参数相关数据
        /// </summary>
        public void AutoAccessSlope()
        {
            List<decimal> list = new List<decimal>();
            for (int i = 0; i < DetailEntry_3.DetailList.Count; i++)
            {
                if (DetailEntry_3.DetailList[i].ActualSlope != null)
                    list.Add(Convert.ToDecimal(DetailEntry_3.DetailList[i].ActualSlope));
            }
            if (list.Count == 0)
            {
                AvgValueSlope = null;
                SSlope = null;
                CvSlope = null;
            }
            else
            {
                decimal? Avg = TestCalculate.AutoAvg(list);
                // The average uses rounding argument 1, while S and Cv still use 2.
                AvgValueSlope = DataConvert.RoundNumeric(Avg.Value, 1);
                SSlope = TestCalculate.AutoS(list) == null || AvgValueSlope == null ? null : DataConvert.RoundNumeric(TestCalculate.AutoS(list).Value, 2);
                CvSlope = TestCalculate.AutoCv(list) == null || SSlope == null ? null : DataConvert.RoundNumeric(TestCalculate.AutoCv(list).Value, 2);
            }
        }

        /// <summary>
        /// 更新基本参数相关数据
        /// </summary>
        public void AutoAccessMidDeviation()
        {
            List<decimal> list = new List<decimal>();
            for (int i = 0; i < DetailEntry_4.DetailList.Count; i++)
            {
                // MidlineDeviation is read through .Value after the null check rather than through
                // Convert.ToDecimal, since it is already a nullable decimal.
                if (DetailEntry_4.DetailList[i].MidlineDeviation != null)
                    list.Add(DetailEntry_4.DetailList[i].MidlineDeviation.Value);
            }
            if (list.Count == 0)
            {
                AvgValueMidDeviation = null;
                SMidDeviation = null;
                CvMidDeviation = null;
            }
            else
            {              
                // Rounding argument 0 for the average, with the same null chaining from average to
                // S to Cv as the other items.
                AvgValueMidDeviation = DataConvert.RoundNumeric(TestCalculate.AutoAvg(list).Value, 0);
                SMidDeviation = TestCalculate.AutoS(list) == null || AvgValueMidDeviation == null ? null : DataConvert.RoundNumeric(TestCalculate.AutoS(list).Value, 2);
                CvMidDeviation = TestCalculate.AutoCv(list) == null || SMidDeviation == null ? null : DataConvert.RoundNumeric(TestCalculate.AutoCv(list).Value, 2);
            }
        }
        #endregion

        #region 检测表定义属性
        private Test141001DetailEntry_1 _detailentry1;

        /// <summary>
        /// Supplies the rows AutoAccessWidth reads. The setter stores any instance, including null,
        /// without a notice and without passing RefreshData to it.
        /// </summary>
        public Test141001DetailEntry_1 DetailEntry_1
        {
            get { return _detailentry1; }
            set { _detailentry1 = value; }
        }

        private Test141001DetailEntry_2 _detailentry2;

        /// <summary>
        /// Supplies the rows AutoAccessHeight reads, and is stored as given with no notice.
        /// </summary>
        public Test141001DetailEntry_2 DetailEntry_2
        {
            get { return _detailentry2; }
            set { _detailentry2 = value; }
        }

        private Test141001DetailEntry_3 _detailentry3;

        /// <summary>
        /// Supplies the rows AutoAccessSlope reads, and is stored as given with no notice.
        /// </summary>
        public Test141001DetailEntry_3 DetailEntry_3
        {
            get { return _detailentry3; }
            set { _detailentry3 = value; }
        }

        private Test141001DetailEntry_4 _detailentry4;

        /// <summary>
        /// Supplies the rows AutoAccessMidDeviation reads, and is stored as given with no notice.
        /// </summary>
        public Test141001DetailEntry_4 DetailEntry_4
        {
            get { return _detailentry4; }
            set { _detailentry4 = value; }
        }
        #endregion
    }
}
