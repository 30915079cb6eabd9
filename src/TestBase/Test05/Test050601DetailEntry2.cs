/*
 * Keeps a row with an ID, a serial, a nullable parent ID, a point number, a value p and an AirCont
 * value. Pp and PAirCont write the same fields as p and AirCont but also raise OnPropertyChanged.
 * OnValueChangedCals reacts to those two names by calling the points handler with false, and it
 * calls RefreshData for every name.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// JT050601:水泥混凝土拌合物表观密度
    /// </summary>
    [Serializable]
    public class Test050601DetailEntry2 : BaseEntry
    {
        /// <summary>
        /// Explicit add and remove over a NonSerialized field keep subscribers out of
        /// serialization.
        /// </summary>
        [NonSerialized]
        private Action<bool> setPoints;
        public event Action<bool> SetPoints
        {
            add { setPoints = (Action<bool>)Delegate.Combine(setPoints, value); }
            remove { setPoints = (Action<bool>)Delegate.Remove(setPoints, value); }
        }

        private int _testdata2id;
        private string _testserialid;
        private int? _testdata1id;
        private int? _pointserial;
        private decimal? _p;
        private decimal? _aircont;

        public int TestData2ID
        {
            get { return _testdata2id; }
            set { _testdata2id = value; }
        }
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        public int? TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }
        public int? PointSerial
        {
            get { return _pointserial; }
            set { _pointserial = value; }
        }
        /// <summary>
        /// Setting p or AirCont directly stores the value with no notification, so handlers react
        /// only to the P-prefixed setters.
        /// </summary>
        public decimal? p
        {
            get { return _p; }
            set { _p = value; }
        }
        public decimal? AirCont
        {
            get { return _aircont; }
            set { _aircont = value; }
        }
        public decimal? Pp
        {
            get { return _p; }
            set { _p = value; OnPropertyChanged("Pp"); }
        }
        public decimal? PAirCont
        {
            get { return _aircont; }
            set { _aircont = value; OnPropertyChanged("PAirCont"); }
        }
        public Test050601DetailEntry2()
        { }

        /// <summary> 属性值联动 </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);

                // Only these two names reach the points handler; the ID and serial properties
                // never raise a change.
                if (propertyName == "Pp" || propertyName == "PAirCont")
                {
                    if (setPoints != null)
                    {
                        setPoints(false);
                    }
                }

                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // The error is logged with its message and stack trace, then thrown again.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
