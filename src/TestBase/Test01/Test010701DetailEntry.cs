/*
 * Models one load step in a grouped test row. Left and right dial readings under loading and
 * unloading are averaged, the difference of the two averages gives the rebound value, and P with
 * that value (or a corrected one) gives the rebound modulus. Plain properties and P-prefixed
 * properties share the same backing fields: the plain ones only store, while the P-prefixed ones
 * also raise a property name. OnValueChangedCals handles one name per call and assigns the next
 * value through a P-prefixed setter, so the chain advances only when those raised names reach it
 * again. Two owner-supplied callbacks run around the modulus step.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Utlity;

namespace Entry.TestBase.Test01
{
    [Serializable]
    public class Test010701DetailEntry : TestGroupDetail
    {
        #region 成员变量
        /// <summary>
        /// Owner-supplied callback, invoked after PRebdModulus changes and skipped when null. Like
        /// the field below, it is excluded from serialization, so the entry serializes without its
        /// handlers.
        /// </summary>
        [NonSerialized]
        public Test010701DetailEntryAvg AvgRebdModulus;
        /// <summary>
        /// Owner-supplied callback, invoked whenever P or the rebound value changes, before the
        /// modulus is recomputed from them.
        /// </summary>
        [NonSerialized]
        public Test010701EntryClr ClrRebdModulusCorrect;

        private string _testserialid;
        /// <summary>
        /// 试验流水号
        /// </summary>
        public string TestSerialID { set { this._testserialid = value; } get { return this._testserialid; } }

        private int? _groupserial;
        /// <summary>
        /// 组内编号
        /// </summary>
        public int? GroupSerial { set { this._groupserial = value; } get { return this._groupserial; } }

        private int? _loadgrade;
        /// <summary>
        /// 加载级数
        /// </summary>
        public int? LoadGrade { set { this._loadgrade = value; } get { return this._loadgrade; } }

        private decimal? _p;
        /// <summary>
        /// P (kN)
        /// </summary>
        public decimal? P { set { this._p = value; } get { return this._p; } }

        private decimal? _f;
        /// <summary>
        /// F(0.01mm)
        /// </summary>
        public decimal? F { set { this._f = value; } get { return this._f; } }

        private decimal? _rebdloadleft;
        /// <summary>
        /// 回弹读数：加荷(0.01mm)---左
        /// </summary>
        public decimal? RebdLoadLeft { set { this._rebdloadleft = value; } get { return this._rebdloadleft; } }

        private decimal? _rebdloadright;
        /// <summary>
        /// 回弹读数：加荷(0.01mm)---右
        /// </summary>
        public decimal? RebdLoadRight { set { this._rebdloadright = value; } get { return this._rebdloadright; } }

        private decimal? _avgrebdload;
        /// <summary>
        /// 回弹读数：加荷(0.01mm)---平均值
        /// </summary>
        public decimal? AvgRebdLoad { set { this._avgrebdload = value; } get { return this._avgrebdload; } }

        private decimal? _rebdunloadleft;
        /// <summary>
        /// 回弹读数：卸荷(0.01mm)---左
        /// </summary>
        public decimal? RebdUnLoadLeft { set { this._rebdunloadleft = value; } get { return this._rebdunloadleft; } }

        private decimal? _rebdunloadright;
        /// <summary>
        /// 回弹读数：卸荷(0.01mm)---右
        /// </summary>
        public decimal? RebdUnLoadRight { set { this._rebdunloadright = value; } get { return this._rebdunloadright; } }

        private decimal? _avgrebdunload;
        /// <summary>
        /// 回弹读数：卸荷(0.01mm)---平均值
        /// </summary>
        public decimal? AvgRebdUnLoad { set { this._avgrebdunload = value; } get { return this._avgrebdunload; } }

        private decimal? _rebd;
        /// <summary>
        /// 回弹读数：平均值(mm)---结果
        /// </summary>
        public decimal? Rebd { set { this._rebd = value; } get { return this._rebd; } }

        private decimal? _rebdcorrect;
        /// <summary>
        /// 回弹读数：平均值(mm)---修正后
        /// </summary>
        public decimal? RebdCorrect { set { this._rebdcorrect = value; } get { return this._rebdcorrect; } }

        private decimal? _rebdmodulus;
        /// <summary>
        /// 回弹模量(MPa)
        /// </summary>
        public decimal? RebdModulus { set { this._rebdmodulus = value; } get { return this._rebdmodulus; } }
        #endregion
        #region 计算

        #region 临时变量计算

        /// <summary>
        /// 组内编号
        /// </summary>
        public int? PGroupSerial { set { _groupserial = value; OnValueChangedCals("PGroupSerial"); } get { return this._groupserial; } }
        /// <summary>
        /// Unlike the other P-prefixed setters, this one and PGroupSerial call OnValueChangedCals
        /// directly instead of OnPropertyChanged. The override handles neither name beyond the base
        /// call.
        /// </summary>
        [IgnoreProperty]
        /// <summary>
        /// 加载级数
        /// </summary>
        public int? PLoadGrade { set { _loadgrade = value; OnValueChangedCals("PLoadGrade"); } get { return this._loadgrade; } }
        /// <summary>
        /// Writes the same field as P. OnValueChangedCals recomputes the modulus for the name PP,
        /// while setting P raises nothing and leaves derived values unchanged.
        /// </summary>
        [IgnoreProperty]
        /// <summary>
        /// P (kN)
        /// </summary>
        public decimal? PP { set { this._p = value; OnPropertyChanged("PP"); } get { return this._p; } }
        [IgnoreProperty]
        /// <summary>
        /// F(0.01mm)
        /// </summary>
        public decimal? PF { set { this._f = value; OnPropertyChanged("PF"); } get { return this._f; } }
        /// <summary>
        /// Raises the name PPRebdLoadLeft, with the doubled P, which is the exact string
        /// OnValueChangedCals tests for. Renaming either side stops the load average from updating.
        /// </summary>
        [IgnoreProperty]
        /// <summary>
        /// 回弹读数：加荷(0.01mm)---左
        /// </summary>
        public decimal? PPRebdLoadLeft { set { this._rebdloadleft = value; OnPropertyChanged("PPRebdLoadLeft"); } get { return this._rebdloadleft; } }
        [IgnoreProperty]
        /// <summary>
        /// 回弹读数：加荷(0.01mm)---右
        /// </summary>
        public decimal? PRebdLoadRight { set { this._rebdloadright = value; OnPropertyChanged("PRebdLoadRight"); } get { return this._rebdloadright; } }
        [IgnoreProperty]
        /// <summary>
        /// 回弹读数：加荷(0.01mm)---平均值
        /// </summary>
        public decimal? PAvgRebdLoad { set { this._avgrebdload = value; OnPropertyChanged("PAvgRebdLoad"); } get { return this._avgrebdload; } }
        [IgnoreProperty]
        /// <summary>
        /// 回弹读数：卸荷(0.01mm)---左
        /// </summary>
        public decimal? PRebdUnLoadLeft { set { this._rebdunloadleft = value; OnPropertyChanged("PRebdUnLoadLeft"); } get { return this._rebdunloadleft; } }
        [IgnoreProperty]
        /// <summary>
        /// 回弹读数：卸荷(0.01mm)---右
        /// </summary>
        public decimal? PRebdUnLoadRight { set { this._rebdunloadright = value; OnPropertyChanged("PRebdUnLoadRight"); } get { return this._rebdunloadright; } }
        [IgnoreProperty]
        /// <summary>
        /// 回弹读数：卸荷(0.01mm)---平均值
        /// </summary>
        public decimal? PAvgRebdUnLoad { set { this._avgrebdunload = value; OnPropertyChanged("PAvgRebdUnLoad"); } get { return this._avgrebdunload; } }
        [IgnoreProperty]
        /// <summary>
        /// 回弹读数：平均值(mm)---结果
        /// </summary>
        public decimal? PRebd { set { this._rebd = value; OnPropertyChanged("PRebd"); } get { return this._rebd; } }
        [IgnoreProperty]
        /// <summary>
        /// 回弹读数：平均值(mm)---修正后
        /// </summary>
        public decimal? PRebdCorrect { set { this._rebdcorrect = value; OnPropertyChanged("PRebdCorrect"); } get { return this._rebdcorrect; } }
        [IgnoreProperty]
        /// <summary>
        /// 回弹模量(MPa)
        /// </summary>
        public decimal? PRebdModulus { set { this._rebdmodulus = value; OnPropertyChanged("PRebdModulus"); } get { return this._rebdmodulus; } }

        #endregion
        /// <summary>
        /// 模量结果
        /// </summary>
        System.Func<decimal, decimal, decimal> GetRebdModulus = (arg1, arg2) =>
        {
            // Computes π·P·50·10·0.8775/(4·rebound). For P = 0.1 and rebound 0.50: 0.1·500·0.8775
            // = 43.875, times π ≈ 137.84, divided by 2 ≈ 68.92, which the callers round to 69.
            return Convert.ToDecimal(Math.PI) * arg1 * 50 * 10 * Convert.ToDecimal(0.8775) / (4 * arg2);
        };

        /// <summary>
        /// Returns the first argument minus the second. Callers pass the unloading average first,
        /// so 125.50 unloading and 25.25 loading give 100.25.
        /// </summary>
        System.Func<decimal, decimal, decimal> GetRebd = (arg1, arg2) =>
        {
            return arg1 - arg2;
        };
        public override void OnValueChangedCals(string propertyName)
        {
            // The base handling runs first. The blocks below test disjoint names, so at most one
            // of them acts on each call, and downstream values update on the calls raised by their
            // own setters.
            base.OnValueChangedCals(propertyName);
            //计算回弹读数：荷载/卸荷读数： 平均值

            if (propertyName == "PPRebdLoadLeft" || propertyName == "PRebdLoadRight")
            {
                // A change to either side rebuilds the pair from current values. A null from
                // TestCalculate.GetAve clears the average; otherwise the result is rounded to 2
                // places.
                var list = new List<decimal?>();
                list.Add(PPRebdLoadLeft);
                list.Add(PRebdLoadRight);

                var result = TestCalculate.GetAve(list);
                if (result == null)
                {
                    PAvgRebdLoad = null;
                }
                else
                {
                    PAvgRebdLoad = DataConvert.RoundNumeric(result.Value, 2);
                }
            }
            if (propertyName == "PRebdUnLoadLeft" || propertyName == "PRebdUnLoadRight")
            {
                var list = new List<decimal?>();
                list.Add(PRebdUnLoadLeft);
                list.Add(PRebdUnLoadRight);

                var result = TestCalculate.GetAve(list);
                if (result == null)
                {
                    PAvgRebdUnLoad = null;
                }
                else
                {
                    PAvgRebdUnLoad = DataConvert.RoundNumeric(result.Value, 2);
                }
            }

            //回弹读数：平均值(mm)
            if (propertyName == "PAvgRebdLoad" || propertyName == "PAvgRebdUnLoad")
            {
                // Both averages are required. If either is missing, the rebound value is cleared
                // rather than computed from one side.
                if (PAvgRebdLoad != null && PAvgRebdUnLoad != null)
                {
                    PRebd = DataConvert.RoundNumeric(GetRebd(PAvgRebdUnLoad.Value, PAvgRebdLoad.Value), 2);
                }
                else
                {
                    PRebd = null;
                }
            }

            #region 回弹模量(MPa)
            if (propertyName == "PP" || propertyName == "PRebd")
            {
                // The correction callback runs before the new modulus is computed, whether or not
                // the inputs are complete.
                if (ClrRebdModulusCorrect != null)
                {
                    ClrRebdModulusCorrect();
                }
                // A zero rebound value would divide by zero in GetRebdModulus, so it clears the
                // modulus just like a missing input.
                if (PP != null && PRebd != null && PRebd != 0)
                {
                    PRebdModulus = DataConvert.RoundNumeric(GetRebdModulus(PP.Value, PRebd.Value), 0);
                }
                else
                {
                    PRebdModulus = null;
                }
                #endregion
            }
            if (propertyName == "PRebdCorrect")
            {
                // A corrected value takes precedence over the raw rebound value when both it and P
                // are set. A zero correction clears the modulus instead of falling back.
                if (PP != null && PRebdCorrect != null)
                {
                    if (PRebdCorrect != 0)
                    {
                        PRebdModulus = DataConvert.RoundNumeric(GetRebdModulus(PP.Value, PRebdCorrect.Value), 0);
                    }
                    else
                    {
                        PRebdModulus = null;
                    }
                }
                else
                {
                    // With no corrected value or no P, the modulus falls back to the raw rebound
                    // value, using the same zero guard as the PP/PRebd branch.
                    if (PP != null && PRebd != null && PRebd != 0)
                    {
                        PRebdModulus = DataConvert.RoundNumeric(GetRebdModulus(PP.Value, PRebd.Value), 0);
                    }
                    else
                    {
                        PRebdModulus = null;
                    }
                }
            }
            //组平均修改。
            if (propertyName == "PRebdModulus") //必须在计算后才进行验证
            {
                // The group-average callback runs only after the modulus itself has been
                // reassigned, so it sees the new value.
                if (AvgRebdModulus != null)
                {
                    AvgRebdModulus();
                }
            }

        }
        /// <summary>
        /// 是否全部为空
        /// </summary>
        /// <returns></returns>
        public bool CheckIsNull()
        {
            // Only the six measured inputs are checked. Derived averages, the modulus and the
            // corrected value are ignored, so a row holding only a correction still counts as
            // empty.
            if (PF != null || PP != null || PPRebdLoadLeft != null || PRebdLoadRight != null || PRebdUnLoadLeft != null || PRebdUnLoadRight != null)
            {
                return false;
            }
            else
                return true;
        }

        #endregion
    }
}
