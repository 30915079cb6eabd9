/*
 * Holds the print options for an assist function: a test category, a test name, two flags for
 * including order and testing-company information, and an order code. Setting TestCategory raises
 * TestCategoryChanged with the new value. Turning HasOrderInfo off also clears OrderCode.
 */
using System;

namespace Entry.AssistFunction
{
    [Serializable]
    public class AssistPrintCondition : BaseEntry
    {
        public event Action<String> TestCategoryChanged;
        private String _testCategory;
        private String _testName;
        private bool _hasOrderInfo;
        private bool _hasTestCompanyInfo;
        private String _orderCode;

        public String TestCategory
        {
            get { return _testCategory; }
            // Raises only the custom TestCategoryChanged event, not OnPropertyChanged, so bindings
            // that only listen for property-change notifications will not see this update.
            set { _testCategory = value; OnTestCategoryChanged(); }
        }

        public String TestName
        {
            get { return _testName; }
            // Unlike the other properties, TestName raises no notification at all.
            set { _testName = value; }
        }

        public bool HasOrderInfo
        {
            get { return _hasOrderInfo; }
            // OnHasOrderInfoChanged runs before this property's own notification, so when the flag
            // goes false the OrderCode change is announced first.
            set { _hasOrderInfo = value; OnHasOrderInfoChanged(); OnPropertyChanged("HasOrderInfo"); }
        }

        public bool HasTestCompanyInfo
        {
            get { return _hasTestCompanyInfo; }
            set { _hasTestCompanyInfo = value; OnPropertyChanged("HasTestCompanyInfo"); }
        }

        public String OrderCode
        {
            get { return _orderCode; }
            set { _orderCode = value; OnPropertyChanged("OrderCode"); }
        }

        private void OnTestCategoryChanged()
        {
            // Checking for null skips the call when nothing has subscribed, which would otherwise
            // throw.
            if (TestCategoryChanged != null)
                TestCategoryChanged(TestCategory);
        }

        private void OnHasOrderInfoChanged()
        {
            if (!_hasOrderInfo)
            {
                // Clearing through the property rather than the field makes sure OrderCode's own
                // change notification fires.
                OrderCode = null;
            }
        }
    }
}
