/*
 * Holds the filter fields of a test search and asks the view to refresh when one of them really
 * changes. Every setter compares the new value with the stored one and then stores it. It calls
 * RefreshData only if the value differed and a callback is set. The parameterless constructor
 * leaves RefreshData null, so values set before it is assigned cause no refresh.
 */
namespace Entry.TestManage
{
    public class PickCondition
    {
        //刷新数据
        public PickConditionRefreshData RefreshData;

        public PickCondition()
        {
        }

        public PickCondition(PickConditionRefreshData refreshData)
            : this()
        {
            // RefreshData is a public field, so it can also be replaced or cleared after
            // construction.
            RefreshData = refreshData;
        }

        //是否选中试验
        private bool _radioTest;
        public bool RadioTest 
        {
            get { return _radioTest; }
            set 
            {
                bool IsChanged = false;
                // Setting RadioTest to its current value, such as true again, triggers no refresh.
                if (_radioTest != value)
                {
                    IsChanged = true;
                }
                // The value is stored before RefreshData runs, so the callback reads the new
                // filter.
                _radioTest = value;
                if (IsChanged)
                {
                    if (RefreshData != null)
                    {
                        RefreshData();
                    }
                }
            }
        }

        //试验名称
        private string _testName;
        public string TestName
        {
            get { return _testName; }
            set
            {
                bool IsChanged = false;
                // The string != compares content, so changing "A" to "A" does nothing. Changing
                // null to an empty string counts as a change and refreshes.
                if (_testName != value)
                {
                    IsChanged = true;
                }
                _testName = value;
                if (IsChanged)
                {
                    if (RefreshData != null)
                    {
                        RefreshData();
                    }
                }
            }
        }

        //委托编号
        private string _orderCode;
        public string OrderCode
        {
            get { return _orderCode; }
            set
            {
                bool IsChanged = false;
                if (_orderCode != value)
                {
                    IsChanged = true;
                }
                _orderCode = value;

                if (IsChanged)
                {
                    if (RefreshData != null)
                    {
                        RefreshData();
                    }
                }
            }
        }

        //试验编号
        private string _testCode;
        public string TestCode
        {
            get { return _testCode; }
            set
            {
                bool IsChanged = false;
                if (_testCode != value)
                {
                    IsChanged = true;
                }
                // Each setter refreshes once per change, so setting five filters one after another
                // calls RefreshData up to five times.
                _testCode = value;

                if (IsChanged)
                {
                    if (RefreshData != null)
                    {
                        RefreshData();
                    }
                }
            }
        }

        //流水编号
        private string _testSerialID;
        public string TestSerialID
        {
            get { return _testSerialID; }
            set
            {
                bool IsChanged = false;
                if (_testSerialID != value)
                {
                    IsChanged = true;
                }
                // TestSerialID is kept as text here, so "007" and "7" are different values and
                // switching between them refreshes.
                _testSerialID = value;

                if (IsChanged)
                {
                    if (RefreshData != null)
                    {
                        RefreshData();
                    }
                }
            }
        }

        //试件尺寸
        private string _specSize;
        public string SpecSize
        {
            get { return _specSize; }
            set
            {
                bool IsChanged = false;
                if (_specSize != value)
                {
                    IsChanged = true;
                }
                // SpecSize is free text that the setter neither checks nor normalizes, so
                // differences in case or spacing count as changes.
                _specSize = value;

                if (IsChanged)
                {
                    if (RefreshData != null)
                    {
                        RefreshData();
                    }
                }
            }
        }

        //设计强度
        private string _designStrth;
        public string DesignStrth
        {
            get { return _designStrth; }
            set
            {
                bool IsChanged = false;
                if (_designStrth != value)
                {
                    IsChanged = true;
                }
                // DesignStrth is also text, not a number, so "30" and "30.0" are treated as
                // different values.
                _designStrth = value;

                if (IsChanged)
                {
                    if (RefreshData != null)
                    {
                        RefreshData();
                    }
                }
            }

        }
    }
}
