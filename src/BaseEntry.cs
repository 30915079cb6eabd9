/*
 * Gives every entry type three services: change notification for bound views, a deep copy made by
 * binary serialization, and a structural comparison driven by reflection. Subclass setters call
 * OnPropertyChanged, which raises PropertyChanged and then calls the virtual OnValueChangedCals
 * hook, where subclasses recompute derived fields; the hook runs this way only while some handler
 * is subscribed. MyEquals starts the comparison, which recurses through MySubEquals,
 * MyObjectEquals and MyListEquals into nested entries and collections. Fields marked NonSerialized
 * are left out of Clone, and properties marked IgnoreEqualsPropertyAttribute are left out of the
 * comparison.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using Utlity;

namespace Entry
{
    /// <summary>
    /// Clone serializes the whole object graph, so every subclass needs its own [Serializable] (the
    /// attribute is not inherited), and so does every object reachable from a field that is not
    /// marked NonSerialized.
    /// </summary>
    [Serializable]
    public class BaseEntry : System.ComponentModel.INotifyPropertyChanged, IEntryEquals
    {
        public const int MAX_DETAIL = 9999;
        private string _overProofInfo;

        /// <summary>
        /// NonSerialized, so Clone does not try to write the delegate or its target, and a clone
        /// starts with RefreshData null.
        /// </summary>
        [NonSerialized]
        public Action RefreshData;

        [IgnoreProperty]
        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set
            {
                // The field is assigned before the notification, so handlers that read
                // OverProofInfo already see the new value.
                _overProofInfo = value;
                OnPropertyChanged("OverProofInfo");
            }
        }

        /// <summary>
        /// UI界面中propertyName值改变时，调用此方法
        /// 注意Detail属性对象改变，还要调用OnPropertyChanged方法
        /// 当点击【计算】按钮时，手动调用此方法
        /// </summary>
        /// <param name="propertyName"></param>
        public virtual void OnValueChangedCals(string propertyName)
        {
        }

        /// <summary>   
        /// Clone方式实现Entry对象拷贝
        /// </summary>   
        /// <returns>拷贝后对象</returns>
        public object Clone()
        {
            // Round-trips the whole graph through memory, so nested lists and entries become
            // independent copies; NonSerialized members such as RefreshData and the
            // PropertyChanged handlers come back null.
            BinaryFormatter Formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            Formatter.Serialize(stream, this);
            // Rewinds to the start, because Serialize leaves the position at the end and
            // Deserialize must read from the first byte.
            stream.Seek(0, SeekOrigin.Begin);
            object clonedObj = Formatter.Deserialize(stream);
            stream.Close();
            return clonedObj;
        }

        /// <summary>
        /// 判断两个对象是否相等
        /// </summary>
        /// <param name="obj">Entry对象</param>
        /// <returns>判断的结果</returns>
        public bool MyEquals(object obj)
        {
            if (null == obj)
            {
                return false;
            }
            // The argument may be any entry subclass; MySubEquals then rejects it unless its
            // runtime type is exactly this object's type.
            if (!(obj is BaseEntry))
            {
                return false;
            }
            return MySubEquals(this, obj);
        }

        // 父类Equals方法
        public bool MySubEquals(object obj, object obj1)
        {
            bool istrue = true;
            // Any exception inside becomes false instead of propagating, for example a null
            // argument reaching GetType or a property getter that throws.
            try
            {
                Type objType = obj.GetType();
                Type obj1Type = obj1.GetType();
                // When the object's own Equals already accepts the pair, the property walk is
                // skipped.
                if (obj.Equals(obj1))
                {
                    return true;
                }
                // Different runtime types never compare equal, even when one type derives from the
                // other.
                if (objType == obj1Type)
                {
                    if (objType is IEnumerable && objType.GetType() != typeof(string))
                    {
                        return MyListEquals(obj, obj1);
                    }
                    istrue = MyObjectEquals(obj, obj1);
                }
                else
                {
                    istrue = false;
                }
            }
            catch (Exception)
            {
                istrue = false;
            }
            return istrue;
        }

        // 集合判断是否相等
        private bool MyListEquals(Object l1, Object l2)
        {
            bool istrue = true;
            IEnumerable list = (IEnumerable)l1;
            IEnumerable list1 = (IEnumerable)l2;
            // Two null collections are equal; one null against one non-null is not.
            if (list == null && list1 == null)
            {
                return true;
            }
            else if (list == null && list1 != null || list != null && list1 == null)
            {
                return false;
            }
            List<object> array = new List<object>();
            List<object> array1 = new List<object>();
            // Dictionaries are paired by key: each value of the first goes into array, and the
            // value under the same key in the second goes into array1. So {a:1,b:2} equals
            // {b:2,a:1}, and a key missing from the second returns false.
            if (l1 is IDictionary)
            {
                IDictionary dic = (IDictionary)l1;
                IDictionary dic1 = (IDictionary)l2;
                // Dictionaries are matched by key, so they must also hold the same number of keys.
                if (dic.Count != dic1.Count)
                {
                    return false;
                }
                foreach (DictionaryEntry d in dic)
                {
                    array.Add(d.Value);
                    if (dic1.Contains(d.Key))
                    {
                        array1.Add(dic1[d.Key]);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Other collections are paired by position, so [1,2] and [2,1] differ.
                foreach (Object o in list)
                {
                    array.Add(o);
                }
                foreach (Object o1 in list1)
                {
                    array1.Add(o1);
                }
            }
            if (array.Count != array1.Count)
            {
                return false;
            }
            for (int i = 0; i < array.Count; i++)
            {
                // Nested collections other than strings are compared as collections; every other
                // element goes through MySubEquals, and the first mismatch returns false.
                if (array[i] is IEnumerable && array[i].GetType() != typeof(string))
                {
                    istrue = MyListEquals(array[i], array1[i]);
                }
                else
                {
                    istrue = MySubEquals(array[i], array1[i]);
                }
                if (!istrue)
                {
                    return false;
                }
            }
            return istrue;
        }

        // obj,obj1类型一样时的判断
        private bool MyObjectEquals(Object obj, Object obj1)
        {
            bool istrue = true;
            Type objType = obj.GetType();
            Type obj1Type = obj1.GetType();
            // GetProperties returns public properties, including inherited ones, so private fields
            // count only through a public property that exposes them.
            PropertyInfo[] ps = objType.GetProperties();
            foreach (PropertyInfo pp in ps)
            {
                IgnoreEqualsPropertyAttribute[] attrs = (IgnoreEqualsPropertyAttribute[])pp.GetCustomAttributes(typeof(IgnoreEqualsPropertyAttribute), true);
                if (attrs.Length > 0)
                {
                    continue;
                }
                // A getter that throws, or an indexer that needs arguments, raises an exception
                // here; it ends as false in the catch of MySubEquals.
                object oValue = pp.GetValue(obj, null);
                object oValue1 = pp.GetValue(obj1, null);
                // For strings, null and "" count as the same value, so a string never set matches
                // one set to empty.
                if ((oValue is String || oValue1 is String) && ((oValue == null && oValue1 != null && oValue1.ToString() == "") || (oValue1 == null && oValue != null && oValue.ToString() == "")))
                {
                    continue;
                }
                if ((oValue == null && oValue1 == null) || (oValue != null && oValue1 != null && oValue.Equals(oValue1)))
                {
                    continue;
                }
                // Nested entries are compared recursively, and the recursion again requires the
                // same runtime type.
                if (oValue is IEntryEquals)
                {
                    istrue = MySubEquals(oValue, oValue1);
                    if (!istrue)
                    {
                        break;
                    }
                }
                else if (oValue is IEnumerable && oValue.GetType() != typeof(string))
                {
                    istrue = MyListEquals(oValue, oValue1);
                    if (!istrue)
                    {
                        break;
                    }
                }
                else
                {
                    // Anything else that differs ends the walk as unequal, for example 1.5m
                    // against 2m, or a value against null.
                    if (!(oValue == null && oValue1 == null) && (!(oValue != null && oValue1 != null && oValue.Equals(oValue1))))
                    {
                        istrue = false;
                        break;
                    }
                }
            }

            return istrue;
        }

        #region INotifyPropertyChanged 成员

        /// <summary>
        /// The field: target puts NonSerialized on the event's backing delegate, so Clone does not
        /// serialize subscribers and a clone starts with none.
        /// </summary>
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means the null check and the call use the same
            // handler list, even if a handler unsubscribes in between.
            System.ComponentModel.PropertyChangedEventHandler eventPropertyChanged = this.PropertyChanged;
            if (eventPropertyChanged != null)
            {
                eventPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                // The hook runs after the handlers and only when there is a subscriber, so without
                // a bound handler no subclass recalculation fires through this path.
                this.OnValueChangedCals(propertyName);
            }
        }

        /// <summary>
        /// 同 OnPropertyChanged("Prop")，属性名取自 () => Prop
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            // For example OnPropertyChanged(() => MixtureName) raises "MixtureName", and the name
            // follows the property when it is renamed.
            OnPropertyChanged(GetPName(property));
        }

        /// <summary>
        /// 取 () => Prop 中的属性名
        /// </summary>
        protected string GetPName<T>(Expression<Func<T>> property)
        {
            // The lambda body must be a plain member access; anything else, such as a method call,
            // fails the cast with InvalidCastException.
            return ((MemberExpression)property.Body).Member.Name;
        }

        #endregion
    }
}
