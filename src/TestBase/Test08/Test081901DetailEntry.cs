/*
 * Stores one Visc reading and, when a change of Visc reaches OnValueChangedCals, hands the
 * property name to the GetAvg callback; Upload and Download are plain counters starting at 0.
 */
using System;

namespace Entry.TestBase.Test08
{
    [Serializable()]
    public class Test081901DetailEntry : BaseEntry
    {
        /// <summary>
        /// The callback receives the changed property's name, which is always "Visc" in the call
        /// made below.
        /// </summary>
        public delegate void Test081901GetAvg(string PropertyName);

        private decimal? _visc;

        public decimal? Visc
        {
            get { return _visc; }
            set
            {
                _visc = value;

                //赋值属性 Visc 重新计算平行
                this.OnPropertyChanged("Visc");
            }
        }

        public Test081901GetAvg GetAvg;

        private int _upload = 0;
        private int _download = 0;
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }

        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }

        public override void OnValueChangedCals(string PropertyName)
        {
            base.OnValueChangedCals(PropertyName);

            if (PropertyName == "Visc")
            {
                // Averaging runs only once GetAvg has been assigned.
                if (GetAvg != null) GetAvg(PropertyName);
            }
        }
    }
}
