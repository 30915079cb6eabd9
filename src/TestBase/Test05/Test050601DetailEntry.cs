/*
 * Keeps a row ID and a curve name and forwards their changes to subscribed callbacks. The
 * P-prefixed properties read and write the same fields as the plain ones but also raise
 * OnPropertyChanged. OnValueChangedCals reacts to those two names by calling the point-status and
 * curve-name handlers with the current ID, then the points handler with false, and it calls
 * RefreshData for any property name.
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
    public class Test050601DetailEntry : BaseEntry
    {
        private const string Msg = "两个含水率的平行差值超限，请重新试验！";

        /// <summary>
        /// The events use explicit add and remove over NonSerialized fields, so subscribers are not
        /// serialized with the row and start empty after deserialization.
        /// </summary>
        [NonSerialized]
        private Action<int?> setPointStatus;
        public event Action<int?> SetPointStatus
        {
            add { setPointStatus = (Action<int?>)Delegate.Combine(setPointStatus, value); }
            remove { setPointStatus = (Action<int?>)Delegate.Remove(setPointStatus, value); }
        }
        [NonSerialized]
        private Action<int?> setCurveName;
        public event Action<int?> SetCurveName
        {
            add { setCurveName = (Action<int?>)Delegate.Combine(setCurveName, value); }
            remove { setCurveName = (Action<int?>)Delegate.Remove(setCurveName, value); }
        }
        [NonSerialized]
        private Action<bool> setPoints;
        public event Action<bool> SetPoints
        {
            add { setPoints = (Action<bool>)Delegate.Combine(setPoints, value); }
            remove { setPoints = (Action<bool>)Delegate.Remove(setPoints, value); }
        }

        private int _testdata1id;
        private string _testserialid;
        private string _curvename;

        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        public string CurveName
        {
            get { return _curvename; }
            set { _curvename = value; }
        }
        public string PCurveName
        {
            get { return _curvename; }
            set { _curvename = value; OnPropertyChanged("PCurveName"); }
        }
        public int PTestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; OnPropertyChanged("PTestData1ID"); }
        }
        public Test050601DetailEntry()
        { }

        /// <summary> 属性值联动 </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // The base handling runs before any callback here.
                base.OnValueChangedCals(propertyName);

                // Both handlers receive TestData1ID, the same field that PTestData1ID writes, so a
                // curve-name change also reports the ID rather than the name.
                if (propertyName == "PTestData1ID" || propertyName == "PCurveName")
                {
                    if (setPointStatus != null)
                    {
                        setPointStatus(TestData1ID);
                    }
                    if (setCurveName != null)
                    {
                        setCurveName(TestData1ID);
                    }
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
                // The error is logged with its message and stack trace, then thrown again to the
                // caller.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
