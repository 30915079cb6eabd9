/*
 * Collects fourteen text filters for device records and turns them into the body of a SQL WHERE
 * clause. Each setter stores its value and raises OnPropertyChanged with the property's name, so
 * bound controls see the change, and Clear blanks every filter through those same setters.
 * ToStringWhere reads the current values and skips any that are null or empty. For each remaining
 * filter it appends one prefix LIKE condition, in a fixed order, with single quotes doubled by
 * EscapeValue. The object holds no other state, so the result reflects only what was set since the
 * last Clear.
 */
using System;
using System.Linq;
using System.Text;

namespace Entry.DeviceManage
{
    [Serializable]
    public class DeviceAccountingCondition : BaseEntry
    {
        private string comEdtNextDetectDate;

        /// <summary>
        /// The string passed to OnPropertyChanged in each setter must stay identical to the
        /// property name, including the lower-case devicePrecision and deviceState, or listeners
        /// keyed on the name will not see the change.
        /// </summary>
        public string NextDetectDate
        {
            get { return comEdtNextDetectDate; }
            set { comEdtNextDetectDate = value; OnPropertyChanged("NextDetectDate"); }
        }
        private string comEdtMeasure;

        public string Measure
        {
            get { return comEdtMeasure; }
            set { comEdtMeasure = value; OnPropertyChanged("Measure"); }
        }
        private string edtSpcfModel;

        public string SpcfModel
        {
            get { return edtSpcfModel; }
            set { edtSpcfModel = value; OnPropertyChanged("SpcfModel"); }
        }
        private string comEdtDetectDate;

        public string DetectDate
        {
            get { return comEdtDetectDate; }
            set { comEdtDetectDate = value; OnPropertyChanged("DetectDate"); }
        }
        private string comEdtdevicePrecision;

        public string devicePrecision
        {
            get { return comEdtdevicePrecision; }
            set { comEdtdevicePrecision = value; OnPropertyChanged("devicePrecision"); }
        }
        private string comEdtDeviceType;

        public string DeviceType
        {
            get { return comEdtDeviceType; }
            set { comEdtDeviceType = value; OnPropertyChanged("DeviceType"); }
        }
        private string comEdtRemark;

        public string Remark
        {
            get { return comEdtRemark; }
            set { comEdtRemark = value; OnPropertyChanged("Remark"); }
        }
        private string comEdtDetectCycle;

        public string DetectCycle
        {
            get { return comEdtDetectCycle; }
            set { comEdtDetectCycle = value; OnPropertyChanged("DetectCycle"); }
        }
        private string comEdtName;

        public string Name
        {
            get { return comEdtName; }
            set { comEdtName = value; OnPropertyChanged("Name"); }
        }
        private string edtManufacturer;

        public string Manufacturer
        {
            get { return edtManufacturer; }
            set { edtManufacturer = value; OnPropertyChanged("Manufacturer"); }
        }
        private string comEdtdeviceState;

        public string deviceState
        {
            get { return comEdtdeviceState; }
            set { comEdtdeviceState = value; OnPropertyChanged("deviceState"); }
        }
        private string comEdtDetectType;

        public string DetectType
        {
            get { return comEdtDetectType; }
            set { comEdtDetectType = value; OnPropertyChanged("DetectType"); }
        }
        private string comEdtProdDate;

        public string ProdDate
        {
            get { return comEdtProdDate; }
            set { comEdtProdDate = value; OnPropertyChanged("ProdDate"); }
        }
        private string edtDeviceCode;

        public string DeviceCode
        {
            get { return edtDeviceCode; }
            set { edtDeviceCode = value; OnPropertyChanged("DeviceCode"); }
        }

