/*
 * Carries ten yes/no flags that record, for a cement strength test, which related results still
 * need to be brought in. Each flag starts false and is a plain property. Setting one raises no
 * notification and runs no calculation, so code that depends on a flag must read it again after
 * changing it.
 */
using System;

namespace Entry.TestBase.Test02
{
    #region 2.17.2 水泥不同龄期的强度-数据是否需要填上的判断
    /// <summary>
    /// 2.17.2 水泥不同龄期的强度-数据是否需要填上的判断
    /// </summary>
    [Serializable]
    public class Test021702Entry : BaseEntry
    {
        //导入密度和比表面积之后是否需要导入密度和比表面积
        private bool _is020102 = false;
        /// <summary>
        /// The digits in each name match the test code in its field comment, such as 020102 for
        /// density and specific surface area.
        /// </summary>
        public bool Is020102
        {
            get { return _is020102; }
            set { _is020102 = value; }
        }

        //导入凝结时间之后是否需要导入凝结时间
        private bool _is020803 = false;
        public bool Is020803
        {
            get { return _is020803; }
            set { _is020803 = value; }
        }
        
        //导入安定性之后是否需要导入安定性
        private bool _is020804 = false;
        public bool Is020804
        {
            get { return _is020804; }
            set { _is020804 = value; }
        }

        //导入烧失量之后是否需要导入烧失量
        private bool _is020601 = false;
        public bool Is020601
        {
            get { return _is020601; }
            set { _is020601 = value; }
        }

        //导入水化热之后是否需要导入水化热
        private bool _is021402 = false;
        public bool Is021402
        {
            get { return _is021402; }
            set { _is021402 = value; }
        }

        //导入细集料亚甲蓝 之后是否需要导入细集料亚甲蓝 
        private bool _is020902 = false;
        public bool Is020902
        {
            get { return _is020902; }
            set { _is020902 = value; }
        }

        //导入指标判定之后是否需要导入指标判定
        private bool _is020701 = false;
        public bool Is020701
        {
            get { return _is020701; }
            set { _is020701 = value; }
        }

        //导入水泥净浆标准稠度之后是否需要导入水泥净浆标准稠度
        private bool _is020806 = false;
        public bool Is020806
        {
            get { return _is020806; }
            set { _is020806 = value; }
        }


        //导入塑性混合料的（水泥）液限之后是否需要导入塑性混合料的（水泥）液限
        private bool _is021201 = false;
        /// <summary>
        /// Is021201 and Is021601 cover the liquid limit and plastic limit entries, and they follow
        /// the same false-by-default rule as the rest.
        /// </summary>
        public bool Is021201
        {
            get { return _is021201; }
            set { _is021201 = value; }
        }

        //导入塑性混合料的（水泥）塑限 之后是否需要导入塑性混合料的（水泥）塑限 
        private bool _is021601 = false;
        public bool Is021601
        {
            get { return _is021601; }
            set { _is021601 = value; }
        }
    }
    #endregion
}
