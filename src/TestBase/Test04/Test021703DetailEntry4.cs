/*
 * Holds one record of two paired volume readings and derives a ratio for each pair, the average of
 * the ratios and a text verdict on that average. Plain and P-prefixed properties share backing
 * fields. Most P setters raise a change notification, while PmOre1, PmOre2 and PHydr only store
 * the value. OnValueChangedCals takes the name of a changed property and recomputes the one step
 * that depends on it: the volumes give PHydrCoef1 or PHydrCoef2, the two ratios give PAvgHydrCoef,
 * and the average gives PHydr. Setting OverProofInfo calls that method directly to pass the text
 * to SetMsg subscribers, and each call that does not throw ends by invoking RefreshData when it is
 * set.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test04
{
    [Serializable]
    public class Test021703DetailEntry4 : BaseEntry
    {
        /// <summary>
        /// Delegate fields are excluded from serialization, so they are null after binary
        /// deserialization and must be attached again.
        /// </summary>
        [NonSerialized]
        public Test021703EntryRefreshData RefreshData;
        [NonSerialized]
        public Test021703EntryShowAvgMessage RefreshMsg;
        /// <summary>
        /// The field: target applies NonSerialized to the event's compiler-generated backing field,
        /// so subscribers are not serialized with the record.
        /// </summary>
        [field: NonSerialized]
        public event Test021703EntrySetStr SetMsg;
        private int _testdata4id;
        private string _testserialid;
        private decimal? _more1;
        private decimal? _vprecinwater1;
        private decimal? _vprecinkerosene1;
        private decimal? _hydrcoef1;
        private decimal? _more2;
        private decimal? _vprecinwater2;
        private decimal? _vprecinkerosene2;
        private decimal? _hydrcoef2;
        private decimal? _avghydrcoef;
        private string _hydr;
        private string _overProofInfo;
        #region 真实字段
        public int TestData4ID
        {
            get { return _testdata4id; }
            set { _testdata4id = value; }
        }
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        public decimal? mOre1
        {
            get { return _more1; }
            set { _more1 = value; }
        }
        public decimal? VprecInWater1
        {
            get { return _vprecinwater1; }
            set { _vprecinwater1 = value; }
        }
        public decimal? VprecInKerosene1
        {
            get { return _vprecinkerosene1; }
            set { _vprecinkerosene1 = value; }
        }
        public decimal? HydrCoef1
        {
            get { return _hydrcoef1; }
            set { _hydrcoef1 = value; }
        }
        public decimal? mOre2
        {
            get { return _more2; }
            set { _more2 = value; }
        }
        public decimal? VprecInWater2
        {
            get { return _vprecinwater2; }
            set { _vprecinwater2 = value; }
        }
        public decimal? VprecInKerosene2
        {
            get { return _vprecinkerosene2; }
            set { _vprecinkerosene2 = value; }
        }
        public decimal? HydrCoef2
        {
            get { return _hydrcoef2; }
            set { _hydrcoef2 = value; }
        }
        public decimal? AvgHydrCoef
        {
            get { return _avghydrcoef; }
            set { _avghydrcoef = value; }
        }
        public string Hydr
        {
            get { return _hydr; }
            set { _hydr = value; }
        }
        #endregion

        #region 显示字段
        /// <summary>
        /// Stores the value without a notification, and the mOre values take no part in
        /// OnValueChangedCals.
        /// </summary>
        public decimal? PmOre1
        {
            get { return _more1; }
            set
            {
                this._more1 = value;
            }
        }
        public decimal? PVprecInWater1
        {
            get { return _vprecinwater1; }
            set
            {
                this._vprecinwater1 = value;
                this.OnPropertyChanged(nameof(PVprecInWater1));
            }
        }
        public decimal? PVprecInKerosene1
        {
            get { return _vprecinkerosene1; }
            set
            {
                this._vprecinkerosene1 = value;
                this.OnPropertyChanged(nameof(PVprecInKerosene1));
            }
        }
        public decimal? PHydrCoef1
        {
            get { return _hydrcoef1; }
            set
            {
                this._hydrcoef1 = value;
                this.OnPropertyChanged(nameof(PHydrCoef1));
            }
        }
        public decimal? PmOre2
        {
            get { return _more2; }
            set
            {
                this._more2 = value;
            }
        }
        public decimal? PVprecInWater2
        {
            get { return _vprecinwater2; }
            set
            {
                this._vprecinwater2 = value;
                this.OnPropertyChanged(nameof(PVprecInWater2));
            }
        }
        public decimal? PVprecInKerosene2
        {
            get { return _vprecinkerosene2; }
            set
            {
                this._vprecinkerosene2 = value;
                this.OnPropertyChanged(nameof(PVprecInKerosene2));
            }
        }
        public decimal? PHydrCoef2
        {
            get { return _hydrcoef2; }
            set
            {
                this._hydrcoef2 = value;
                this.OnPropertyChanged(nameof(PHydrCoef2));
            }
        }
        public decimal? PAvgHydrCoef
        {
            get { return _avghydrcoef; }
            set
            {
                this._avghydrcoef = value;
                this.OnPropertyChanged(nameof(PAvgHydrCoef));
            }
        }
        /// <summary>
        /// Stores the verdict without a notification, even when OnValueChangedCals writes it.
        /// </summary>
        public string PHydr
        {
            get { return _hydr; }
            set { _hydr = value; }
        }

        /// <summary>
        /// Unlike the other P setters, this one calls OnValueChangedCals directly. As a result
        /// SetMsg and RefreshData run on every assignment, a null value included.
        /// </summary>
        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set
            {
                this._overProofInfo = value;
                this.OnValueChangedCals(nameof(OverProofInfo));
            }
        }

        #endregion
        #region 根据属性改变计算值
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // The first-pair ratio is computed only when both volumes are present and the
                // kerosene volume is nonzero, since it is the divisor; otherwise PHydrCoef1 is
                // cleared. Example: 1.5 / 1.2 = 1.25 at two decimal places.
                if (propertyName == "PVprecInWater1" || propertyName == "PVprecInKerosene1")
                {
                    if (PVprecInWater1 != null && PVprecInKerosene1 != null && PVprecInKerosene1 != 0)
                    {
                        PHydrCoef1 =
                            DataConvert.RoundNumeric(GetHydrCoef((decimal)PVprecInWater1, (decimal)PVprecInKerosene1), 2);
                    }
                    else
                    {
                        PHydrCoef1 = null;
                    }
                }
                // Same rule for the second pair of volumes, which writes PHydrCoef2.
                if (propertyName == "PVprecInWater2" || propertyName == "PVprecInKerosene2")
                {
                    if (PVprecInWater2 != null && PVprecInKerosene2 != null && PVprecInKerosene2 != 0)
                    {
                        PHydrCoef2 =
                            DataConvert.RoundNumeric(GetHydrCoef((decimal)PVprecInWater2, (decimal)PVprecInKerosene2), 2);
                    }
                    else
                    {
                        PHydrCoef2 = null;
                    }
                }
                // Average rule: a single present ratio is copied, two ratios are averaged at two
                // decimal places, and none gives null. Example: 1.25 and 1.31 give 1.28. A
                // PHydrCoef set by an earlier branch does not reach this branch in the same call,
                // because propertyName is still the volume name.
                if (propertyName == "PHydrCoef1" || propertyName == "PHydrCoef2")
                {
                    if (PHydrCoef1 != null && PHydrCoef2 == null)
                    {
                        PAvgHydrCoef = PHydrCoef1;
                    }
                    else if (PHydrCoef1 == null && PHydrCoef2 != null)
                    {
                        PAvgHydrCoef = PHydrCoef2;
                    }
                    else if (PHydrCoef1 != null && PHydrCoef2 != null)
                    {
                        PAvgHydrCoef =
                            DataConvert.RoundNumeric(((decimal)PHydrCoef1 + (decimal)PHydrCoef2) / 2, 2);
                    }
                    else
                    {
                        PAvgHydrCoef = null;
                    }
                }
                // The verdict is refreshed only when this method is called with "PAvgHydrCoef". A
                // null average clears it.
                if (propertyName == "PAvgHydrCoef")
                {
                    if (PAvgHydrCoef != null)
                    {
                        PHydr = GetHydr((decimal)PAvgHydrCoef);
                    }
                    else
                    {
                        PHydr = null;
                    }
                }
                if (propertyName == "OverProofInfo")//超差信息
                {
                    // The null check lets the call go ahead when no handler is attached; the text
                    // is passed unchanged, null included.
                    if (this.SetMsg != null)
                    {
                        SetMsg.Invoke(OverProofInfo);
                    }

                }
                // Reached for every property name, including names that no branch above matched,
                // so any call without an exception ends with a refresh.
                if (this.RefreshData != null)//如果计算值发生改变触发该事件
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // The message and stack trace are logged, then the exception is thrown again, so
                // the caller still sees the failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion

        #region 自动计算亲水系数
        /// <summary>
        /// 自动计算亲水系数
        /// </summary>
        private System.Func<decimal, decimal, decimal> GetHydrCoef = (arg1, arg2) => arg1 / arg2; //用热煤油吸入蒸馏水体积比较
        #endregion

        #region 自动计算亲水性
        /// <summary>
        /// 自动计算亲水性
        /// </summary>
        private Func<decimal, string> GetHydr = (arg1) =>
        {
            // The average is compared with exactly 1. A value above, equal to or below 1 selects
            // one of three fixed messages; for example, 1.28 selects the first.
            if (arg1 > 1)
            {
                return "该矿粉对水的亲和力大于对沥青的亲和力";
            }
            else if (arg1 == 1)
            {
                return "该矿粉对水的亲和力等于对沥青的亲和力";
            }
            else
            {
                return "该矿粉对水的亲和力小于对沥青的亲和力";
            }
        };
        #endregion
    }
}
