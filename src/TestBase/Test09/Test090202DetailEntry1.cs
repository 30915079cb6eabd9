/*
 * Holds one mineral-component row: a name, a ratio and two relative densities. Each has a
 * P-prefixed twin over the same field that notifies by name. OnValueChangedCals calls AutoDate1
 * for the three numeric P-properties and RefreshData for every name.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test09
{
    [Serializable]
    public class Test090202DetailEntry1 : BaseEntry
    {
        /// <summary>
        /// These callbacks are NonSerialized, so a deserialized row starts with them null; each is
        /// checked for null before use.
        /// </summary>
        [NonSerialized]
        public Action RefreshData;
        [NonSerialized]
        public Action RefreshMsg;
        [NonSerialized]
        public Action AutoDate1;

        #region 属性

        private string _mineral = null;
        private decimal? _mineralratio = null;
        private decimal? _drelativebulk = null;
        private decimal? _drelativeaprt = null;

        /// <summary>
        /// 矿物组分（自填）
        /// </summary>
        public string Mineral { get => _mineral; set => _mineral = value; }
        /// <summary>
        /// 比列（%）
        /// </summary>
        public decimal? MineralRatio { get => _mineralratio; set => _mineralratio = value; }
        /// <summary>
        /// 矿物相对密度（表干，g/cm3）
        /// </summary>
        public decimal? dRelativeBulk { get => _drelativebulk; set => _drelativebulk = value; }
        /// <summary>
        /// 矿物相对密度（视干，g/cm3）
        /// </summary>
        public decimal? dRelativeAprt { get => _drelativeaprt; set => _drelativeaprt = value; }
        [IgnoreProperty]
        public string PMineral
        {
            get => _mineral;
            set
            {
                _mineral = value;
                OnPropertyChanged("PMineral");
            }
        }
        [IgnoreProperty]
        public decimal? PMineralRatio
        {
            get => _mineralratio;
            set
            {
                _mineralratio = value;
                OnPropertyChanged("PMineralRatio");
            }
        }
        [IgnoreProperty]
        public decimal? PdRelativeBulk
        {
            get => _drelativebulk;
            set
            {
                _drelativebulk = value;
                OnPropertyChanged("PdRelativeBulk");
            }
        }
        [IgnoreProperty]
        public decimal? PdRelativeAprt
        {
            get => _drelativeaprt;
            set
            {
                _drelativeaprt = value;
                OnPropertyChanged("PdRelativeAprt");
            }
        }

        #endregion
        //属性变更后事件
        public override void OnValueChangedCals(string propertyName)
        {
            // This override does not call base.OnValueChangedCals, so only the steps below run for
            // this row.
            try
            {
                // PMineral is not in this list, so changing the name refreshes the view without
                // calling AutoDate1.
                if (propertyName == "PMineralRatio" || propertyName == "PdRelativeBulk" || propertyName == "PdRelativeAprt")
                {
                    if (AutoDate1 != null)
                    {
                        AutoDate1();
                    }
                }
                // Runs for every property name, after AutoDate1 when that applies.
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }

        }
    }
}