        /// <summary>
        /// Sets empty strings rather than null and goes through the setters, so fourteen change
        /// notifications fire; afterwards ToStringWhere returns only "1=1 " because empty values
        /// are skipped.
        /// </summary>
        public void Clear()
        {
            this.DetectCycle = string.Empty;
            this.DetectDate = string.Empty;
            this.DetectType = string.Empty;
            this.DeviceCode = string.Empty;
            this.devicePrecision = string.Empty;
            this.deviceState = string.Empty;
            this.DeviceType = string.Empty;
            this.Manufacturer = string.Empty;
            this.Measure = string.Empty;
            this.Name = string.Empty;
            this.NextDetectDate = string.Empty;
            this.ProdDate = string.Empty;
            this.Remark = string.Empty;
            this.SpcfModel = string.Empty;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside the quoted LIKE pattern, for example
        /// ab'c becomes ab''c. The caller must pass a non-null string, because Replace is called on
        /// it directly; ToStringWhere checks for null before every call.
        /// </summary>
        private static string EscapeValue(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Returns text meant to follow WHERE, without the keyword itself. Every filter is a prefix
        /// match on text, including the date and cycle fields, so DetectDate set to "2" matches any
        /// row whose DetectDate text begins with 2.
        /// </summary>
        public string ToStringWhere()
        {
            StringBuilder sb = new StringBuilder();
            // The constant true term lets every later condition start with " and" without tracking
            // whether it is the first; with no filters set the result is just "1=1 ".
            sb.Append("1=1 ");

            // Null and empty are treated alike, so a cleared field adds no condition. A value of
            // only spaces is not skipped and requires the column to start with those spaces.
            if (NextDetectDate != null && NextDetectDate != string.Empty)
            {
                // Trace: NextDetectDate = "ab'c" appends " and NextDetectDate like 'ab''c%'"; the
                // trailing % makes it match any value that starts with that text.
                sb.Append(string.Format(" and NextDetectDate like '{0}%'", EscapeValue(NextDetectDate)));
                // Each condition ends with a newline, so the text spans several lines when more
                // than one filter is set; SQL treats the line breaks as whitespace.
                sb.Append(Environment.NewLine);
            }
            if (Measure != null && Measure != string.Empty)
            {
                sb.Append(string.Format(" and Measure like '{0}%'", EscapeValue(Measure)));
                sb.Append(Environment.NewLine);
            }
            if (SpcfModel != null && SpcfModel != string.Empty)
            {
                sb.Append(string.Format(" and SpcfModel like '{0}%'", EscapeValue(SpcfModel)));
                sb.Append(Environment.NewLine);
            }
            if (DetectDate != null && DetectDate != string.Empty)
            {
                sb.Append(string.Format(" and DetectDate like '{0}%'", EscapeValue(DetectDate)));
                sb.Append(Environment.NewLine);
            }
            if (devicePrecision != null && devicePrecision != string.Empty)
            {
                sb.Append(string.Format(" and devicePrecision like '{0}%'", EscapeValue(devicePrecision)));
                sb.Append(Environment.NewLine);
            }
            if (DeviceType != null && DeviceType != string.Empty)
            {
                sb.Append(string.Format(" and DeviceType like '{0}%'", EscapeValue(DeviceType)));
                sb.Append(Environment.NewLine);
            }
            if (Remark != null && Remark != string.Empty)
            {
                sb.Append(string.Format(" and Remark like '{0}%'", EscapeValue(Remark)));
                sb.Append(Environment.NewLine);
            }
            if (DetectCycle != null && DetectCycle != string.Empty)
            {
                sb.Append(string.Format(" and DetectCycle like '{0}%'", EscapeValue(DetectCycle)));
                sb.Append(Environment.NewLine);
            }
            if (Name != null && Name != string.Empty)
            {
                sb.Append(string.Format(" and Name like '{0}%'", EscapeValue(Name)));
                sb.Append(Environment.NewLine);
            }
            if (Manufacturer != null && Manufacturer != string.Empty)
            {
                sb.Append(string.Format(" and Manufacturer like '{0}%'", EscapeValue(Manufacturer)));
                sb.Append(Environment.NewLine);
            }
            if (deviceState != null && deviceState != string.Empty)
            {
                sb.Append(string.Format(" and deviceState like '{0}%'", EscapeValue(deviceState)));
                sb.Append(Environment.NewLine);
            }
            if (DetectType != null && DetectType != string.Empty)
            {
                sb.Append(string.Format(" and DetectType like '{0}%'", EscapeValue(DetectType)));
                sb.Append(Environment.NewLine);
            }
            if (ProdDate != null && ProdDate != string.Empty)
            {
                sb.Append(string.Format(" and ProdDate like '{0}%'", EscapeValue(ProdDate)));
                sb.Append(Environment.NewLine);
            }
            if (DeviceCode != null && DeviceCode != string.Empty)
            {
                sb.Append(string.Format(" and DeviceCode like '{0}%'", EscapeValue(DeviceCode)));
                sb.Append(Environment.NewLine);
            }

            // With Name = "x" and DeviceCode = "7", the result is "1=1 ", then " and Name like
            // 'x%'", a newline, " and DeviceCode like '7%'" and a newline. Conditions follow the
            // order of the checks above, not the order in which the fields were set.
            return sb.ToString();
        }
    }
}
