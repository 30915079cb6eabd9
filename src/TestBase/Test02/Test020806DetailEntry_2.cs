/*
 * Holds one row with two sets of tube measurements. Each set has a water mass, Vtube, stack-sand
 * and comp-sand masses, and the derived dStack and dComp values. Every setter calls
 * OnPropertyChanged with its own name, and OnValueChangedCals sorts the names into two groups. Any
 * of the eight inputs passes the whole row to myCals, and any of the four derived values passes
 * just its property name to GetAvg. Both callbacks must be assigned before any of those properties
 * is set.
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
    public class Test020806DetailEntry_2 : BaseEntry
    {

        /// <summary>
        /// Fields ending in 1 and 2 hold the two repeats; each repeat has its own inputs and its
        /// own dStack and dComp.
        /// </summary>
        private decimal? _mtube1;
        /// <summary>
        /// 量筒中的水质量g
        /// </summary>
        public decimal? mTube1
        {
            get { return _mtube1; }
            set { _mtube1 = value; OnPropertyChanged("mTube1"); }
        }
        private decimal? _vtube1;
        public decimal? Vtube1
        {
            get { return _vtube1; }
            set { _vtube1 = value; OnPropertyChanged("Vtube1"); }
        }
        private decimal? _mtubestacksand1;
        public decimal? mTubeStackSand1
        {
            get { return _mtubestacksand1; }
            set { _mtubestacksand1 = value; OnPropertyChanged("mTubeStackSand1"); }
        }
        private decimal? _mtubecompsand1;
        public decimal? mTubeCompSand1
        {
            get { return _mtubecompsand1; }
            set { _mtubecompsand1 = value; OnPropertyChanged("mTubeCompSand1"); }
        }
        private decimal? _dstack1;
        public decimal? dStack1
        {
            get { return _dstack1; }
            set { _dstack1 = value; OnPropertyChanged("dStack1"); }
        }
        private decimal? _dcomp1;
        public decimal? dComp1
        {
            get { return _dcomp1; }
            set { _dcomp1 = value; OnPropertyChanged("dComp1"); }
        }
        private decimal? _mtube2;
        public decimal? mTube2
        {
            get { return _mtube2; }
            set { _mtube2 = value; OnPropertyChanged("mTube2"); }
        }
        private decimal? _vtube2;
        public decimal? Vtube2
        {
            get { return _vtube2; }
            set { _vtube2 = value; OnPropertyChanged("Vtube2"); }
        }
        private decimal? _mtubestacksand2;
        public decimal? mTubeStackSand2
        {
            get { return _mtubestacksand2; }
            set { _mtubestacksand2 = value; ; OnPropertyChanged("mTubeStackSand2"); }
        }
        private decimal? _mtubecompsand2;
        public decimal? mTubeCompSand2
        {
            get { return _mtubecompsand2; }
            set { _mtubecompsand2 = value; ; OnPropertyChanged("mTubeCompSand2"); }
        }
        private decimal? _dstack2;
        public decimal? dStack2
        {
            get { return _dstack2; }
            set { _dstack2 = value; OnPropertyChanged("dStack2"); }
        }
        private decimal? _dcomp2;
        public decimal? dComp2
        {
            get { return _dcomp2; }
            set { _dcomp2 = value; OnPropertyChanged("dComp2"); }
        }

        #region htmlControl
        /// <summary>
        /// 测试记录
        /// </summary>
        public delegate void Test020806EntryValueChanged(Test020806DetailEntry_2 entry);

        /// <summary>
        /// 测试记录
        /// </summary>
        public Test020806EntryValueChanged myCals;

        // 平均值
        public delegate void Test020806GetAvg(String PropertyName);

        /// <summary>
        /// 测试记录
        /// </summary>
        public Test020806GetAvg GetAvg;

        #endregion
        /// <summary>
        /// 值改变计算
        /// </summary>
        /// <param name="PropertyName"></param>
        public override void OnValueChangedCals(string PropertyName)
        {
            base.OnValueChangedCals(PropertyName);
            // Both repeats share one callback, so myCals gets the whole row and cannot tell from
            // the call which of the eight inputs changed. It is invoked without a null check, so
            // an unassigned myCals throws NullReferenceException on the first input edit.
            if (PropertyName == "mTube1" || PropertyName == "Vtube1" || PropertyName == "mTubeStackSand1" || PropertyName == "mTubeCompSand1" || PropertyName == "mTube2" || PropertyName == "Vtube2" || PropertyName == "mTubeStackSand2" || PropertyName == "mTubeCompSand2")//数值a发生改变
            {
                myCals(this);
            }
            // GetAvg gets the changed name, for example "dComp2", so the handler can tell a dStack
            // change from a dComp change and which repeat it came from. Like myCals, it is invoked
            // without a null check.
            if (PropertyName == "dStack1" || PropertyName == "dComp1" || PropertyName == "dStack2" || PropertyName == "dComp2")//数值a发生改变
            {
                GetAvg(PropertyName);
            }
        }
    }
}
