/*
 * Parent of an absorption test with up to five detail rows. It holds the averages of the rows'
 * PWaterAbsoRate and PSatuWaterAbsoRate and a coefficient derived from them. AddNewRow wires each
 * new row's two events to SetAvgWaterAbsoRate and SetAvgSatuWaterAbsoRate. Those methods average
 * one column across all rows and write the result through the raising P setters.
 * OnValueChangedCals, given either average's name, recomputes PCoefSatu as their ratio.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;
using Test.Model;

namespace Entry.TestBase.Test03
{
    /// <summary>
    /// 
    /// 表03-06-01
    /// </summary>
    [Serializable]
    public class Test030601Entry : BaseEntry
    {
        /// <summary>
        /// Upper bound on rows; AddNewRow returns without adding once the list holds this many.
        /// </summary>
        public const int DETAIL_COUNT = 5;
       
        private String _testserialid;
        private Decimal? _avgwaterabsorate;
        private Decimal? _avgsatuwaterabsorate;
        private Decimal? _coefsatu;

        public String TestSerialID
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

        public Decimal? AvgWaterAbsoRate
        {
            get
            {
                return _avgwaterabsorate;
            }
            set
            {
                _avgwaterabsorate = value;
            }
        }

        public Decimal? AvgSatuWaterAbsoRate
        {
            get
            {
                return _avgsatuwaterabsorate;
            }
            set
            {
                _avgsatuwaterabsorate = value;
            }
        }

        public Decimal? CoefSatu
        {
            get
            {
                return _coefsatu;
            }
            set
            {
                _coefsatu = value;
            }
        }


       

        #region 属性

        /// <summary>
        /// Unlike the other P properties, this setter raises no change name.
        /// </summary>
        public String PTestSerialID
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

        public Decimal? PAvgWaterAbsoRate
        {
            get
            {
                return _avgwaterabsorate;
            }
            set
            {
                _avgwaterabsorate = value;
                OnPropertyChanged("PAvgWaterAbsoRate");
            }
        }

        public Decimal? PAvgSatuWaterAbsoRate
        {
            get
            {
                return _avgsatuwaterabsorate;
            }
            set
            {
                _avgsatuwaterabsorate = value;
                OnPropertyChanged("PAvgSatuWaterAbsoRate");
            }
        }

        public Decimal? PCoefSatu
        {
            get
            {
                return _coefsatu;
            }
            set
            {
                _coefsatu = value;
                OnPropertyChanged("PCoefSatu");
            }
        }

        #endregion


        /// <summary>
        /// Divides the first argument by the second; the only caller checks the divisor for zero
        /// first.
        /// </summary>
        private Func<Decimal,Decimal,Decimal> GetCoefSatu =
            (arg1,arg2)=> { return arg1 / arg2; };

        private List<Test030601DetailEntry> detailEntry;
        public List<Test030601DetailEntry> DetailEntry
        {
            get
            {
                return detailEntry;
            }
            set
            {
                detailEntry = value;
            }
        } 

        public  Test030601Entry()
        {
            detailEntry = new List<Test030601DetailEntry>();
        }

        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);

                if (propertyName == "PAvgWaterAbsoRate" || propertyName == "PAvgSatuWaterAbsoRate")
                {
                    // Example: averages 0.85 and 1.00 give 0.85 after rounding to 2 places. A
                    // missing average, or a saturated average of zero, leaves PCoefSatu null.
                    if (PAvgWaterAbsoRate != null && PAvgSatuWaterAbsoRate != null && PAvgSatuWaterAbsoRate!=0)
                    {
                        PCoefSatu = DataConvert.RoundNumeric(GetCoefSatu(PAvgWaterAbsoRate.Value,PAvgSatuWaterAbsoRate.Value), 2);
                        
                    }
                    else
                    {
                        PCoefSatu = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged before rethrowing, so the caller still sees the exception.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Every row's PWaterAbsoRate is handed to TestCalculate.GetAve, nulls included. A null
        /// result clears the average; otherwise it is rounded to 2 places.
        /// </summary>
        public void SetAvgWaterAbsoRate()
        {
            Decimal? result = TestCalculate.GetAve(DetailEntry.Select(o => o.PWaterAbsoRate).ToList());
            if (result == null)
            {
                PAvgWaterAbsoRate = null;
            }
            else
            {
                PAvgWaterAbsoRate = DataConvert.RoundNumeric(result.Value, 2);
            }
        }

        /// <summary>
        /// Same pattern as SetAvgWaterAbsoRate, applied to the PSatuWaterAbsoRate column.
        /// </summary>
        public void SetAvgSatuWaterAbsoRate()
        {
            Decimal? result = TestCalculate.GetAve(DetailEntry.Select(o => o.PSatuWaterAbsoRate).ToList());
            if (result == null)
            {
                PAvgSatuWaterAbsoRate = null;
            }
            else
            {
                PAvgSatuWaterAbsoRate = DataConvert.RoundNumeric(result.Value, 2);
            }
        }

        public void AddNewRow()
        {
            if (DetailEntry.Count >= DETAIL_COUNT)
                return;
            Test030601DetailEntry entry = new Test030601DetailEntry();

            // The serial follows the current count. Both subscriptions are needed for the row's
            // edits to refresh the two averages.
            entry.TestSerial = DetailEntry.Count + 1;
            entry.SetAvgWaterAbsoRate += SetAvgWaterAbsoRate;
            entry.SetAvgSatuWaterAbsoRate += SetAvgSatuWaterAbsoRate;

            DetailEntry.Add(entry);

            // RefreshData is invoked only after the row has been added to the list.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }
}
