/*
 * Holds one specimen row with plain properties that only store and P-prefixed properties over the
 * same fields. The setters of Pm1, Pm2, Pm3, Pp, PRc and PSpecType also call
 * OnDetailPropertyChanged, while Pm4, Pm5, Ph1, Ph2 and PTestSerial only store.
 * OnDetailPropertyChanged derives Pm4 from Pm1 and Pm2, and Pm5 from Pm3 and Pm2, with the
 * rounding digits chosen by PSpecType. It derives PRc from Pp and an integer looked up for the
 * spec type in Test070201Entry.DicSpecTypeD. It then raises AutoAvg on Pp changes and invokes
 * RefreshData. The delegate and the event are kept out of serialization.
 */
using System;
using System.Linq;

namespace Entry.TestBase.Test07
{
    /// <summary>
    /// 试件加水量计算 明细
    /// </summary>
    [Serializable]
    public class Test070201DetailEntry : BaseEntry
    {
        /// <summary>
        /// NonSerialized keeps the delegate, and the objects its invocation list points to, out of
        /// binary serialization of the row.
        /// </summary>
        [NonSerialized]
        public Test070201EntryRefreshData RefreshData;
        /// <summary>
        /// The field: target applies NonSerialized to the event's compiler-generated backing field,
        /// since the attribute is valid only on fields.
        /// </summary>
        [field: NonSerialized]
        public event Test070201EntryAutoAvg AutoAvg;
        /// <summary>
        /// ID自增量
        /// </summary>
        private int _testdata1id;
        /// <summary>
        /// 检测系列编号
        /// </summary>
        private string _testserialid;
        /// <summary>
        /// 检测编号
        /// </summary>
        private int? _testserial;
        /// <summary>
        /// 7天浸水前重量
        /// </summary>
        private decimal? _m1;
        /// <summary>
        /// 7天浸水后质量
        /// </summary>
        private decimal? _m2;
        /// <summary>
        /// 9天浸水后质量
        /// </summary>
        private decimal? _m3;
        /// <summary>
        /// 试件加水量
        /// </summary>
        private decimal? _m4;
        /// <summary>
        /// 试件吸水量
        /// </summary>
        private decimal? _m5;
        /// <summary>
        /// 试件高度
        /// </summary>
        private decimal? _h1;
        /// <summary>
        /// 平均高度
        /// </summary>
        private decimal? _h2;
        /// <summary>
        /// 试件含水率
        /// </summary>
        private decimal? _p;
        /// <summary>
        /// 压实度
        /// </summary>
        private decimal? _rc;

        /// <summary>
        /// 规格类型
        /// </summary>
        private string _spectype;

        /// <summary>
        /// 检测编号
        /// </summary>
        public int? TestSerial
        {
            get
            {
                return _testserial;
            }
            set
            {
                _testserial = value;
            }
        }

        /// <summary>
        /// 7天浸水前重量
        /// </summary>
        public decimal? m1
        {
            get
            {
                return _m1;
            }
            set
            {
                _m1 = value;
            }
        }

        /// <summary>
        /// 7天浸水后质量
        /// </summary> 
        public decimal? m2
        {
            get
            {
                return _m2;
            }
            set
            {
                _m2 = value;
            }
        }

        /// <summary>
        /// 9天浸水后质量
        /// </summary>
        public decimal? m3
        {
            get
            {
                return _m3;
            }
            set
            {
                _m3 = value;
            }
        }

        /// <summary>
        /// 试件加水量
        /// </summary>
        public decimal? m4
        {
            get
            {
                return _m4;
            }
            set
            {
                _m4 = value;
            }
        }

        /// <summary>
        /// 试件吸水量
        /// </summary>
        public decimal? m5
        {
            get
            {
                return _m5;
            }
            set
            {
                _m5 = value;
            }
        }

        /// <summary>
        /// 试件高度
        /// </summary>
        public decimal? h1
        {
            get
            {
                return _h1;
            }
            set
            {
                _h1 = value;
            }
        }

        /// <summary>
        /// 平均高度
        /// </summary>
        public decimal? h2
        {
            get
            {
                return _h2;
            }
            set
            {
                _h2 = value;
            }
        }

        /// <summary>
        /// 试件含水率
        /// </summary>
        public decimal? p
        {
            get
            {
                return _p;
            }
            set
            {
                _p = value;
            }
        }

