/*
 * Averages two modified VC values and two surface scores derived from surface descriptions. The
 * P-prefixed properties share backing fields with the plain ones and call OnPropertyChanged, and
 * OnValueChangedCals switches on those P-prefixed names. A description from CONTENT_SURFCASE maps
 * to a score from 5 down to 1, and the scores are averaged to a whole number. The VC pair is
 * averaged unless IsOverDiff flags it, in which case a message goes out through SetMsg and the
 * average is cleared.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test05
{
    [Serializable]
    public class Test050503DetailEntry : BaseEntry
    {
        #region 常量变量
        /// <summary>
        /// Index 0 is the empty choice. Indexes 1 to 5 are the descriptions GetSurfScore
        /// recognizes, scored 5 down to 1 in that order.
        /// </summary>
        public static string[] CONTENT_SURFCASE = new string[]
        {
            "",
            "平整出浆很好",
            "平整出浆较好",
            "平整基本出浆",
            "有缺陷出浆不足",
            "不平整且无浆"
        };

        /// <summary>
        /// Sent through SetMsg when IsOverDiff flags the two VC values.
        /// </summary>
        const string CONTENT_OVERDIFF = "两次改进VC值的试验结果超差，请重新试验！";
        #endregion

        #region 委托函数
        /// <summary>
        /// Returns the plain, unrounded mean of two values; callers round the result themselves.
        /// </summary>
        public static Func<decimal, decimal, decimal> GetAvg = (h1, h2) =>
        {
            return (h1 + h2) / 2;
        };

        /// <summary>
        /// Rounds the mean to a whole number first, then compares each value's distance from it
        /// with 20% of that rounded mean. The pair is flagged only when both distances exceed the
        /// limit. Example: 10 and 16 give a mean of 13, a limit of 2.6 and distances of 3 and 3, so
        /// true. 10 and 12 give a mean of 11, a limit of 2.2 and distances of 1 and 1, so false.
        /// </summary>
        public static Func<decimal, decimal, bool> IsOverDiff = (w1, w2) =>
        {
            var avg = Utlity.DataConvert.RoundNumeric(GetAvg(w1, w2), 0).Value;
            var ed1 = Math.Abs(w1 - avg);
            var ed2 = Math.Abs(w2 - avg);
            if (ed1 > avg * 0.2M && ed2 > avg * 0.2M)
            {
                return true;
            }
            else
            {
                return false;
            }
        };
        #endregion

        #region 公开事件
        /// <summary>
        /// NonSerialized backing field for SetMsg, filled by the explicit add/remove accessors and
        /// invoked only after a null check.
        /// </summary>
        [NonSerialized]
        private Test050503EntrySetMsg _setMsg;
        public event Test050503EntrySetMsg SetMsg
        {
            add
            {
                _setMsg += value;
            }
            remove
            {
                _setMsg -= value;
            }
        }
        #endregion

        #region 属性变量
        private decimal? _modifiedvc1;
        public decimal? ModifiedVC1
        {
            get { return _modifiedvc1; }
            set { _modifiedvc1 = value; }
        }

        private decimal? _modifiedvc2;
        public decimal? ModifiedVC2
        {
            get { return _modifiedvc2; }
            set { _modifiedvc2 = value; }
        }

        private decimal? _avgmodifiedvc;
        public decimal? AvgModifiedVC
        {
            get { return _avgmodifiedvc; }
            set { _avgmodifiedvc = value; }
        }

        private string _surfcase1;
        public string SurfCase1
        {
            get { return _surfcase1; }
            set { _surfcase1 = value; }
        }

        private decimal? _surfscore1;
        public decimal? SurfScore1
        {
            get { return _surfscore1; }
            set { _surfscore1 = value; }
        }

        private string _surfcase2;
        public string SurfCase2
        {
            get { return _surfcase2; }
            set { _surfcase2 = value; }
        }

        private decimal? _surfscore2;
        public decimal? SurfScore2
        {
            get { return _surfscore2; }
            set { _surfscore2 = value; }
        }

        private decimal? _avgsurfscore;
        public decimal? AvgSurfScore
        {
            get { return _avgsurfscore; }
            set { _avgsurfscore = value; }
        }

        /// <summary>
        /// Each P-prefixed setter updates the shared field and then calls OnPropertyChanged with
        /// its own name.
        /// </summary>
        public decimal? PModifiedVC1
        {
            get { return _modifiedvc1; }
            set
            {
                _modifiedvc1 = value;
                OnPropertyChanged("PModifiedVC1");
            }
        }

        public decimal? PModifiedVC2
        {
            get { return _modifiedvc2; }
            set
            {
                _modifiedvc2 = value;
                OnPropertyChanged("PModifiedVC2");
            }
        }

        public decimal? PAvgModifiedVC
        {
            get { return _avgmodifiedvc; }
            set
            {
                _avgmodifiedvc = value;
                OnPropertyChanged("PAvgModifiedVC");
            }
        }

        public string PSurfCase1
        {
            get { return _surfcase1; }
            set
            {
                _surfcase1 = value;
                OnPropertyChanged("PSurfCase1");
            }
        }

        public decimal? PSurfScore1
        {
            get { return _surfscore1; }
            set
            {
                _surfscore1 = value;
                OnPropertyChanged("PSurfScore1");
            }
        }

        public string PSurfCase2
        {
            get { return _surfcase2; }
            set
            {
                _surfcase2 = value;
                OnPropertyChanged("PSurfCase2");
            }
        }

        public decimal? PSurfScore2
        {
            get { return _surfscore2; }
            set
            {
                _surfscore2 = value;
                OnPropertyChanged("PSurfScore2");
            }
        }

        public decimal? PAvgSurfScore
        {
            get { return _avgsurfscore; }
            set
            {
                _avgsurfscore = value;
                OnPropertyChanged("PAvgSurfScore");
            }
        }
        #endregion

        /// <summary>
        /// Runs the base handler first, then whichever branches below match the name given.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "PModifiedVC1" || propertyName == "PModifiedVC2")
            {
                // Clears any earlier message before re-evaluating, so subscribers receive an empty
                // string once the values are back within range.
                if (_setMsg != null)
                {
                    _setMsg(string.Empty);
                }
                // The spread check needs both values. With only one present, GetAve over the pair
                // supplies the average, and a null from GetAve clears PAvgModifiedVC.
                if (PModifiedVC1 != null && PModifiedVC2 != null)
                {
                    if (IsOverDiff(PModifiedVC1.Value, PModifiedVC2.Value))
                    {
                        if (_setMsg != null)
                        {
                            _setMsg(CONTENT_OVERDIFF);
                        }
                        PAvgModifiedVC = null;
                    }
                    else
                    {
                        PAvgModifiedVC = Utlity.DataConvert.RoundNumeric(GetAvg(PModifiedVC1.Value, PModifiedVC2.Value), 0);
                    }
                }
                else
                {
                    var lst = new List<decimal?>();
                    lst.Add(PModifiedVC1);
                    lst.Add(PModifiedVC2);
                    var avg = Utlity.TestCalculate.GetAve(lst);
                    if (avg == null)
                    {
                        PAvgModifiedVC = null;
                    }
                    else
                    {
                        PAvgModifiedVC = Utlity.DataConvert.RoundNumeric(avg.Value, 0);
                    }
                }
            }

            // An unrecognized or empty description yields a null score, which clears PSurfScore1
            // rather than keeping an older score. The int? result is widened to decimal? with null
            // kept as null.
            if (propertyName == "PSurfCase1")
            {
               
                int? i = GetSurfScore(PSurfCase1);
                PSurfScore1 = i == null ? null : (decimal?)i;
              
            }

            // Applies the same mapping to the second description, feeding PSurfScore2.
            if (propertyName == "PSurfCase2")
            {

                int? i = GetSurfScore(PSurfCase2);
                PSurfScore2 = i == null ? null : (decimal?)i;

            }

            // Recomputes the average whenever this method is called with either score name. It
            // averages whatever scores GetAve accepts and rounds to a whole number, so scores of 5
            // and 4 give 4.5 before RoundNumeric settles its whole-number value.
            if (propertyName == "PSurfScore1" || propertyName == "PSurfScore2")
            {
                var lst = new List<decimal?>();
                lst.Add(PSurfScore1);
                lst.Add(PSurfScore2);
                var avg = Utlity.TestCalculate.GetAve(lst);
                if (avg == null)
                {
                    PAvgSurfScore = null;
                }
                else
                {
                    PAvgSurfScore = Utlity.DataConvert.RoundNumeric(avg.Value, 0);
                }
            }
        }

        /// <summary>
        /// Matches by exact string equality against entries 1 to 5 of CONTENT_SURFCASE and returns
        /// 6 minus the matching index. The empty entry 0, null and any other text return null.
        /// </summary>
        private int? GetSurfScore(string surfCase)
        {
            if (surfCase == CONTENT_SURFCASE[1])
            {
                return 5;
            }
            else if (surfCase == CONTENT_SURFCASE[2])
            {
                return 4;
            }
            else if (surfCase == CONTENT_SURFCASE[3])
            {
                return 3;
            }
            else if (surfCase == CONTENT_SURFCASE[4])
            {
                return 2;
            }
            else if (surfCase == CONTENT_SURFCASE[5])
            {
                return 1;
            }
            else
            {
                return null;
            }
        }
    }
}
