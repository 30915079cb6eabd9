/*
 * Holds the filter values for a summary statistics query as a serializable BaseEntry. Every setter
 * stores its value and then calls OnPropertyChanged with that property's own name, so listeners
 * see each change. Test and order date bounds are strings, each paired with a bool flag that
 * records whether that bound is switched on. The flags and dates are independent, and nothing here
 * parses the dates, checks that start precedes end, or clears a date when its flag is false. The
 * remaining members are free-text or selection filters plus an int summary type.
 */
namespace Entry.CountQuery
{
    [System.Serializable]
    public class QuerySumCondition : BaseEntry
    {
        /// <summary>
        /// Every field keeps its default, null for strings, false for bools and 0 for the int,
        /// until its setter runs.
        /// </summary>
        private string dateEdtTestDateEnd;
        private string dateEdtTestDateStart;
        private bool chkTestDateEnd;
        private bool chkTestDateStart;
        private string dateEdtOrderDateEnd;
        private string dateEdtOrderDateStart;
        private bool chkOrderDateEnd;
        private bool chkOrderDateStart;
        private int radioSumType;
        private string comEdtCollectionState;
        private string comEdtSubProject;
        private string comEdtTestName;
        private string comEdtTestCategoryName;
        private string comEdtTestOperator;
        private string comEdtTestState;
        private string comEdtProjName;
        private string comEdtOrderCompany;
        private string comEdtContractCode;
        private string comEdtOrderCode;

        /// <summary>
        /// The string passed to OnPropertyChanged must match the property name exactly, because a
        /// bound view refreshes by that name. Renaming a property therefore means updating this
        /// literal too.
        /// </summary>
        public string TestDateEnd
        { 
            set
            { 
                 // No equality check comes before the assignment, so reassigning the same value
                 // still raises a notification.
                 dateEdtTestDateEnd =value;
                   OnPropertyChanged("TestDateEnd");
            }
            get{return dateEdtTestDateEnd;}
        }

        public string TestDateStart
        { 
            set
            { 
                 dateEdtTestDateStart =value;
                   OnPropertyChanged("TestDateStart");
            }
            get{return dateEdtTestDateStart;}
        }
        /// <summary>
        /// TestDateEnd keeps its value when this flag is false, so a reader must check the flag
        /// before applying the end date.
        /// </summary>
        public bool ChkTestDateEnd
        {
            set
            {
                chkTestDateEnd = value;
                OnPropertyChanged("ChkTestDateEnd");
            }
            get { return chkTestDateEnd; }
        }

        /// <summary>
        /// A fresh condition has this flag false, so the test start bound starts out disabled.
        /// </summary>
        public bool ChkTestDateStart
        {
            set
            {
                chkTestDateStart = value;
                OnPropertyChanged("ChkTestDateStart");
            }
            get { return chkTestDateStart; }
        }

        /// <summary>
        /// The order date range follows the same flag-plus-string pattern as the test date range,
        /// with ChkOrderDateEnd and ChkOrderDateStart as its switches.
        /// </summary>
        public string  OrderDateEnd
        { 
            set
            { 
                 dateEdtOrderDateEnd =value;
                   OnPropertyChanged("OrderDateEnd");
            }
            get{return dateEdtOrderDateEnd;}
        }

        public string  OrderDateStart
        { 
            set
            { 
                 dateEdtOrderDateStart =value;
                   OnPropertyChanged("OrderDateStart");
            }
            get{return dateEdtOrderDateStart;}
        }
        public bool ChkOrderDateEnd
        {
            set
            {
                chkOrderDateEnd = value;
                OnPropertyChanged("ChkOrderDateEnd");
            }
            get { return chkOrderDateEnd; }
        }

        public bool ChkOrderDateStart
        {
            set
            {
                chkOrderDateStart = value;
                OnPropertyChanged("ChkOrderDateStart");
            }
            get { return chkOrderDateStart; }
        }
        /// <summary>
        /// SumType is a plain int with no range check, and it reads 0 until a value is set.
        /// </summary>
        public int SumType
        { 
            set
            { 
                 radioSumType =value;
                   OnPropertyChanged("SumType");
            }
            get{return radioSumType;}
        }

        /// <summary>
        /// CollectionState and the other string filters are stored as given, so an empty string and
        /// null remain distinct values for whoever builds the query.
        /// </summary>
        public string CollectionState
        { 
            set
            { 
                 comEdtCollectionState =value;
                   OnPropertyChanged("CollectionState");
            }
            get{return comEdtCollectionState;}
        }

        public string SubProject
        { 
            set
            { 
                 comEdtSubProject =value;
                   OnPropertyChanged("SubProject");
            }
            get{return comEdtSubProject;}
        }

        public string TestName
        { 
            set
            { 
                 comEdtTestName =value;
                   OnPropertyChanged("TestName");
            }
            get{return comEdtTestName;}
        }

        public string TestCategoryName
        { 
            set
            { 
                 comEdtTestCategoryName =value;
                   OnPropertyChanged("TestCategoryName");
            }
            get{return comEdtTestCategoryName;}
        }

        public string TestOperator
        { 
            set
            { 
                 comEdtTestOperator =value;
                   OnPropertyChanged("TestOperator");
            }
            get{return comEdtTestOperator;}
        }

        public string TestState
        { 
            set
            { 
                 comEdtTestState =value;
                   OnPropertyChanged("TestState");
            }
            get{return comEdtTestState;}
        }

        public string ProjName
        { 
            set
            { 
                 comEdtProjName =value;
                   OnPropertyChanged("ProjName");
            }
            get{return comEdtProjName;}
        }

        public string OrderCompany
        { 
            set
            { 
                 comEdtOrderCompany =value;
                   OnPropertyChanged("OrderCompany");
            }
            get{return comEdtOrderCompany;}
        }

        /// <summary>
        /// ContractCode and OrderCode are separate filters, and setting one leaves the other
        /// unchanged.
        /// </summary>
        public string ContractCode
        { 
            set
            { 
                 comEdtContractCode =value;
                   OnPropertyChanged("ContractCode");
            }
            get{return comEdtContractCode;}
        }

        public string OrderCode
        { 
            set
            { 
                 comEdtOrderCode =value;
                   OnPropertyChanged("OrderCode");
            }
            get{return comEdtOrderCode;}
        }

  }
}