        /// <summary>
        /// 压实度
        /// </summary>
        public decimal? Rc
        {
            get
            {
                return _rc;
            }
            set
            {
                _rc = value;
            }
        }

        /// <summary>
        /// 检测编号
        /// </summary>
        public int? PTestSerial
        {
            get
            {
                return _testserial;
            }
            set
            {
                // Unlike most P-setters, this one starts no recalculation.
                _testserial = value;
            }
        }


        /// <summary>
        /// 7天浸水前重量
        /// </summary>
        public decimal? Pm1
        {
            get
            {
                return _m1;
            }
            set
            {
                _m1 = value;
                // Pm1 feeds only Pm4.
                OnDetailPropertyChanged("Pm1");
            }
        }


        public decimal? Pm2
        {
            get
            {
                return _m2;
            }
            set
            {
                _m2 = value;
                // Pm2 is used by both differences, so one change recomputes both Pm4 and Pm5.
                OnDetailPropertyChanged("Pm2");
            }
        }

        /// <summary>
        /// 9天浸水后质量
        /// </summary>
        public decimal? Pm3
        {
            get
            {
                return _m3;
            }
            set
            {
                _m3 = value;
                // Pm3 feeds only Pm5.
                OnDetailPropertyChanged("Pm3");
            }
        }

        /// <summary>
        /// 试件加水量
        /// </summary>
        public decimal? Pm4
        {
            get
            {
                return _m4;
            }
            set
            {
                // Pm4 is derived. Writing it here starts nothing, and the next change of Pm1, Pm2
                // or PSpecType overwrites it.
                _m4 = value;
            }
        }

        /// <summary>
        /// 试件吸水量
        /// </summary>
        public decimal? Pm5
        {
            get
            {
                return _m5;
            }
            set
            {
                // Pm5 is derived the same way; the next change of Pm3, Pm2 or PSpecType overwrites
                // it.
                _m5 = value;
            }
        }

        /// <summary>
        /// 试件高度
        /// </summary>
        public decimal? Ph1
        {
            get
            {
                return _h1;
            }
            set
            {
                // Heights are stored only. Nothing in this class reads them except CheckNull.
                _h1 = value;
            }
        }

        /// <summary>
        /// 平均高度
        /// </summary>
        public decimal? Ph2
        {
            get
            {
                return _h2;
            }
            set
            {
                _h2 = value;
            }
        }

        /// <summary>
        /// 试件含水率
        /// </summary>
        public decimal? Pp
        {
            get
            {
                return _p;
            }
            set
            {
                _p = value;
                // A Pp change recomputes PRc first and then raises AutoAvg.
                OnDetailPropertyChanged("Pp");
            }
        }

        /// <summary>
        /// 压实度
        /// </summary>
        public decimal? PRc
        {
            get
            {
                return _rc;
            }
            set
            {
                _rc = value;
                // PRc matches no calculation branch, so this nested call only invokes RefreshData
                // and CheckNull.
                OnDetailPropertyChanged("PRc");
            }
        }

        /// <summary>
        /// 规格类型
        /// </summary>
        public string PSpecType
        {
            get
            {
                return _spectype;
            }
            set
            {
                _spectype = value;
                // The spec type sets both the rounding digits of Pm4 and Pm5 and the lookup for
                // PRc, so all three are recomputed.
                OnDetailPropertyChanged("PSpecType");

            }
        }

        /// <summary>
        /// 规格类型
        /// </summary>
        public string SpecType
        {
            get
            {
                return _spectype;
            }
            set
            {
                // Writing SpecType skips recalculation, so Pm4, Pm5 and PRc keep values based on
                // the previous type.
                _spectype = value;
            }
        }



