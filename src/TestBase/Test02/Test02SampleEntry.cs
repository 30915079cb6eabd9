/*
 * Holds the descriptive fields of a test sample: quantity, place, description, project position,
 * origin, code and aggregate details. Every setter stores its value and then calls
 * OnPropertyChanged with the property's own name, and no setter here computes anything else.
 */
using System;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test02SampleEntry : BaseEntry
    {
        //  Attributes
        private System.Nullable<decimal> edtReprQuantity;
        private string comEdtSmplPlace;
        private string comEdtSampleDescription;
        private string comEdtProjectPosition;
        private string comEdtRepresentativeQuantity;
        private string comEdtSampleOrigin;
        private string comEdtSampleCode;
        private string comEdtAggregatespcf;
        private string comEdtAggregateType;

        /// <summary>
        /// A numeric quantity kept in edtReprQuantity, apart from the text RepresentativeQuantity;
        /// nothing in this class keeps the two in step.
        /// </summary>
        public System.Nullable<decimal> ReprQuantity
        {
            get
            {
                return edtReprQuantity;
            }
            set
            {
                edtReprQuantity = value;
                // Stores the value before notifying, so a listener that reads ReprQuantity sees
                // the new value; the name string matches the property name and has to be changed
                // with it if the property is renamed.
                OnPropertyChanged("ReprQuantity");
            }
        }

        public string SmplPlace
        {
            get
            {
                return comEdtSmplPlace;
            }
            set
            {
                comEdtSmplPlace = value;
                OnPropertyChanged("SmplPlace");
            }
        }

        public string SampleDescription
        {
            get
            {
                return comEdtSampleDescription;
            }
            set
            {
                comEdtSampleDescription = value;
                OnPropertyChanged("SampleDescription");
            }
        }

        public string ProjectPosition
        {
            get
            {
                return comEdtProjectPosition;
            }
            set
            {
                comEdtProjectPosition = value;
                OnPropertyChanged("ProjectPosition");
            }
        }

        public string RepresentativeQuantity
        {
            get
            {
                return comEdtRepresentativeQuantity;
            }
            set
            {
                comEdtRepresentativeQuantity = value;
                // A text field with its own backing field, unrelated to the numeric ReprQuantity;
                // setting one leaves the other as it was.
                OnPropertyChanged("RepresentativeQuantity");
            }
        }

        public string SampleOrigin
        {
            get
            {
                return comEdtSampleOrigin;
            }
            set
            {
                comEdtSampleOrigin = value;
                OnPropertyChanged("SampleOrigin");
            }
        }

        public string SampleCode
        {
            get
            {
                return comEdtSampleCode;
            }
            set
            {
                comEdtSampleCode = value;
                OnPropertyChanged("SampleCode");
            }
        }
        /// <summary>
        /// 矿料相对密度集料编号
        /// </summary>
        public string Aggregatespcf
        {
            get
            {
                return comEdtAggregatespcf;
            }
            set
            {
                comEdtAggregatespcf = value;
                OnPropertyChanged("Aggregatespcf");
            }
        }

        /// <summary>
        /// 矿料相对密度集料类型
        /// </summary>
        public string AggregateType
        {
            get
            {
                return comEdtAggregateType;
            }
            set
            {
                comEdtAggregateType = value;
                OnPropertyChanged("AggregateType");
            }
        }
    }
}
