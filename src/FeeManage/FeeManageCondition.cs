/*
 * Holds the query condition for fee lookups: test parameter, test project and alias. Each setter
 * stores the value and then calls BaseEntry.OnPropertyChanged with the property's own name.
 */
using System;

namespace Entry.FeeManage
{
    /// <summary>
    /// 查询条件实体
    /// </summary>
    [Serializable]
    public class FeeManageCondition:BaseEntry
    {
        private string comEdtTestName1;
        /// <summary>
        /// 试验参数
        /// </summary>
        public string TestName1 
        {
            get { return comEdtTestName1; }
            set 
            {
                comEdtTestName1=value;
                // The name passed is a literal string, so renaming the property without changing
                // this text leaves listeners that match on the name without an update.
                OnPropertyChanged("TestName1");
            }
        }

        private string comEdtTestProject1;
        /// <summary>
        /// 试验项目
        /// </summary>
        public string TestProject1
        {
            get { return comEdtTestProject1; }
            set 
            {
                comEdtTestProject1 = value;
                OnPropertyChanged("TestProject1");
            }
        }

        private string testAlias;
        /// <summary>
        /// 别名
        /// </summary>
        public string TestAlias
        {
            get { return testAlias; }
            set 
            {
                testAlias=value;
                OnPropertyChanged("TestAlias");
            }
        }
    }
}