        /// <summary>
        ///  检测系列编号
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
            }
        }

        /// <summary>
        /// ID自增量
        /// </summary>
        public int TestData1ID
        {
            get
            {
                return _testdata1id;
            }
            set
            {
                _testdata1id = value;
            }
        }



        /// <summary>
        /// 实体属性改变方法，如果属性改变的话，会引发实体中相关联的属性跟着改变。
        /// </summary>
        /// <param name="propertyName">属性名</param>
        private void OnDetailPropertyChanged(string propertyName)
        {

            try
            {
                if (propertyName == "Pm1" || propertyName == "Pm2" || propertyName == "PSpecType")
                {
                    // Digits are 1 for the spec type "大试件" and 2 for any other value, null
                    // included. For example, Pm1 1000.25 and Pm2 980.10 give 20.15, kept at 2
                    // digits for another type and passed to RoundNumeric with 1 digit for "大试件".
                    int numdig = this.PSpecType == "大试件" ? 1 : 2;
                    if (this.Pm1 != null && this.Pm2 != null)
                    {
                        this.Pm4 = Utlity.DataConvert.RoundNumeric(this.Getm4(this.Pm1.Value, this.Pm2.Value), numdig);
                    }
                    else
                    {
                        // A missing input clears the result instead of keeping a stale difference.
                        this.Pm4 = null;
                    }
                }


                if (propertyName == "Pm3" || propertyName == "Pm2" || propertyName == "PSpecType")
                {
                    int numdig = this.PSpecType == "大试件" ? 1 : 2;
                    if (this.Pm3 != null && this.Pm2 != null)
                    {
                        // Pm3 minus Pm2 with the same digit rule. For example, Pm3 985.40 and Pm2
                        // 980.10 give 5.30.
                        this.Pm5 = Utlity.DataConvert.RoundNumeric(this.Getm5(this.Pm3.Value, this.Pm2.Value), numdig);
                    }
                    else
                    {
                        this.Pm5 = null;
                    }
                }

                if (propertyName == "Pp" || propertyName == "PSpecType")
                {
                    if (this.Pp != null)
                    {
                        // GetRc is evaluated up to three times with the same arguments. A non-null
                        // result is rounded to 1 digit. A null result, for an empty or unknown
                        // spec type, is stored as null. Assigning PRc re-enters this method with
                        // "PRc".
                        this.PRc = this.GetRc(this.Pp.Value, this.PSpecType) != null ? Utlity.DataConvert.RoundNumeric(this.GetRc(this.Pp.Value, this.PSpecType).Value, 1) : this.GetRc(this.Pp.Value, this.PSpecType);
                    }
                    else
                    {
                        this.PRc = null;
                    }
                }

                // AutoAvg fires after PRc is updated, so its handlers see the new PRc. Changes to
                // other properties do not raise it.
                if (propertyName == "Pp")
                {
                    if (this.AutoAvg != null)
                    {
                        AutoAvg();
                    }
                }

                // Runs on every call, including the nested one from PRc. A Pp or PSpecType edit
                // therefore refreshes twice, while a Pm1 edit refreshes once.
                if (RefreshData != null)
                {
                    RefreshData.Invoke();
                }

                CheckNull();
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows. The setter's field write that
                // triggered this call has already happened.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }

        }


        #region 计算属性
        /// <summary>
        /// 试件加水量
        /// </summary>
        private Func<decimal, decimal, decimal> Getm4
            = (arg1, arg2) =>
            {
                // Called with Pm1 and Pm2 in that order.
                return arg1 - arg2;
            };

        /// <summary>
        /// 试件吸水量
        /// </summary>
        private Func<decimal, decimal, decimal> Getm5 = (arg1, arg2) => { return arg1 - arg2; };

        /// <summary>
        /// 压实度
        /// </summary>
        private Func<decimal, string, decimal?> GetRc = (arg1, arg2) =>
        {
            // A null, empty or unlisted spec type gives null rather than a failed dictionary
            // lookup.
            if (string.IsNullOrEmpty(arg2) || !Test070201Entry.DicSpecTypeD.Keys.Contains(arg2))
            {
                return null;
            }
            else
            {
                int d = Test070201Entry.DicSpecTypeD[arg2];
                // d is the integer stored for the type, and arg1 is divided by the circle area
                // π·d²/4. For example, d 100 gives about 7853.98, so Pp 15708 yields about 2.0000.
                return arg1 / (3.14159265358979M * d * d / 4);
            }
        };
        #endregion
        /// <summary>
        /// 检测试件是否为空
        /// </summary>
        /// <returns>为空则返回true</returns>
        public bool CheckNull()
        {
            bool flag;
            // Only these nine values are checked. PSpecType, PTestSerial and the ID fields are
            // ignored, so a row holding only a spec type counts as empty.
            if (this.Pm1 == null && this.Pm2 == null && this.Pm3 == null && this.Pm4 == null && this.Pm5 == null
                 && this.Ph1 == null && this.Ph2 == null && this.Pp == null && this.PRc == null)
            {
                flag = false;
            }
            else
            {
                flag = true;
            }

            // Returns true when every checked value is null.
            if (!flag)
            {
                return true;
            }
            return false;
        }

    }
}
