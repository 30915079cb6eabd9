/*
 * Holds one specimen row of a mix test and recomputes a chain of derived values whenever a
 * notifying P-prefixed input is set. Each such setter passes its own name to
 * OnDetailPropertyChanged. That method recomputes only the dependent results and writes them
 * through their P setters, so a single edit cascades. The masses give PdActual, which feeds PVv,
 * PVa and PVMA, and PVMA with PVv gives PVFA. The heights give PhAvg, which with PTestLoad gives
 * PSpliTensStrth. Every pass ends by calling RefreshData and updating IsNullEntry, and the plain
 * setters store values into the same fields without any of this.
 */
using System;
using System.Collections.Generic;
using Test.Model;
using Utlity;

namespace Entry.TestBase.Test09
{
	/// <summary> 
	/// 沥青含蜡量
	/// </summary>
	[Serializable]
	public class Test090801DetailEntry2: BaseEntry
	{
		/// <summary>
		/// Called at the end of every OnDetailPropertyChanged pass, nested ones included, so one
		/// edit can trigger it several times. NonSerialized keeps the delegate out of the
		/// serialized row.
		/// </summary>
		[NonSerialized]
		public Test090801EntryRefreshData RefreshData;
		[NonSerialized]
		public Test090801EntryShowAvgMessage RefreshMsg;
		/// <summary>
		/// Called only on a pass for PSpliTensStrth, that is, after the strength is recomputed or
		/// set through its P setter.
		/// </summary>
		[NonSerialized]
		public Test090801EntryAutoAvg AutoAvg;
		/// <summary> 
		///是否空行
		/// </summary>
	    public bool IsNullEntry{get;private set;}
		/// <summary>
		/// A new row counts as empty. After that, IsNullEntry changes only through CheckNull after
		/// an edit, or through SetNoNull.
		/// </summary>
		public Test090801DetailEntry2()
		{
            IsNullEntry = true;
		}
		#region model
		private int _testdata2id;
		private string _testserialid;
		private int? _testserial;
		private decimal? _d;
		private decimal? _h1;
		private decimal? _h2;
		private decimal? _h3;
		private decimal? _h4;
		private decimal? _havg;
		private decimal? _mspecinair;
		private decimal? _mspecinwater;
		private decimal? _mspecwaxinair;
		private decimal? _dactual;
		private decimal? _vv;
		private decimal? _va;
		private decimal? _vma;
		private decimal? _vfa;
		private decimal? _testload;
		private decimal? _splitensstrth;
		private decimal? _dmaxrelativetheo;
		private decimal? pbe;
		private decimal? _drelativeasph;
		private decimal? ps;
		private decimal? _rsb;
		public int TestData2ID
		{
			set{ _testdata2id=value;}
			get{return _testdata2id;}
		}
		public string TestSerialID
		{
			set{ _testserialid=value;}
			get{return _testserialid;}
		}
		public int? TestSerial
		{
			set{ _testserial=value;}
			get{return _testserial;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? D
		{
			set{ _d=value;}
			get{return _d;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? h1
		{
			set{ _h1=value;}
			get{return _h1;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? h2
		{
			set{ _h2=value;}
			get{return _h2;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? h3
		{
			set{ _h3=value;}
			get{return _h3;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? h4
		{
			set{ _h4=value;}
			get{return _h4;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? hAvg
		{
			set{ _havg=value;}
			get{return _havg;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? mSpecInAir
		{
			set{ _mspecinair=value;}
			get{return _mspecinair;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? mSpecInWater
		{
			set{ _mspecinwater=value;}
			get{return _mspecinwater;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? mSpecWaxInAir
		{
			set{ _mspecwaxinair=value;}
			get{return _mspecwaxinair;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? dActual
		{
			set{ _dactual=value;}
			get{return _dactual;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? Vv
		{
			set{ _vv=value;}
			get{return _vv;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? Va
		{
			set{ _va=value;}
			get{return _va;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? VMA
		{
			set{ _vma=value;}
			get{return _vma;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? VFA
		{
			set{ _vfa=value;}
			get{return _vfa;}
		}
		/// <summary> 
		/// 最大荷载
		/// </summary>
		public decimal? TestLoad
		{
			set{ _testload=value;}
			get{return _testload;}
		}
		public decimal? SpliTensStrth
		{
			set{ _splitensstrth=value;}
			get{return _splitensstrth;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? PD
		{
			// Unlike the other input P setters, this one raises no change, so editing D here runs
			// no calculation. D is still counted the next time CheckNull runs.
			set{ _d=value;}
			get{return _d;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? Ph1
		{
			// Each of the four heights re-enters the calculation to refresh PhAvg.
			set{ _h1=value;OnDetailPropertyChanged("Ph1");}
			get{return _h1;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? Ph2
		{
			set{ _h2=value;OnDetailPropertyChanged("Ph2");}
			get{return _h2;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? Ph3
		{
			set{ _h3=value;OnDetailPropertyChanged("Ph3");}
			get{return _h3;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? Ph4
		{
			set{ _h4=value;OnDetailPropertyChanged("Ph4");}
			get{return _h4;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? PhAvg
		{
			// Notifies so that the splitting strength follows the new average height.
			set{ _havg=value;OnDetailPropertyChanged("PhAvg");}
			get{return _havg;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? PmSpecInAir
		{
			// Each of the three masses triggers a recomputation of PdActual.
			set{ _mspecinair=value;OnDetailPropertyChanged("PmSpecInAir");}
			get{return _mspecinair;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? PmSpecInWater
		{
			set{ _mspecinwater=value;OnDetailPropertyChanged("PmSpecInWater");}
			get{return _mspecinwater;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? PmSpecWaxInAir
		{
			set{ _mspecwaxinair=value;OnDetailPropertyChanged("PmSpecWaxInAir");}
			get{return _mspecwaxinair;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? PdActual
		{
			set{ _dactual=value;OnDetailPropertyChanged("PdActual");}
			get{return _dactual;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? PVv
		{
			// Notifies so that PVFA is recomputed after Vv changes.
			set{ _vv=value;OnDetailPropertyChanged("PVv");}
			get{return _vv;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? PVa
		{
			// Raises no change. Va feeds no other formula, so setting it ends this branch of the
			// chain.
			set{ _va=value;}
			get{return _va;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? PVMA
		{
			// Notifies so that PVFA is recomputed after VMA changes.
			set{ _vma=value;OnDetailPropertyChanged("PVMA");}
			get{return _vma;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? PVFA
		{
			// Raises no change. VFA is the end of its chain.
			set{ _vfa=value;}
			get{return _vfa;}
		}
		/// <summary> 
		/// 最大荷载
		/// </summary>
		public decimal? PTestLoad
		{
			// Notifies so that the splitting strength is recomputed.
			set{ _testload=value;OnDetailPropertyChanged("PTestLoad");}
			get{return _testload;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? PSpliTensStrth
		{
			// Notifies so that the pass for this name can call AutoAvg.
			set{ _splitensstrth=value;OnDetailPropertyChanged("PSpliTensStrth");}
			get{return _splitensstrth;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? dMaxRelativeTheo
		{
			set{ _dmaxrelativetheo=value;}
			get{return _dmaxrelativetheo;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? PdMaxRelativeTheo
		{
			// Feeds the Vv calculation.
			set{ _dmaxrelativetheo=value; OnDetailPropertyChanged("PdMaxRelativeTheo");}
			get{return _dmaxrelativetheo;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? Pbe
		{
			set{ pbe=value;}
			get{return pbe;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? PPbe
		{
			// Feeds the Va calculation.
			set{ pbe=value;OnDetailPropertyChanged("PPbe");}
			get{return pbe;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? dRelativeAsph
		{
			set{ _drelativeasph=value;}
			get{return _drelativeasph;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? PdRelativeAsph
		{
			// Feeds the Va calculation as its divisor, so zero clears PVa.
			set{ _drelativeasph=value; OnDetailPropertyChanged("PdRelativeAsph");}
			get{return _drelativeasph;}
		}
		public decimal? Ps
		{
			set{ ps=value;}
			get{return ps;}
		}
		public decimal? PPs
		{
			// Feeds the VMA calculation.
			set{ ps=value;OnDetailPropertyChanged("PPs");}
			get{return ps;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? Rsb
		{
			set{ _rsb=value;}
			get{return _rsb;}
		}
		/// <summary> 
		/// 沥青含蜡量
		/// </summary>
		public decimal? PRsb
		{
			// Feeds the VMA calculation as its divisor, so zero clears PVMA.
			set{ _rsb=value;OnDetailPropertyChanged("PRsb");}
			get{return _rsb;}
		}

		#endregion model

		/// <summary> 
		/// 沥青含蜡量计算方法
		/// </summary>
        private Func<decimal, decimal, decimal, decimal> GetdActual =
            (arg1, arg2, arg3) => { return arg1 / (arg2 - arg3); };




        /// <summary> 
        /// 沥青含蜡量计算方法
        /// </summary>
        private Func<decimal, decimal, decimal> GetVv =
            (arg1, arg2) => { return (1 - arg1 / arg2) * 100; };


        /// <summary> 
        /// 沥青含蜡量计算方法
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetVa =
            (arg1, arg2, arg3) => { return (arg1 * arg2 / arg3); };


        /// <summary> 
        /// 沥青含蜡量计算方法
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetVMA =
            (arg1, arg2, arg3) => { return (1 - arg1 * arg2 / arg3 / 100) * 100; };


        /// <summary> 
        /// 沥青含蜡量计算方法
        /// </summary>
        private Func<decimal, decimal, decimal> GetVFA =
            (arg1, arg2) => { return (arg1 - arg2) * 100 / arg1; };



        /// <summary> 
        /// 劈裂强度
        /// </summary>
        private Func<decimal, decimal, decimal> GetSpliTensStrth =
            (arg1, arg2) => { return (0.006287M * arg1 / arg2); };




		/// <summary> 
		/// 属性值变化
		/// </summary>
		/// <param name="propertyName"></param>
		private void OnDetailPropertyChanged(string propertyName)
		{
		    // Sections run in a fixed order, and each fires only for the names it depends on.
		    // Assigning a P property re-enters this method with that property's name. A mass edit
		    // therefore recomputes PdActual, and the nested call for PdActual updates Vv, Va, VMA
		    // and VFA before the outer call finishes with its own refresh and CheckNull.
		    try
		    {
		        #region  高度计算

		        // Any height change recomputes PhAvg, whose setter re-enters this method to update
		        // the strength.
		        if (propertyName == "Ph1" || propertyName == "Ph2"
                    || propertyName == "Ph3" || propertyName == "Ph4")
		        {
		            AutohAvg();
		        }

                #endregion
                #region  指标1

                if (propertyName == "PmSpecInAir" 
                    || propertyName == "PmSpecWaxInAir"
                    || propertyName == "PmSpecInWater")
		        {

                    // All three masses must be present, and the two subtracted values must differ
                    // to avoid a zero divisor. The result is mSpecInAir / (mSpecWaxInAir -
                    // mSpecInWater); for example, 1200 / (1210 - 700) = 2.3529..., stored as
                    // 2.353.
                    if (PmSpecInAir != null && PmSpecWaxInAir != null
                        && PmSpecInWater != null
                        && PmSpecWaxInAir != PmSpecInWater)
                    {
                         
                        PdActual = GetdActual(
                               PmSpecInAir.Value, PmSpecWaxInAir.Value
                               , PmSpecInWater.Value).RoundNumeric(3);
                    }
                    else
                    {
                        PdActual = null;
                    }
                }
                #endregion
                #region  指标2

                if (propertyName == "PdActual" || propertyName == "PdMaxRelativeTheo")
                {

                    if (PdActual != null && PdMaxRelativeTheo != null
                        && PdMaxRelativeTheo!=0)
                    {

                        // Vv = (1 - dActual / dMaxRelativeTheo) * 100. For example, 2.353 and 2.5
                        // give 5.88, stored as 5.9.
                        PVv = GetVv(
                               PdActual.Value, PdMaxRelativeTheo.Value)
                                .RoundNumeric(1);
                    }
                    else
                    {
                        PVv = null;
                    }
                }
                #endregion
                #region  指标3

                if (propertyName == "PdActual" 
                    || propertyName == "PPbe"
                    || propertyName == "PdRelativeAsph")
                {

                    if (PdActual != null && PPbe != null
                        && PdRelativeAsph != null 
                        && PdRelativeAsph!=0)
                    {

                        // Va = dActual * Pbe / dRelativeAsph, to one place. For example, 2.353 *
                        // 4.5 / 1.03 = 10.28..., stored as 10.3.
                        PVa = GetVa(
                               PdActual.Value, PPbe.Value, PdRelativeAsph.Value)
                                .RoundNumeric(1);
                    }
                    else
                    {
                        PVa = null;
                    }
                }
                #endregion
                #region  指标4

                if (propertyName == "PdActual" 
                    || propertyName == "PPs" || propertyName == "PRsb")
                {

                    if (PdActual != null && PPs != null
                        && PRsb != null && PRsb != 0)
                    {

                        // VMA = (1 - dActual * Ps / Rsb / 100) * 100. For example, 2.353 * 95 /
                        // 2.7 / 100 = 0.8279, which gives 17.2.
                        PVMA = GetVMA(
                               PdActual.Value, PPs.Value, PRsb.Value)
                                .RoundNumeric(1);
                    }
                    else
                    {
                        PVMA = null;
                    }
                }
                #endregion
                #region  指标5

                if (propertyName == "PVMA" || propertyName == "PVv")
                {

                    if (PVMA != null && PVv != null && PVMA != 0)
                    {

                        // VFA = (VMA - Vv) * 100 / VMA, with a zero VMA clearing the result. For
                        // example, VMA 17.2 and Vv 5.9 give 65.69..., stored as 65.7.
                        PVFA = GetVFA(
                               PVMA.Value, PVv.Value)
                                .RoundNumeric(1);
                    }
                    else
                    {
                        PVFA = null;
                    }
                }
                #endregion
                #region  指标5

                if (propertyName == "PTestLoad" || propertyName == "PhAvg")
                {

                    if (PTestLoad != null && PhAvg != null && PhAvg != 0)
                    {

                        // Strength = 0.006287 * PTestLoad / PhAvg, to two places. For example,
                        // 10000 and 63.5 give 0.990..., stored as 0.99.
                        PSpliTensStrth = GetSpliTensStrth(PTestLoad.Value, PhAvg.Value)
                            .RoundNumeric(2);
                    }
                    else
                    {
                        PSpliTensStrth = null;
                    }
                }
                #endregion
                // Only a pass for the strength notifies the owner. That pass is usually the nested
                // call made by the section above.
                if (propertyName=="PSpliTensStrth")
                {
                    if (AutoAvg!=null)
                    {
                        AutoAvg();
                    }
                }
                if (RefreshData != null)
                {
                    RefreshData();
                }
                // Refreshes the empty-row flag after every pass.
                CheckNull();
            }
		    catch (Exception ex)
		    {
                
                // Logs the message and stack trace, then rethrows so the caller still sees the
                // failure.
                Utlity.LogManage.GetInstance().WriteError(
                    ex.Message + "\n" + ex.StackTrace);
		        throw ex;
		    }
		}

        /// <summary> 
		/// 高度计算
		/// </summary>
		private void AutohAvg()
        {
            // Only filled heights are passed to AutoAvg, so missing heights are skipped rather
            // than counted as zero.
            var list = new List<decimal>();
            if (Ph1 != null) list.Add(Ph1.Value);
            if (Ph2 != null) list.Add(Ph2.Value);
            if (Ph3 != null) list.Add(Ph3.Value);
            if (Ph4 != null) list.Add(Ph4.Value);
            if (list.Count > 0)
            {
                var xx = Utlity.TestCalculate.AutoAvg(list);
                // A null result from AutoAvg clears PhAvg; otherwise the value is rounded to one
                // place. Either way, the P setter re-enters OnDetailPropertyChanged.
                PhAvg = xx == null
                           ? (decimal?)null
                           : Utlity.DataConvert.RoundNumeric(xx.Value, 1);
            }
            else
            {
                PhAvg = null;
            }
        }

        private void CheckNull()
        {
            // The row counts as empty only when D, the four heights, the three masses and TestLoad
            // are all null. Other inputs and the results are not considered.
            IsNullEntry = D == null && h1 == null && h2 == null && h3 == null && h4 == null && mSpecInAir == null && mSpecInWater == null && mSpecWaxInAir == null && TestLoad == null;
        }
		/// <summary>
		/// Marks the row empty whatever it holds. The next notifying edit recomputes the flag
		/// through CheckNull.
		/// </summary>
		public void SetNoNull()
		{
			IsNullEntry = true;
		}
		
	}
}
