/*
 * Holds one solids row whose fields can be reached two ways: the plain properties only store
 * values, while the P-prefixed ones also call OnPropertyChanged. OnValueChangedCals turns a change
 * of either container mass into a new mSolid, and a change of mSolid or V into a new content
 * value. The derived values are assigned through PmSolid and PSolidCont, so each assignment
 * notifies in turn. If that notification leads back to this method, a mass change carries on into
 * the content step.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test06
{
    /// <summary>
    /// One solids row. Solid mass is the container with solid minus the empty container, and
    /// content is that mass scaled by 1000 * 1000 and divided by V.
    /// </summary>
    [Serializable()]
    public class Test060101DetailEntry1 : BaseEntry
    {
        /// <summary>
        /// Each backing field is shared by a plain property and a P-prefixed property, so a write
        /// through either one is seen by both.
        /// </summary>
        private int? _testserial;
        
        private decimal? _v;
        
        private string _containercode;
        
        private decimal? _mcontainer;
        
        private decimal? _mcontainersolid;
        
        private decimal? _msolid;
        
        private decimal? _solidcont;

        /// <summary>
        /// Subtracts the second argument from the first; the caller passes the container with solid
        /// first, e.g. 25.1234 - 25.1111 = 0.0123.
        /// </summary>
        Func<decimal, decimal, decimal> GetmSolid = (arg1, arg2) =>
        {
            return arg1 - arg2;
        };

        /// <summary>
        /// Has no zero check of its own; the caller invokes it only when V is non-zero.
        /// </summary>
        Func<decimal, decimal, decimal> GetSolidCont = (arg1, arg2) =>
        {
            // Example: mSolid 0.0123 with V 100 gives 0.0123 * 1,000,000 / 100 = 123.
            return arg1 * 1000 * 1000 / arg2;
        };


        /// <summary>
        /// Writing through these plain properties changes values without any notification, so
        /// nothing is recalculated.
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        public decimal? V
        {
            get { return _v; }
            set{ _v = value; }
        }

        public string ContainerCode
        {
            get { return _containercode; }
            set{ _containercode = value; }
        }

        public decimal? mContainer
        {
            get { return _mcontainer; }
            set{ _mcontainer = value; }
        }

        public decimal? mContainerSolid
        {
            get { return _mcontainersolid; }
            set{ _mcontainersolid = value; }
        }

        public decimal? mSolid
        {
            get { return _msolid; }
            set { _msolid = value; }
        }

        public decimal? SolidCont
        {
            get { return _solidcont; }
            set{ _solidcont = value; }
        }

        /// <summary>
        /// These are the notifying counterparts: each setter stores the value and then raises a
        /// change under its own P-prefixed name, which is the name OnValueChangedCals tests for.
        /// </summary>
        public int? PTestSerial
        {
            get { return _testserial; }
            set 
            { 
                _testserial = value;
                
                OnPropertyChanged("PTestSerial");
            }
        }

        public decimal? PV
        {
            get { return _v; }
            set 
            { 
                _v = value; 
                
                OnPropertyChanged("PV");
            }
        }

        public string PContainerCode
        {
            get { return _containercode; }
            set 
            { 
               _containercode = value; 
               
               OnPropertyChanged("PContainerCode");
            }
        }

        public decimal? PmContainer
        {
            get { return _mcontainer; }
            set 
            { 
                _mcontainer = value; 
                
                OnPropertyChanged("PmContainer");
            }
        }

        public decimal? PmContainerSolid
        {
            get { return _mcontainersolid; }
            set 
            {
                _mcontainersolid = value;

                OnPropertyChanged("PmContainerSolid");
            }
        }

        public decimal? PmSolid
        {
            get { return _msolid; }
            set 
            { 
                _msolid = value;

                OnPropertyChanged("PmSolid");
            }
        }

        public decimal? PSolidCont
        {
            get { return _solidcont; }
            set 
            { 
                _solidcont = value;

                OnPropertyChanged("PSolidCont");
            }
        }

        /// <summary>
        /// The base handling runs first, then each block checks the changed name; the two name sets
        /// do not overlap, so one call runs at most one of the two steps.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);

                if (propertyName == "PmContainerSolid" || propertyName == "PmContainer")
                {
                    // Both masses are needed; if either is missing, the solid mass is cleared
                    // rather than left stale.
                    if (PmContainerSolid != null && PmContainer != null)
                    {
                        // The difference is rounded to 4 decimal places before it is stored.
                        PmSolid = DataConvert.RoundNumeric(GetmSolid(PmContainerSolid.Value, PmContainer.Value), 4);
                    }
                    else
                    {
                        PmSolid = new decimal?();
                    }
                }

                if (propertyName == "PmSolid" || propertyName == "PV")
                {
                    // The zero check on V guards the division inside GetSolidCont; a missing or
                    // zero input clears the content instead.
                    if (PmSolid != null && PV != null && PV.Value != 0)
                    {
                        // Rounded to a whole number, e.g. mSolid 0.01234 with V 100 gives 123.4,
                        // stored as 123.
                        PSolidCont = DataConvert.RoundNumeric(GetSolidCont(PmSolid.Value, PV.Value), 0);
                    }
                    else
                    {
                        PSolidCont = new decimal?();
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with its stack trace and then rethrown, so the caller still
                // sees the failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
