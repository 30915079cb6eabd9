/*
 * A flexural-strength test row that derives the specimen age from its two dates. From the chosen
 * size it works out three strengths and their representative average. OnValueChangedCals
 * dispatches on the property name. The age is recalculated for SpecTestDate or FormDate. The
 * strengths are recalculated for any load or for SpecSizeFold. GetAvgFoldStrth applies the
 * 15%-of-middle rule and falls back to GetAvg for a plain mean.
 */
using System;

using Utlity;
namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 抗折强度试验
    /// </summary>
    [Serializable]
    public class Test050403DetailEntry1:BaseEntry
    {
        #region 属性
        /// <summary>
        /// 试件尺寸 规格尺寸
        /// </summary>
        private string _specsizefold;
        public string SpecSizeFold
        {
            get { return this._specsizefold; }
            set {
                this._specsizefold = value;
                // The size and design-strength setters call OnValueChangedCals directly, so a size
                // change recomputes the strengths at once.
                this.OnValueChangedCals("SpecSizeFold");
                }
        }

        /// <summary>
        /// 砼设计强度(Mpa)
        /// </summary>
        private decimal? _concretedesignstrth;
        public decimal? ConcreteDesignStrth
        {
            get { return this._concretedesignstrth; }
            set {
                this._concretedesignstrth = value;
                this.OnValueChangedCals("ConcreteDesignStrth");
            }
        }
        /// <summary>
        /// 试验日期
        /// </summary>
        private string _spectestdate;
        public string SpecTestDate
        {
            get { return this._spectestdate; }
            set { 
                this._spectestdate = value;
                // Dates are stored as strings and converted only when the age is worked out.
                OnPropertyChanged("SpecTestDate");
            }
        }

        /// <summary>
        /// 制件日期
        /// </summary>
        private string _formdate;
        public string FormDate
        {
            get { return this._formdate; }
            set { 
                this._formdate = value;
                OnPropertyChanged("FormDate");
            }
        }
        /// <summary>
        /// 龄期（d）
        /// </summary>
        private decimal? _age;
        /// <summary>
        /// Age is whole days and is written by the age calculation, so it is normally derived
        /// rather than typed.
        /// </summary>
        public decimal? Age
        {
            get { return this._age; }
            set {
                this._age = value;
                OnPropertyChanged("Age");
                }
        }

        /// <summary>
        /// 加载值1
        /// </summary>
        private decimal? _limitload1;
        public decimal? LimitLoad1
        {
            get { return this._limitload1; }
            set
            {
                this._limitload1 = value;
                OnPropertyChanged("LimitLoad1");
            }
        }

        /// <summary>
        /// 抗折强度1
        /// </summary>
        private decimal? _foldstrth1;
        public decimal? FoldStrth1
        {
            get { return this._foldstrth1; }
            set
            {
                this._foldstrth1 = value;
                OnPropertyChanged("FoldStrth1");
            }
        }

        /// <summary>
        /// 加载值2
        /// </summary>
        private decimal? _limitload2;
        public decimal? LimitLoad2
        {
            get { return this._limitload2; }
            set
            {
                this._limitload2 = value;
                OnPropertyChanged("LimitLoad2");
            }
        }

        /// <summary>
        /// 抗折强度2
        /// </summary>
        private decimal? _foldstrth2;
        public decimal? FoldStrth2
        {
            get { return this._foldstrth2; }
            set
            {
                this._foldstrth2 = value;
                OnPropertyChanged("FoldStrth2");
            }
        }

        /// <summary>
        /// 加载值3
        /// </summary>
        private decimal? _limitload3;
        public decimal? LimitLoad3
        {
            get { return this._limitload3; }
            set
            {
                this._limitload3 = value;
                OnPropertyChanged("LimitLoad3");
            }
        }

        /// <summary>
        /// 抗折强度3
        /// </summary>
        private decimal? _foldstrth3;
        public decimal? FoldStrth3
        {
            get { return this._foldstrth3; }
            set
            {
                this._foldstrth3 = value;
                OnPropertyChanged("FoldStrth3");
            }
        }

        /// <summary>
        /// 平均抗折强度
        /// </summary>
        private decimal? _avgfoldstrth;
        public decimal? AvgFoldStrth
        {
            get { return this._avgfoldstrth; }
            set { 
                this._avgfoldstrth = value;
                OnPropertyChanged("AvgFoldStrth");
            }
        }

        /// <summary>
        /// 上传
        /// </summary>
        private int _upload=0;
        /// <summary>
        /// Upload and Download are plain integer flags that start at 0 and raise no notification
        /// when set.
        /// </summary>
        public int Upload
        {
            get { return this._upload; }
            set { this._upload = value; }
        }

        /// <summary>
        /// 下载
        /// </summary>
        private int _download=0;
        public int Download
        {
            get { return this._download; }
            set { this._download = value; }
        }
        #endregion

        #region Other
        public override void OnValueChangedCals(string propertyName)
        {
            // The base handler runs first, and then this class adds its own derived values.
            base.OnValueChangedCals(propertyName);
            //龄期
            //如果试验日期或者制件日期不为空
            if (propertyName == "SpecTestDate" || propertyName == "FormDate")
            {
                // Both dates must be non-null and non-empty. Convert.ToDateTime throws on text it
                // cannot parse. Days truncates, so a form date 3 days and 20 hours before the test
                // date gives 3, and a test date earlier than the form date gives a negative age.
                if (this.SpecTestDate != null && this.FormDate != null && this.SpecTestDate != string.Empty && this.FormDate != string.Empty)
                {
                    //相差天数
                    this.Age = (decimal)Convert.ToDateTime(this.SpecTestDate).Subtract(Convert.ToDateTime(this.FormDate)).Days;
                }
                else
                {
                    this.Age = null;
                }
            }

            //计算
            if (propertyName == "LimitLoad1" || propertyName == "LimitLoad2" ||
                propertyName == "LimitLoad3" || propertyName == "SpecSizeFold")
            {
                decimal? compArea = null;
                decimal? dCoef = null;
                // The span is 450 unless the 100×100×400 size sets it to 300. Example: a load of
                // 40 there gives 40×1000×0.85×300/1000000 = 10.20. A load of 60 on a 150 size
                // gives 60×1000×1×450/3375000 = 8.00.
                decimal span = 450;

                if (this.SpecSizeFold != null)
                {
                    // A size not listed leaves compArea and dCoef null, and the results below are
                    // then cleared.
                    switch (this.SpecSizeFold)
                    {
                        case "100×100×400":
                            compArea = 1000000;
                            dCoef = 0.85M;
                            span = 300;
                            break;
                        case "150×150×600":
                            compArea = 3375000;
                            dCoef = 1M;
                            break;
                        case "150×150×550":
                            compArea = 3375000;
                            dCoef = 1M;
                            break;
                    }

                    // Each strength is worked out on its own, so a missing load clears only its
                    // own result.
                    if (this.LimitLoad1 != null && compArea != null)
                        this.FoldStrth1 = DataConvert.RoundNumeric((decimal)this.LimitLoad1 * 1000 * (decimal)dCoef * span / (decimal)compArea, 2);
                    else
                        this.FoldStrth1 = null;

                    if (this.LimitLoad2 != null && compArea != null)
                        this.FoldStrth2 = DataConvert.RoundNumeric((decimal)this.LimitLoad2 * 1000 * (decimal)dCoef * span / (decimal)compArea, 2);
                    else
                        this.FoldStrth2 = null;

                    if (this.LimitLoad3 != null && compArea != null)
                        this.FoldStrth3 = DataConvert.RoundNumeric((decimal)this.LimitLoad3 * 1000 * (decimal)dCoef * span / (decimal)compArea, 2);
                    else
                        this.FoldStrth3 = null;

                    // The average is recomputed each time any load or the size changes, with
                    // results to two decimal places.
                    this.AvgFoldStrth = this.GetAvgFoldStrth(this.FoldStrth1, this.FoldStrth2, this.FoldStrth3, 2);
                }
                else
                {
                    // With no size chosen, all derived strengths and the average are cleared.
                    this.FoldStrth1 = null;
                    this.FoldStrth2 = null;
                    this.FoldStrth3 = null;
                    this.AvgFoldStrth = null;
                }
            }
        }

        /// <summary>
        /// 获取平均抗折强度
        /// </summary>
        /// <param name="exp1"></param>
        /// <param name="exp2"></param>
        /// <param name="exp3"></param>
        /// <returns></returns>
        public decimal? GetAvgFoldStrth(decimal? exp1, decimal? exp2, decimal? exp3, int len)
        {
            // When all three values are present, the outcome depends on how far each sits from the
            // middle value. If either one is missing, the plain mean of the remaining values is
            // used instead.
            decimal? avg = null;
            decimal? temp = null;
            if (exp1 != null && exp2 != null && exp3 != null)
            {
                // These three compare-and-swap steps sort the values so that exp1 ≤ exp2 ≤ exp3,
                // which makes exp2 the middle value.
                if (exp1 > exp2) { temp = exp1; exp1 = exp2; exp2 = temp; }
                if (exp2 > exp3) { temp = exp2; exp2 = exp3; exp3 = temp; }
                if (exp1 > exp2) { temp = exp1; exp1 = exp2; exp2 = temp; }

                decimal val1 = Math.Abs((decimal)exp1 - (decimal)exp2);
                decimal val2 = Math.Abs((decimal)exp2 - (decimal)exp3);
                // Example: 5.00, 5.50 and 6.80 give gaps of 0.50 and 1.30 against a limit of
                // 0.825. Exactly one gap is too large, so the last branch returns 5.50.
                if (val1 > (0.15M * (decimal)exp2) && val2 > (0.15M * (decimal)exp2))//两个差值都超过中间值的15%，结果无效
                {
                    avg = null;
                }
                else if (val1 <= (0.15M * (decimal)exp2) && val2 <= (0.15M * (decimal)exp2))//两个差值都在中间值的15%内，取平均值
                {
                    avg = this.GetAvg(exp1, exp2, exp3, len);
                }
                else//只有一个差值超过中间值的15%，取中间值
                {
                    avg = exp2;
                }
            }
            else
            {
                // With a value missing, rounding is fixed at two places whatever len was passed.
                avg = this.GetAvg(exp1, exp2, exp3, 2);
            }
            return avg;
        }

        /// <summary>
        /// 求平均值
        /// </summary>
        /// <param name="exp1"></param>
        /// <param name="exp2"></param>
        /// <param name="exp3"></param>
        /// <returns></returns>
        private decimal? GetAvg(decimal? exp1, decimal? exp2, decimal? exp3, int len)
        {
            // This averages whichever of the three values are non-null, so 4.00, null and 5.00
            // gives 4.50. When all three are null it returns null.
            decimal? avg = null;

            if (exp1 != null && exp2 != null && exp3 != null)
            {
                avg = DataConvert.RoundNumeric(((decimal)exp1 + (decimal)exp2 + (decimal)exp3) / 3, len);
            }
            else if (exp1 == null && exp2 != null && exp3 != null)
            {
                avg = DataConvert.RoundNumeric(((decimal)exp2 + (decimal)exp3) / 2, len);
            }
            else if (exp1 != null && exp2 == null && exp3 != null)
            {
                avg = DataConvert.RoundNumeric(((decimal)exp1 + (decimal)exp3) / 2, len);
            }
            else if (exp1 != null && exp2 != null && exp3 == null)
            {
                avg = DataConvert.RoundNumeric(((decimal)exp1 + (decimal)exp2) / 2, len);
            }
            else if (exp1 != null && exp2 == null && exp3 == null)
            {
                avg = DataConvert.RoundNumeric((decimal)exp1, len);
            }
            else if (exp1 == null && exp2 != null && exp3 == null)
            {
                avg = DataConvert.RoundNumeric((decimal)exp2, len);
            }
            else if (exp1 == null && exp2 == null && exp3 != null)
            {
                avg = DataConvert.RoundNumeric((decimal)exp3, len);
            }
            return avg;
        }
        #endregion
    }
}
