/*
 * Holds one detail row whose Area change triggers a recalculation callback. The OnValueChangedCals
 * override runs the base handling first, then invokes the Calcs delegate only for "Area".
 */
using System;

namespace Entry.TestBase.Test08
{
    [Serializable]
    public class Test081401DetailEntry_4 : BaseEntry
    {
        #region 构造函数
        public Test081401DetailEntry_4()
        {
        }
        #endregion

        #region 问题修改方法委托

        /// <summary>
        /// Signature of the parameterless callback that Calcs holds.
        /// </summary>
        public delegate void MyCalc();

        /// <summary>
        /// Invoked without a null check whenever OnValueChangedCals receives "Area", so a handler
        /// has to be attached before Area changes reach that method.
        /// </summary>
        public MyCalc Calcs;

        #endregion

        private string _area;
        private int? _testserial;

        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        public string Area
        {
            get { return _area; }
            set
            {
                _area = value;
                OnPropertyChanged("Area");
            }
        }

        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "Area")
            {
                this.Calcs();
            }
        }
    }
}
