/*
 * Holds one aggregate row of gradation table 2: its proportion PctMtrl and the passing percentages
 * for sieves 1 to 16. All seventeen setters go through SetValue, which stores the field, calls
 * OnPropertyChanged with the property name and then invokes the parameterless BindData. The
 * handler is therefore not told which row or which column changed.
 */
using System;

namespace Entry.TestBase
{
    /// <summary>
    /// 级配合成 表2：各集料的用量比例和各筛孔通过百分率
    /// AccSieveResi{N} 由 TestGradationBase 按筛孔序号 + 1 反射读取
    /// </summary>
    [Serializable]
    public class TestGradDetailEntry_2 : BaseEntry
    {
        /// <summary>
        /// 比例或通过百分率改变时通知所属试验重算合成级配
        /// </summary>
        [NonSerialized]
        public Action BindData;

        private decimal? _pctmtrl;
        private decimal? _accsieveresi1;
        private decimal? _accsieveresi2;
        private decimal? _accsieveresi3;
        private decimal? _accsieveresi4;
        private decimal? _accsieveresi5;
        private decimal? _accsieveresi6;
        private decimal? _accsieveresi7;
        private decimal? _accsieveresi8;
        private decimal? _accsieveresi9;
        private decimal? _accsieveresi10;
        private decimal? _accsieveresi11;
        private decimal? _accsieveresi12;
        private decimal? _accsieveresi13;
        private decimal? _accsieveresi14;
        private decimal? _accsieveresi15;
        private decimal? _accsieveresi16;

        /// <summary>
        /// Taking the field by ref lets one body serve every property; because the store comes
        /// before the notify and BindData steps, handlers already see the new value.
        /// </summary>
        private void SetValue(ref decimal? field, decimal? value, string propertyName)
        {
            field = value;
            // propertyName is a literal for each property, so a renamed property keeps raising its
            // old name unless its string is updated too.
            OnPropertyChanged(propertyName);
            // BindData is NonSerialized and may be null, in which case only the notification
            // happens; filling all 17 values with a handler attached runs the handler 17 times.
            if (BindData != null)
            {
                BindData();
            }
        }

        /// <summary>
        /// 集料用量比例
        /// </summary>
        public decimal? PctMtrl
        {
            get { return _pctmtrl; }
            set { SetValue(ref _pctmtrl, value, "PctMtrl"); }
        }

        /// <summary>
        /// The names follow AccSieveResi plus the sieve number, and a name-based reader depends on
        /// that pattern, so renaming or renumbering these properties breaks it.
        /// </summary>
        public decimal? AccSieveResi1 { get { return _accsieveresi1; } set { SetValue(ref _accsieveresi1, value, "AccSieveResi1"); } }
        public decimal? AccSieveResi2 { get { return _accsieveresi2; } set { SetValue(ref _accsieveresi2, value, "AccSieveResi2"); } }
        public decimal? AccSieveResi3 { get { return _accsieveresi3; } set { SetValue(ref _accsieveresi3, value, "AccSieveResi3"); } }
        public decimal? AccSieveResi4 { get { return _accsieveresi4; } set { SetValue(ref _accsieveresi4, value, "AccSieveResi4"); } }
        public decimal? AccSieveResi5 { get { return _accsieveresi5; } set { SetValue(ref _accsieveresi5, value, "AccSieveResi5"); } }
        public decimal? AccSieveResi6 { get { return _accsieveresi6; } set { SetValue(ref _accsieveresi6, value, "AccSieveResi6"); } }
        public decimal? AccSieveResi7 { get { return _accsieveresi7; } set { SetValue(ref _accsieveresi7, value, "AccSieveResi7"); } }
        public decimal? AccSieveResi8 { get { return _accsieveresi8; } set { SetValue(ref _accsieveresi8, value, "AccSieveResi8"); } }
        public decimal? AccSieveResi9 { get { return _accsieveresi9; } set { SetValue(ref _accsieveresi9, value, "AccSieveResi9"); } }
        public decimal? AccSieveResi10 { get { return _accsieveresi10; } set { SetValue(ref _accsieveresi10, value, "AccSieveResi10"); } }
        public decimal? AccSieveResi11 { get { return _accsieveresi11; } set { SetValue(ref _accsieveresi11, value, "AccSieveResi11"); } }
        public decimal? AccSieveResi12 { get { return _accsieveresi12; } set { SetValue(ref _accsieveresi12, value, "AccSieveResi12"); } }
        public decimal? AccSieveResi13 { get { return _accsieveresi13; } set { SetValue(ref _accsieveresi13, value, "AccSieveResi13"); } }
        public decimal? AccSieveResi14 { get { return _accsieveresi14; } set { SetValue(ref _accsieveresi14, value, "AccSieveResi14"); } }
        public decimal? AccSieveResi15 { get { return _accsieveresi15; } set { SetValue(ref _accsieveresi15, value, "AccSieveResi15"); } }
        /// <summary>
        /// Sixteen sieve columns is the fixed maximum; no setter checks ranges, and null is stored
        /// like any other value.
        /// </summary>
        public decimal? AccSieveResi16 { get { return _accsieveresi16; } set { SetValue(ref _accsieveresi16, value, "AccSieveResi16"); } }
    }
}
