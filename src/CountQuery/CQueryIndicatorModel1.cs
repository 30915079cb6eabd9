/*
 * Carries one row of a strength query result: identifying codes, dates, the work location and mix,
 * up to six strength readings with their average and share of design strength, and a
 * sample-collection state. The class is a plain serializable record with no declared base class
 * and no logic. Every property reads or writes its own field, and all text fields start null.
 */
using System;

namespace Entry.CountQuery
{
    /// <summary>
    /// [Serializable] lets the runtime's formatters copy the whole object, so every field type
    /// added here has to be serializable too.
    /// </summary>
    [Serializable]
    public class CQueryIndicatorModel1
    {
        public CQueryIndicatorModel1() { }
        /// <summary>
        /// This is an int, so an unset serial reads as 0 instead of null, unlike the nullable
        /// CollectionState at the end.
        /// </summary>
        private int _testserial;
        /// <summary>
        /// 试验流水号
        /// </summary>
        public int TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }
        private string _reportcode;
        /// <summary>
        /// 报告编号
        /// </summary>
        public string ReportCode
        {
            get { return _reportcode; }
            set { _reportcode = value; }
        }
        /// <summary>
        /// Dates are held as strings, so no format is enforced and nothing here compares or orders
        /// them. Any parsing is left to the code that reads them.
        /// </summary>
        private string _formdate;
        /// <summary>
        /// 成型日期
        /// </summary>
        public string FormDate
        {
            get { return _formdate; }
            set { _formdate = value; }
        }
        private string _testdate;
        /// <summary>
        /// 报告日期
        /// </summary>
        public string TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }
        private string _subproject;
        /// <summary>
        /// 分部分项
        /// </summary>
        public string SubProject
        {
            get { return _subproject; }
            set { _subproject = value; }
        }
        private string _projpos;
        /// <summary>
        /// 工程部位
        /// </summary>
        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }
        private string _mixprop;
        /// <summary>
        /// 配合比
        /// </summary>
        public string MixProp
        {
            get { return _mixprop; }
            set { _mixprop = value; }
        }
        private string _designstrth;
        /// <summary>
        /// 设计强度
        /// </summary>
        public string DesignStrth
        {
            get { return _designstrth; }
            set { _designstrth = value; }
        }
        /// <summary>
        /// The six strength slots are separate fixed fields rather than a list. A result with fewer
        /// readings leaves the remaining slots null, and a seventh reading has nowhere to go.
        /// Values stay text, so a reading such as "32.5" is never checked as a number here.
        /// </summary>
        private string _cmprstrth1;
        /// <summary>
        /// 抗压强度1
        /// </summary>
        public string CmprStrth1
        {
            get { return _cmprstrth1; }
            set { _cmprstrth1 = value; }
        }
        private string _cmprstrth2;
        /// <summary>
        /// 抗压强度2
        /// </summary>
        public string CmprStrth2
        {
            get { return _cmprstrth2; }
            set { _cmprstrth2 = value; }
        }
        private string _cmprstrth3;
        /// <summary>
        /// 抗压强度3
        /// </summary>
        public string CmprStrth3
        {
            get { return _cmprstrth3; }
            set { _cmprstrth3 = value; }
        }
        private string _cmprstrth4;
        /// <summary>
        /// 抗压强度4
        /// </summary>
        public string CmprStrth4
        {
            get { return _cmprstrth4; }
            set { _cmprstrth4 = value; }
        }
        private string _cmprstrth5;
        /// <summary>
        /// 抗压强度5
        /// </summary>
        public string CmprStrth5
        {
            get { return _cmprstrth5; }
            set { _cmprstrth5 = value; }
        }
        private string _cmprstrth6;
        /// <summary>
        /// 抗压强度6
        /// </summary>
        public string CmprStrth6
        {
            get { return _cmprstrth6; }
            set { _cmprstrth6 = value; }
        }
        /// <summary>
        /// The average and percentage are stored, not computed from the six slots. They agree with
        /// those slots only if whoever fills the object keeps them in step.
        /// </summary>
        private string _avgcmprstrth;
        /// <summary>
        /// 抗压强度平均值
        /// </summary>
        public string AvgCmprStrth
        {
            get { return _avgcmprstrth; }
            set { _avgcmprstrth = value; }
        }
        private string _pctofdesignstrth;
        /// <summary>
        /// 设计强度百分比
        /// </summary>
        public string PctOfDesignStrth
        {
            get { return _pctofdesignstrth; }
            set { _pctofdesignstrth = value; }
        }
        /// <summary>
        /// Nullable, so null means no state was given, which is distinct from the documented 0 for
        /// none.
        /// </summary>
        private int? _collectionstate;
        /// <summary>
        /// 送/取样状态 0:无
        /// </summary>
        public int? CollectionState
        {
            get { return _collectionstate; }
            set { _collectionstate = value; }
        }
    }
}
