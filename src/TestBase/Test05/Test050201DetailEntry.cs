/*
 * Holds one specimen row of a quick-method cement mortar strength test and keeps two derived
 * values in step with their inputs. Setting FormDate or SpecTestDate recomputes Age from the two
 * dates. Setting any of the three LimitLoad values hands the whole row to the Calcs delegate,
 * which the owner assigns. Both recalculations are skipped while IsInRead is true, so fields can
 * be loaded in any order without triggering them; later edits recalculate only once the flag is
 * false again.
 */
using System;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 水泥胶砂强度试验(快速法)  GB/T17671-1999
    /// </summary>
    [Serializable]
    public class Test050201DetailEntry : BaseEntry
    {
        /// <summary>
        /// While true, the date and load setters only store their value and leave Age and the Calcs
        /// callback untouched, so values loaded together stay as stored.
        /// </summary>
        private bool isInRead = false;

        #region 私有字段

        private int? _specgroupid;
        private string _projpos;
        private DateTime? _formdate;
        private DateTime? _spectestdate;
        private int? _age;
        private decimal? _limitload1;
        private decimal? _cmprstrth1;
        private decimal? _limitload2;
        private decimal? _cmprstrth2;
        private decimal? _limitload3;
        private decimal? _cmprstrth3;
        private decimal? _avgcmprstrth;
        private string _avgcmprstrthprop;

        #endregion 私有字段

        #region Public Properties

        public bool IsInRead
        {
            get { return isInRead; }
            set { isInRead = value; }
        }

        #endregion Public Properties

        #region TestResult

        public int? SpecGroupID
        {
            get { return _specgroupid; }
            set { _specgroupid = value; }
        }

        /// <summary>
        /// 试件编号
        /// </summary>
        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }

        /// <summary>
        /// 成型日期
        /// </summary>
        public DateTime? FormDate
        {
            get { return _formdate; }
            set
            {
                _formdate = value;
                // Each date change recomputes Age; the other date may still be null, in which case
                // Age becomes null until both are present.
                if(!IsInRead)
                {
                    MyAgeCalcs();
                }
            }
        }

        /// <summary>
        /// 检测日期
        /// </summary>
        public DateTime? SpecTestDate
        {
            get { return _spectestdate; }
            set
            {
                _spectestdate = value;
                if (!IsInRead)
                {
                    MyAgeCalcs();
                }
            }
        }

        /// <summary>
        /// 龄期
        /// </summary>
        public int? Age
        {
            get { return _age; }
            set { _age = value; }
        }

        /// <summary>
        /// 半抗压极限荷载1
        /// </summary>
        public decimal? LimitLoad1
        {
            get { return _limitload1; }
            set
            {
                _limitload1 = value;
                // All three loads trigger the same callback, which receives the whole row, so it
                // sees the other two loads as they currently stand.
                if (!IsInRead)
                {
                    MyCmprStrthCalcs();
                }
            }
        }

        /// <summary>
        /// 抗压强度1
        /// Mpa
        /// </summary>
        public decimal? CmprStrth1
        {
            get { return _cmprstrth1; }
            set { _cmprstrth1 = value; }
        }

        /// <summary>
        /// 半抗压极限荷载2
        /// </summary>
        public decimal? LimitLoad2
        {
            get { return _limitload2; }
            set
            {
                _limitload2 = value;
                if (!IsInRead)
                {
                    MyCmprStrthCalcs();
                }
            }
        }

        /// <summary>
        /// 抗压强度2
        /// Mpa
        /// </summary>
        public decimal? CmprStrth2
        {
            get { return _cmprstrth2; }
            set { _cmprstrth2 = value; }
        }

        /// <summary>
        /// 半抗压极限荷载3
        /// </summary>
        public decimal? LimitLoad3
        {
            get { return _limitload3; }
            set
            {
                _limitload3 = value;
                if (!IsInRead)
                {
                    MyCmprStrthCalcs();
                }
            }
        }

        /// <summary>
        /// 抗压强度3
        /// Mpa
        /// </summary>
        public decimal? CmprStrth3
        {
            get { return _cmprstrth3; }
            set { _cmprstrth3 = value; }
        }

        /// <summary>
        /// 平均抗压强度
        /// Mpa
        /// </summary>
        public decimal? AvgCmprStrth
        {
            get { return _avgcmprstrth; }
            set { _avgcmprstrth = value; }
        }

        /// <summary>
        /// 平均抗压强度凸显
        /// </summary>
        public string AvgCmprStrthProp
        {
            get { return _avgcmprstrthprop; }
            set { _avgcmprstrthprop = value; }
        }

        #endregion TestResult

        #region Pulic Methods

        /// <summary>
        /// Callback type used by Calcs; the argument is the row whose load changed.
        /// </summary>
        public delegate void MyCalc(Test050201DetailEntry entry);

        #endregion Pulic Methods

        #region 私有函数

        /// <summary>
        /// Age is the whole-day span from FormDate to SpecTestDate: a test date 28 days after the
        /// form date gives 28, while a missing date, equal dates or a test date before the form
        /// date all give null.
        /// </summary>
        private void MyAgeCalcs()
        {
            if (isInRead)
            {
                return;
            }
            if (_spectestdate != null && _formdate != null)
            {
                if (_spectestdate.Value > _formdate.Value)
                {
                    TimeSpan ts = _spectestdate.Value - _formdate.Value;
                    // Spans longer than Int16.MaxValue (32767) days are stored as null rather than
                    // as a count.
                    if (ts.Days > System.Int16.MaxValue || ts.Days < System.Int16.MinValue)
                    {
                        _age = null;
                    }
                    else
                    {
                        _age = ts.Days;
                    }
                }
                else
                {
                    _age = null;
                }
            }
            else
            {
                _age = null;
            }
        }

        private void MyCmprStrthCalcs()
        {
            if (isInRead)
            {
                return;
            }
            // Calcs must already be assigned when a load is set outside read mode, since invoking
            // an unset delegate throws NullReferenceException.
            Calcs(this);
        }

        #endregion 私有函数

        #region 委托属性

        /// <summary>
        /// Public delegate field set by the owning entry; no default is assigned here.
        /// </summary>
        public MyCalc Calcs;

        #endregion 委托属性
    }
}
