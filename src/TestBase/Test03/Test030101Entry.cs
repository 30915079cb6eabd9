/*
 * Holds the inputs of one test record and keeps its six detail objects tied to the record's
 * TestSerialID. Every detail setter, and the TestSerialID setter, copies the record's ID into any
 * detail whose own ID is empty, so details get the ID whether they are assigned before or after
 * it, and IDs already present are left alone. Setting either detail list pads it to two rows, and
 * GetCmprGroupID numbers those rows. Four values are each exposed through a plain and a P-prefixed
 * property over one shared field. Only changes reported under the P names make OnValueChangedCals
 * raise SetTabVisible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;
using Test.Model;

namespace Entry.TestBase.Test03
{
    /// <summary>
    /// 试验003-01-1:岩石物理性质
    /// </summary>
    [Serializable]
    public class Test030101Entry : BaseEntry
    {
        private const int INDISTINCT_DETAIL_COUNT = 1;
        private const int DISTINCT_DETAIL_COUNT = 2;
        /// <summary>
        /// Target row count for DetailList3 and DetailList4; InitAllDetails3 and InitAllDetails4
        /// add rows until a list reaches it and never remove rows from a longer list.
        /// </summary>
        private const int SOFT_DETAIL_COUNT = 2;

        /// <summary>
        /// The field target puts NonSerialized on the event's backing delegate field, so
        /// subscribers are not serialized with the record and a deserialized instance starts with
        /// none.
        /// </summary>
        [field: NonSerialized]
        public event Action<bool, bool, string, string> SetTabVisible;

        private string _testserialid;
        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestSerialID
        {
            get
            {
                return _testserialid;
            }
            set
            {
                _testserialid = value;
                // Propagates the new ID to every detail and row whose ID is empty; Detail1,
                // Detail2, Detail5, Detail6 and both lists must be non-null here, otherwise the
                // exception is logged and rethrown.
                InitDetailTestSerialID();
            }
        }

        private bool _iscmprstrth = false;
        /// <summary>
        /// Shares _iscmprstrth with PIsCmprStrth but raises no change notification, so setting it
        /// does not lead to the tab-visibility callback; IsCoefSoft behaves the same way for
        /// _iscoefsoft.
        /// </summary>
        public bool IsCmprStrth
        {
            get
            {
                return _iscmprstrth;
            }
            set
            {
                _iscmprstrth = value;
            }
        }

        private bool _iscoefsoft = false;
        public bool IsCoefSoft
        {
            get
            {
                return _iscoefsoft;
            }
            set
            {
                _iscoefsoft = value;
            }
        }

        /// <summary>
        /// SpecShape and PSpecShape read and write this one field but notify under different names,
        /// and only the PSpecShape name is handled in OnValueChangedCals; RockStra and PRockStra
        /// work the same way over _rockstra.
        /// </summary>
        private string _specshape = "立方体";
        public string SpecShape
        {
            get
            {
                return _specshape;
            }
            set
            {
                _specshape = value;
                OnPropertyChanged("SpecShape");
            }
        }

        private string _rockstra = "有显著层理";
        public string RockStra
        {
            get
            {
                return _rockstra;
            }
            set
            {
                _rockstra = value;
                OnPropertyChanged("RockStra");
            }
        }

        /// <summary>
        /// Notifies under its own name, which OnValueChangedCals turns into a SetTabVisible call.
        /// </summary>
        public bool PIsCmprStrth
        {
            get
            {
                return _iscmprstrth;
            }
            set
            {
                _iscmprstrth = value;
                OnPropertyChanged("PIsCmprStrth");
            }
        }

        public bool PIsCoefSoft
        {
            get
            {
                return _iscoefsoft;
            }
            set
            {
                _iscoefsoft = value;
                OnPropertyChanged("PIsCoefSoft");
            }
        }

        public string PSpecShape
        {
            get
            {
                return _specshape;
            }
            set
            {
                _specshape = value;
                OnPropertyChanged("PSpecShape");
            }
        }

        /// <summary>
        /// Routes through PSpecShape so the change is announced under the name that refreshes tab
        /// visibility.
        /// </summary>
        public void SetSpecShape(string value)
        {
            PSpecShape = value;
        }

        public string PRockStra
        {
            get
            {
                return _rockstra;
            }
            set
            {
                _rockstra = value;
                OnPropertyChanged("PRockStra");
            }
        }

        /// <summary>
        /// Routes through PRockStra for the same reason as SetSpecShape.
        /// </summary>
        public void SetRockStra(string value)
        {
            PRockStra = value;
        }

        private Test030101DetailEntry11 detail1;
        public Test030101DetailEntry11 Detail1
        {
            get { return detail1; }
            set 
            { 
                detail1 = value;
                // A newly assigned detail takes the record's ID only if it has none of its own.
                InitDetail1();
            }
        }

        private Test030101DetailEntry12 detail2;
        public Test030101DetailEntry12 Detail2
        {
            get { return detail2; }
            set 
            { 
                detail2 = value;
                InitDetail2();
            }
        }

        private List<Test030101DetailEntry11> detailList3;
        public List<Test030101DetailEntry11> DetailList3
        {
            get { return detailList3; }
            set 
            { 
                detailList3 = value;
                // Assigning a list pads it to SOFT_DETAIL_COUNT rows and fills empty IDs, so the
                // list passed in is changed in place and must not be null.
                InitAllDetails3();
            }
        }

        private List<Test030101DetailEntry12> detailList4;
        public List<Test030101DetailEntry12> DetailList4
        {
            get { return detailList4; }
            set 
            {
                detailList4 = value;
                InitAllDetails4();
            }
        }

        private Test030101DetailEntry15 detail5;
        public Test030101DetailEntry15 Detail5
        {
            get { return detail5; }
            set 
            { 
                detail5 = value;
                InitDetail5();
            }
        }

        private Test030101DetailEntry16 detail6;
        public Test030101DetailEntry16 Detail6
        {
            get { return detail6; }
            set 
            { 
                detail6 = value;
                InitDetail6();
            }
        }

        /// <summary>
        /// Details are assigned through their setters while TestSerialID is still null, so their
        /// IDs stay empty until TestSerialID is set. All six must exist before that happens,
        /// because the TestSerialID setter touches every one. Detail1 and Detail2 are created with
        /// group 0, whereas padded list rows get 1 and 2.
        /// </summary>
        public Test030101Entry()
        {
            Detail1 = new Test030101DetailEntry11(0);
            Detail2 = new Test030101DetailEntry12(0);
            DetailList3 = new List<Test030101DetailEntry11>();
            DetailList4 = new List<Test030101DetailEntry12>();
            Detail5 = new Test030101DetailEntry15();
            Detail6 = new Test030101DetailEntry16();
        }

        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            try
            {
                // Only the four P-prefixed names trigger the callback. It passes the current
                // values in the order PIsCmprStrth, PIsCoefSoft, PRockStra, PSpecShape, so
                // stratification comes before shape.
                if (propertyName == "PSpecShape" || propertyName == "PRockStra" || propertyName == "PIsCmprStrth" || propertyName == "PIsCoefSoft")
                {
                    // Skips the call when nothing subscribes, which is the case after
                    // deserialization.
                    if (SetTabVisible != null)
                    {
                        SetTabVisible(PIsCmprStrth, PIsCoefSoft, PRockStra, PSpecShape);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one thrown by a subscriber, is logged before it reaches
                // the caller.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 初始化Detail1
        /// </summary>
        private void InitDetail1()
        {
            if (string.IsNullOrEmpty(Detail1.TestSerialID))
            {
                Detail1.TestSerialID = this.TestSerialID;
            }
        }

        /// <summary>
        /// 初始化Detail2
        /// </summary>
        private void InitDetail2()
        {
            if (string.IsNullOrEmpty(Detail2.TestSerialID))
            {
                Detail2.TestSerialID = this.TestSerialID;
            }
        }

        /// <summary>
        /// 初始化Detail1 Detail2 的TestSerialID
        /// </summary>
        private void InitDetailTestSerialID()
        {
            try
            {
                // Each check leaves a non-empty ID untouched, so a detail that already has its own
                // ID keeps it even if the record's ID changes later.
                if (string.IsNullOrEmpty(Detail1.TestSerialID))
                {
                    Detail1.TestSerialID = this.TestSerialID;
                }
                if (string.IsNullOrEmpty(Detail2.TestSerialID))
                {
                    Detail2.TestSerialID = this.TestSerialID;
                }
                foreach (var item in DetailList3)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = this.TestSerialID;
                    }
                }
                foreach (var item in DetailList4)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = this.TestSerialID;
                    }
                }
                if (string.IsNullOrEmpty(Detail5.TestSerialID))
                {
                    Detail5.TestSerialID = this.TestSerialID;
                }
                if (string.IsNullOrEmpty(Detail6.TestSerialID))
                {
                    Detail6.TestSerialID = this.TestSerialID;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 初始化所有Detail3
        /// </summary>
        private void InitAllDetails3()
        {
            try
            {
                // Number of rows still missing. An empty list gives 2; a list with two or more
                // rows gives zero or less, so the loop adds nothing.
                int count = SOFT_DETAIL_COUNT - DetailList3.Count;
                for (int i = 0; i < count; i++)
                {
                    // Count is read after each Add, so an empty list gets rows with
                    // GetCmprGroupID(0) = 1 and then GetCmprGroupID(1) = 2, and a list that starts
                    // with one row gets a single new row with ID 2.
                    int? cmprGroupID = GetCmprGroupID(DetailList3.Count);
                    Test030101DetailEntry11 item = new Test030101DetailEntry11(cmprGroupID);
                    DetailList3.Add(item);
                }
                // Covers existing and new rows alike, giving each row with an empty ID the
                // record's ID.
                foreach (var item in DetailList3)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = this.TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 初始化所有Detail4
        /// </summary>
        private void InitAllDetails4()
        {
            try
            {
                // Same padding and numbering as InitAllDetails3, applied to the second row type.
                int count = SOFT_DETAIL_COUNT - DetailList4.Count;
                for (int i = 0; i < count; i++)
                {
                    int? cmprGroupID = GetCmprGroupID(DetailList4.Count);
                    Test030101DetailEntry12 item = new Test030101DetailEntry12(cmprGroupID);
                    DetailList4.Add(item);
                }
                foreach (var item in DetailList4)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = this.TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 初始化Detail5
        /// </summary>
        private void InitDetail5()
        {
            if (string.IsNullOrEmpty(Detail5.TestSerialID))
            {
                Detail5.TestSerialID = this.TestSerialID;
            }
        }

        /// <summary>
        /// 初始化Detail6
        /// </summary>
        private void InitDetail6()
        {
            if (string.IsNullOrEmpty(Detail6.TestSerialID))
            {
                Detail6.TestSerialID = this.TestSerialID;
            }
        }

        /// <summary>
        /// Maps a row position to a group ID: 0 gives 1, 1 gives 2, and any other count gives null.
        /// Inside the padding loops the count stays below SOFT_DETAIL_COUNT, so null is not
        /// produced there.
        /// </summary>
        private int? GetCmprGroupID(int count)
        {
            if (count == 0)
            {
                return 1;
            }
            else if (count == 1)
            {
                return 2;
            }
            return null;
        }
    }
}
