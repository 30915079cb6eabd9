/*
 * Records two repeated organic-content judgements, each made from a colour comparison and two
 * strength-ratio results held as text. It derives a pass or fail verdict for each trial and one
 * for the pair. The plain properties and the P-prefixed properties share the same fields, but only
 * the P setters call OnPropertyChanged with their own name. OnValueChangedCals dispatches on those
 * names: a colour or ratio change recomputes that trial's POrganicCont and calls SetGridStyle, and
 * a POrganicCont change recomputes PAvgOrganicCont. Writing POrganicCont1 or POrganicCont2 inside
 * the handler calls OnPropertyChanged with exactly the name the last branch tests.
 */
using System;
using Test.Model;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// 
    /// 表02-21-01 有机碳含量试验
    /// </summary>
    [Serializable]
    public class Test022101DetailEntry1 : BaseEntry
    {
        /// <summary>
        /// Allowed values for PColorCompare1 and PColorCompare2, matched by exact string equality.
        /// </summary>
        public const String CONTENT_DARK = "深";
        public const String CONTENT_LIGHT = "浅";

        /// <summary>
        /// Verdict texts written into POrganicCont1, POrganicCont2 and PAvgOrganicCont.
        /// </summary>
        private const String CONTENT_PASS = "合格";
        private const String CONTENT_FAIL = "不合格";

        /// <summary>
        /// Texts the strength-ratio fields are compared against, exactly, in GetPOrganicCont.
        /// </summary>
        private const String CONTENT_GREATER = "不低于95%";
        private const String CONTENT_LESS = "低于95%";


        /// <summary>
        /// Called after either trial's verdict is recomputed. NonSerialized keeps the handler out
        /// of the saved data.
        /// </summary>
        [NonSerialized]
        public Test022101SetGridStyle SetGridStyle;


        #region 字段Field
        private String _drymode1;
        private String _colorcompare1;
        private String _strthratio7_1;
        private String _strthratio28_1;
        private String _organiccont1;

        private String _drymode2;
        private String _colorcompare2;
        private String _strthratio7_2;
        private String _strthratio28_2;
        private String _organiccont2;

        /// <summary>
        /// Combined verdict for both trials, written only through PAvgOrganicCont by
        /// SetPAvgOrganicCont.
        /// </summary>
        private String _avgorganiccont;                                         
        #endregion

        #region 属性Property

        public String DryMode1
        {
            get
            {
                return _drymode1;
            }
            set
            {
                _drymode1 = value;
            }
        }

        public String ColorCompare1
        {
            get
            {
                return _colorcompare1;
            }
            set
            {
                _colorcompare1 = value;
            }
        }

        public String StrthRatio7_1
        {
            get
            {
                return _strthratio7_1;
            }
            set
            {
                _strthratio7_1 = value;
            }
        }

        public String StrthRatio28_1
        {
            get
            {
                return _strthratio28_1;
            }
            set
            {
                _strthratio28_1 = value;
            }
        }

        public String OrganicCont1
        {
            get
            {
                return _organiccont1;
            }
            set
            {
                _organiccont1 = value;
            }
        }

        public String DryMode2
        {
            get
            {
                return _drymode2;
            }
            set
            {
                _drymode2 = value;
            }
        }

        public String ColorCompare2
        {
            get
            {
                return _colorcompare2;
            }
            set
            {
                _colorcompare2 = value;
            }
        }

        public String StrthRatio7_2
        {
            get
            {
                return _strthratio7_2;
            }
            set
            {
                _strthratio7_2 = value;
            }
        }

        public String StrthRatio28_2
        {
            get
            {
                return _strthratio28_2;
            }
            set
            {
                _strthratio28_2 = value;
            }
        }

        public String OrganicCont2
        {
            get
            {
                return _organiccont2;
            }
            set
            {
                _organiccont2 = value;
            }
        }

        public String AvgOrganicCont
        {
            get
            {
                return _avgorganiccont;
            }
            set
            {
                _avgorganiccont = value;
            }
        }                                       

        #endregion

        #region 计算属性

        /// <summary>
        /// Shares a field with DryMode1. Writing here raises PDryMode1, a name OnValueChangedCals
        /// does not act on, so dry mode never affects a verdict.
        /// </summary>
        public String PDryMode1
        {
            get
            {
                return _drymode1;
            }
            set
            {
                _drymode1 = value;
                OnPropertyChanged("PDryMode1");
            }
        }

        public String PColorCompare1
        {
            get
            {
                return _colorcompare1;
            }
            set
            {
                _colorcompare1 = value;
                OnPropertyChanged("PColorCompare1");

            }
        }

        public String PStrthRatio7_1
        {
            get
            {
                return _strthratio7_1;
            }
            set
            {
                _strthratio7_1 = value;
                OnPropertyChanged("PStrthRatio7_1");

            }
        }

        public String PStrthRatio28_1
        {
            get
            {
                return _strthratio28_1;
            }
            set
            {
                _strthratio28_1 = value;
                OnPropertyChanged("PStrthRatio28_1");

            }
        }

        public String POrganicCont1
        {
            get
            {
                return _organiccont1;
            }
            set
            {
                _organiccont1 = value;
                OnPropertyChanged("POrganicCont1");

            }
        }

        public String PDryMode2
        {
            get
            {
                return _drymode2;
            }
            set
            {
                _drymode2 = value;
                OnPropertyChanged("PDryMode2");

            }
        }

        public String PColorCompare2
        {
            get
            {
                return _colorcompare2;
            }
            set
            {
                _colorcompare2 = value;
                OnPropertyChanged("PColorCompare2");

            }
        }

        public String PStrthRatio7_2
        {
            get
            {
                return _strthratio7_2;
            }
            set
            {
                _strthratio7_2 = value;
                OnPropertyChanged("PStrthRatio7_2");

            }
        }

        public String PStrthRatio28_2
        {
            get
            {
                return _strthratio28_2;
            }
            set
            {
                _strthratio28_2 = value;
                OnPropertyChanged("PStrthRatio28_2");

            }
        }

        public String POrganicCont2
        {
            get
            {
                return _organiccont2;
            }
            set
            {
                _organiccont2 = value;
                OnPropertyChanged("POrganicCont2");

            }
        }

        public String PAvgOrganicCont
        {
            get
            {
                return _avgorganiccont;
            }
            set
            {
                _avgorganiccont = value;
                OnPropertyChanged("PAvgOrganicCont");
            }
        } 
        #endregion

        #region 方法Function

        /// <summary>
        /// Each block reacts only to its own trial's names. A trial with an empty colour comparison
        /// gets a null verdict whatever its ratios are.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "PColorCompare1" || propertyName == "PStrthRatio7_1" || propertyName == "PStrthRatio28_1")
            {
                // In trial one, CONTENT_LIGHT passes outright and CONTENT_DARK is decided by the
                // ratios. Any other non-empty text leaves POrganicCont1 as it was.
                if (!String.IsNullOrEmpty(PColorCompare1))
                {
                    if (PColorCompare1 == CONTENT_LIGHT)
                    {
                        POrganicCont1 = CONTENT_PASS;
                    }
                    else if (PColorCompare1 == CONTENT_DARK)
                    {
                        POrganicCont1 = GetPOrganicCont(PStrthRatio7_1, PStrthRatio28_1);
                    }

                  
                }
                else
                {
                    POrganicCont1 = null;
                }
                // The grid restyle runs on every qualifying change, even when the verdict ends up
                // the same.
                if (SetGridStyle != null)
                {
                    SetGridStyle();
                }
            } 
            if (propertyName == "PColorCompare2" || propertyName == "PStrthRatio7_2" || propertyName == "PStrthRatio28_2")
            {
                // Trial two sends every non-empty value other than CONTENT_LIGHT to the ratio
                // rules.
                if (!String.IsNullOrEmpty(PColorCompare2))
                {
                    if (PColorCompare2 == CONTENT_LIGHT)
                    {
                        POrganicCont2 = CONTENT_PASS;
                    }
                    else 
                    {
                        POrganicCont2 = GetPOrganicCont(PStrthRatio7_2, PStrthRatio28_2);
                    }

                    
                }
                else
                {
                    POrganicCont2 = null;
                }

                if (SetGridStyle != null)
                {
                    SetGridStyle();
                }
            } 
            // Reached when the assignments above raise POrganicCont1 or POrganicCont2, so the pair
            // verdict follows each trial's change.
            if (propertyName == "POrganicCont1" || propertyName == "POrganicCont2")
            {
                SetPAvgOrganicCont();
            }
        }


        /// <summary>
        /// If both ratios are set, the result is a pass only when both equal CONTENT_GREATER, and a
        /// fail otherwise. If only one is set, it fails when that one is CONTENT_LESS and is
        /// otherwise null, staying undecided until the other arrives. If neither is set, the result
        /// is null. Example: CONTENT_GREATER with an empty second ratio gives null; CONTENT_LESS
        /// with an empty second ratio gives CONTENT_FAIL.
        /// </summary>
        String GetPOrganicCont(String strthRatio7, String strthRadio28)
        {
            String tempResult=null;
            if (!String.IsNullOrEmpty(strthRatio7) && !String.IsNullOrEmpty(strthRadio28))
            {
                if (strthRatio7 == CONTENT_GREATER && strthRadio28 == CONTENT_GREATER)
                {
                    tempResult = CONTENT_PASS;
                }
                else 
                {
                    tempResult = CONTENT_FAIL;
                }
            }
            else if (!String.IsNullOrEmpty(strthRatio7) && String.IsNullOrEmpty(strthRadio28))
            {
                if (strthRatio7 == CONTENT_LESS)
                {
                    tempResult = CONTENT_FAIL;
                }
                else 
                {
                    tempResult = null;
                }
            }
            else if (String.IsNullOrEmpty(strthRatio7) && !String.IsNullOrEmpty(strthRadio28))
            {
                if (strthRadio28 == CONTENT_LESS)
                {
                    tempResult = CONTENT_FAIL;
                }
                else 
                {
                    tempResult = null;
                }
            }
            else
            {
                tempResult = null;
            }
            return tempResult;
        }



        /// <summary>
        /// Passes when every non-null verdict is CONTENT_PASS and fails when any non-null verdict
        /// is something else. It is null only when both are null. Examples: pass and null gives
        /// pass; pass and fail gives fail.
        /// </summary>
        void SetPAvgOrganicCont()
        {
            if (POrganicCont1 != null && POrganicCont2 != null)
            {
                if (POrganicCont1 == CONTENT_PASS && POrganicCont2 == CONTENT_PASS)
                {
                    PAvgOrganicCont = CONTENT_PASS;
                }
                else
                {
                    PAvgOrganicCont = CONTENT_FAIL;
                }
            }
            else if (POrganicCont1 != null && POrganicCont2 == null)
            {
                if (POrganicCont1 == CONTENT_PASS)
                {
                    PAvgOrganicCont = CONTENT_PASS;
                }
                else
                {
                    PAvgOrganicCont = CONTENT_FAIL;
                }
            }
            else if (POrganicCont1 == null && POrganicCont2 != null)
            {
                if (POrganicCont2 == CONTENT_PASS)
                {
                    PAvgOrganicCont = CONTENT_PASS;
                }
                else
                {
                    PAvgOrganicCont = CONTENT_FAIL;
                }
            }
            else
            {
                PAvgOrganicCont = null;
            }
        } 
        #endregion
    }
}
