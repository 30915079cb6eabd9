/*
 * Holds the two sieving results, RsltA and RsltB, as strings, and each setter stores the value and
 * then reports its name. OnValueChangedCals first runs the base handling, then calls the Calcs
 * delegate when either result name arrives, so an owner can recompute from both results.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test08
{
    /// <summary>
    /// 取样部分
    /// 标识代码8；子代码14
    /// </summary>
    [Serializable]
    public class Test081401DetailEntry_8 : BaseEntry
    {
        /// <summary>
        /// 记算结果委托申明
        /// </summary>
        public delegate void MyCalc();
        /// <summary>
        /// 记算结果
        /// </summary>
        public MyCalc Calcs;
        private string _rslta;
        private string _rsltb;

        /// <summary>
        /// 试样A筛分 
        /// </summary>
        public string RsltA
        {
            get { return _rslta; }
            set
            {
                _rslta = value;
                OnPropertyChanged("RsltA");
            }
        }

        /// <summary>
        /// 试样B筛分 
        /// </summary>
        public string RsltB
        {
            get { return _rsltb; }
            set
            {
                _rsltb = value;
                OnPropertyChanged("RsltB");
            }
        }
        /// <summary>
        /// 0814属性变化事件
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName=="RsltA" || propertyName=="RsltB")
            {
               // Calcs is invoked without a null check, so the owner must assign it before either
               // result name reaches this method.
               Calcs();
            }

        }
    }
}
