/*
 * Models a penetrometer test: a header with a method switch and a penetration rate, and rows that
 * turn a blow count into a corrected count and then a bearing value. In each row, setting nHit, L,
 * nHitSelect or nHitDeltaS recomputes nHitCorrect through a depth coefficient. Assigning
 * nHitCorrect re-enters OnValueChangedCals, so pBear is then looked up from it together with
 * BaseSoilType and isLiaoNing.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test15
{
    /// <summary>
    /// 贯入仪法检测条件(采用本标准时, 应预先画有贯入阻力与深度的关系曲线; 确定 G、G、c 值, 也可直接动测 p 、p n jn )
    /// </summary>
    [Serializable]
    public class Test150104Entry : BaseEntry
    {
        /// <summary>
        /// Header-level switch; like SpeedPene, it only raises OnPropertyChanged and does not
        /// recalculate any row.
        /// </summary>
        bool _isliaoning = false;
        /// <summary>
        /// 试验方法是否使用辽宁（是、否）
        /// </summary>
        public bool isLiaoNing { get { return _isliaoning; } set { _isliaoning = value; OnPropertyChanged("isLiaoNing"); } }

        decimal? _speedpene = null;
        /// <summary>
        /// 贯入速率（mm/min）
        /// </summary>
        public decimal? SpeedPene { get { return _speedpene; } set { _speedpene = value; OnPropertyChanged("SpeedPene"); } }

        List<Test150104DetailEntry> detailList;
        /// <summary>
        /// 试验数据Table
        /// </summary>
        public List<Test150104DetailEntry> DetailList { get { return detailList; } set { detailList = value; } }

    }

    /// <summary>
    /// 贯入仪法检测条件Detail(采用本标准时, 应预先画有贯入阻力与深度的关系曲线; 确定 G、G、c 值, 也可直接动测 p 、p n jn )
    /// </summary>
    [Serializable]
    public class Test150104DetailEntry : BaseEntry
    {
        /// <summary>
        /// Per-row copy of the method switch, held separately from the header's; changing it
        /// triggers a new pBear lookup.
        /// </summary>
        bool _isliaoning = false;
        /// <summary>
        /// 试验方法是否使用辽宁（是、否）
        /// </summary>
        public bool isLiaoNing { get { return _isliaoning; } set { _isliaoning = value; OnValueChangedCals("isLiaoNing"); } }

        string _basesoiltype;
        /// <summary>
        /// 土类型（粉质、黏质）
        /// </summary>
        public string BaseSoilType { get { return _basesoiltype; } set { _basesoiltype = value; OnValueChangedCals("BaseSoilType"); } }

        /// <summary>
        /// Assigning TestSerial raises no notification and triggers no recalculation.
        /// </summary>
        int? _testserial;
        /// <summary>
        /// 序号
        /// </summary>
        public int? TestSerial { get { return _testserial; } set { _testserial = value; } }
        
        string _pntrcode;
        /// <summary>
        /// 仪器编号
        /// </summary>
        public string PntrCode { get { return _pntrcode; } set { _pntrcode = value; OnValueChangedCals("PntrCode"); } }

        int? _nhit;
        /// <summary>
        /// 锤击数n
        /// </summary>
        public int? nHit { get { return _nhit; } set { _nhit = value; OnValueChangedCals("nHit"); } }

        int? _nhitselect;
        /// <summary>
        /// 选定时针的读数及变化值△S
        /// </summary>
        public int? nHitSelect { get { return _nhitselect; } set { _nhitselect = value; OnValueChangedCals("nHitSelect"); } }

        int? _nhitdeltas;
        /// <summary>
        /// 击数n对应变化值△S
        /// </summary>
        public int? nHitDeltaS { get { return _nhitdeltas; } set { _nhitdeltas = value; OnValueChangedCals("nHitDeltaS"); } }

        string _l;
        /// <summary>
        /// 选定的深度 l
        /// </summary>
        public string L { get { return _l; } set { _l = value; OnValueChangedCals("L"); } }

        int? _nhitcorrect;
        /// <summary>
        /// D li
        /// </summary>
        public int? nHitCorrect { get { return _nhitcorrect; } set { _nhitcorrect = value; OnValueChangedCals("nHitCorrect"); } }

        int? _pbear;
        /// <summary>
        /// p i
        /// </summary>
        public int? pBear { get { return _pbear; } set { _pbear = value; OnValueChangedCals("pBear"); } }

        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName); 
            if (propertyName == "nHit" || propertyName == "L" || propertyName == "nHitSelect" || propertyName == "nHitDeltaS")
            {               
                // The coefficient is looked up before the null checks; a missing or unlisted L
                // makes it null, which in turn leaves nHitCorrect null.
                decimal? v_DecCoefCorrect = AutoCoefCorrect();

                if (nHit != null && !string.IsNullOrEmpty(L))
                {
                    // Up to 50 blows, the count is scaled directly by the coefficient and
                    // converted with Convert.ToInt16, which rounds to the nearest integer; for
                    // example, nHit 40 with L "6" gives 40*0.92 = 36.8, stored as 37.
                    if (nHit <= 50)
                    {
                        nHitCorrect = v_DecCoefCorrect == null ? (int?)null : Convert.ToInt16(nHit * v_DecCoefCorrect);
                    }
                    else
                    {
                        if (nHitSelect != null && nHitDeltaS != null && nHitDeltaS != 0 && v_DecCoefCorrect != null)
                        {
                            // Over 50 blows the count is scaled to 30 from the selected reading,
                            // e.g. coefficient 1.00, nHitSelect 12, nHitDeltaS 10 gives
                            // 30*12/10=36; a zero nHitDeltaS gives null.
                            nHitCorrect =Convert.ToInt16( (v_DecCoefCorrect * (decimal)30) * nHitSelect / (decimal)nHitDeltaS);
                        }
                        else
                        {
                            nHitCorrect = null;
                        }
                    }
                }
                else
                {
                    nHitCorrect = null;
                }
            }

            // Setting nHitCorrect above re-enters this method as "nHitCorrect", so pBear is
            // refreshed after every correction without a separate call.
            if (propertyName == "BaseSoilType" || propertyName == "isLiaoNing" || propertyName == "nHitCorrect")
            {
                pBear = AutoPBear();
            }
        }


        /// <summary>
        /// 影响深度修正系数,根据贯入深度获得
        /// </summary>
        /// <returns></returns>
        private decimal? AutoCoefCorrect()
        {
            // Maps the depth string to a coefficient by exact match, so only the listed strings
            // are recognised; any other text, including an empty string, returns null.
            if (L != null)
            {
                decimal? v_lReturn = null;
                switch (L)
                {
                    //(0,3]                
                    case "<=3": v_lReturn = 1.00M;
                        break;
                    case "6": v_lReturn = 0.92M;
                        break;
                    //(9,12]
                    case "9": v_lReturn = 0.86M;
                        break;
                    //(12,15]
                    case "12": v_lReturn = 0.81M;
                        break;
                    //(15,18)
                    case "15": v_lReturn = 0.77M;
                        break;
                    //(18,21]
                    case "18": v_lReturn = 0.73M;
                        break;
                    case "21": v_lReturn = 0.7M;
                        break;
                    default: v_lReturn = null;
                        break;
                }
                return v_lReturn;
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Returns null until both a corrected count and a soil type exist; otherwise a new
        /// CorrectCache15 instance is asked for the value on each call.
        /// </summary>
        private int? AutoPBear()
        {
            if (nHitCorrect != null && BaseSoilType != null)
            {
                CorrectCache15 cache = new CorrectCache15();

                return cache.GetpBear((int)nHitCorrect, BaseSoilType, isLiaoNing);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 判断一行是否为空行
        /// </summary>
        /// <returns></returns>
        public bool CheckIsNull()
        {
            // BaseSoilType, isLiaoNing and TestSerial are ignored, so a row with only a soil type
            // chosen still counts as empty.
            if (string.IsNullOrEmpty(PntrCode) &&
                nHit == null && nHitSelect == null && nHitDeltaS == null && L == null && nHitCorrect == null && pBear == null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
