/*
 * Serves fixed correction values for hydrometer particle-size analysis and density tests from five
 * static decimal tables. Each public getter picks a table and a column and passes them to Lookup,
 * which scans for a row whose first column equals the key exactly. No interpolation or rounding is
 * done, so callers must pass a value already on that table's grid. The two hydrometer getters
 * choose column 2 for type 乙 and column 1 for any other type.
 */
namespace Utlity
{
    /// <summary>
    /// 颗粒分析（密度计法）及比重、密度试验用的校正表：土粒比重校正值、密度计温度校正值、
    /// 水的动力粘滞系数、不同温度时水的密度、水温修正系数。表中没有的值返回 null。
    /// </summary>
    public class CorrectCache010102 : ISGsoilCorrectCache, IDTCorrectCache, ICkvWaterCache, ISGwMapCache
    {
        /// <summary>
        /// 土粒比重校正值表（密度计法）：土粒比重 Gs，甲种密度计 CG，乙种密度计 CG'
        /// </summary>
        private static readonly decimal[,] SGsoilCorrectTable =
        {
            { 2.50m, 1.038m, 1.666m },
            { 2.52m, 1.032m, 1.658m },
            { 2.54m, 1.027m, 1.649m },
            { 2.56m, 1.022m, 1.641m },
            { 2.58m, 1.017m, 1.632m },
            { 2.60m, 1.012m, 1.625m },
            { 2.62m, 1.007m, 1.617m },
            { 2.64m, 1.002m, 1.609m },
            { 2.66m, 0.998m, 1.603m },
            { 2.68m, 0.993m, 1.595m },
            { 2.70m, 0.989m, 1.588m },
            { 2.72m, 0.985m, 1.581m },
            { 2.74m, 0.981m, 1.575m },
            { 2.76m, 0.977m, 1.568m },
            { 2.78m, 0.973m, 1.562m },
            { 2.80m, 0.969m, 1.556m },
            { 2.82m, 0.965m, 1.549m },
            { 2.84m, 0.961m, 1.543m },
            { 2.86m, 0.958m, 1.538m },
            { 2.88m, 0.954m, 1.532m },
        };

        /// <summary>
        /// 密度计温度校正值表：悬液温度 T（℃），甲种密度计 mT，乙种密度计 m'T
        /// </summary>
        private static readonly decimal[,] DTCorrectTable =
        {
            { 10.0m, -2.0m, -0.0012m },
            { 10.5m, -1.9m, -0.0012m },
            { 11.0m, -1.9m, -0.0012m },
            { 11.5m, -1.8m, -0.0011m },
            { 12.0m, -1.8m, -0.0011m },
            { 12.5m, -1.7m, -0.0010m },
            { 13.0m, -1.6m, -0.0010m },
            { 13.5m, -1.5m, -0.0009m },
            { 14.0m, -1.4m, -0.0009m },
            { 14.5m, -1.3m, -0.0008m },
            { 15.0m, -1.2m, -0.0008m },
            { 15.5m, -1.1m, -0.0007m },
            { 16.0m, -1.0m, -0.0006m },
            { 16.5m, -0.9m, -0.0006m },
            { 17.0m, -0.8m, -0.0005m },
            { 17.5m, -0.7m, -0.0004m },
            { 18.0m, -0.5m, -0.0003m },
            { 18.5m, -0.4m, -0.0003m },
            { 19.0m, -0.3m, -0.0002m },
            { 19.5m, -0.1m, -0.0001m },
            { 20.0m, 0.0m, 0.0000m },
            { 20.5m, 0.1m, 0.0001m },
            { 21.0m, 0.3m, 0.0002m },
            { 21.5m, 0.5m, 0.0003m },
            { 22.0m, 0.6m, 0.0004m },
            { 22.5m, 0.8m, 0.0005m },
            { 23.0m, 0.9m, 0.0006m },
            { 23.5m, 1.1m, 0.0007m },
            { 24.0m, 1.3m, 0.0008m },
            { 24.5m, 1.5m, 0.0009m },
            { 25.0m, 1.7m, 0.0010m },
            { 25.5m, 1.9m, 0.0011m },
            { 26.0m, 2.1m, 0.0013m },
            { 26.5m, 2.2m, 0.0014m },
            { 27.0m, 2.5m, 0.0015m },
            { 27.5m, 2.6m, 0.0016m },
            { 28.0m, 2.9m, 0.0018m },
            { 28.5m, 3.1m, 0.0019m },
            { 29.0m, 3.3m, 0.0021m },
            { 29.5m, 3.5m, 0.0022m },
            { 30.0m, 3.7m, 0.0023m },
        };

        /// <summary>
        /// 水的动力粘滞系数表：温度 T（℃），动力粘滞系数 η（10⁻⁶ kPa·s），斯托克斯公式中的粘滞系数项
        /// </summary>
        private static readonly decimal[,] CkvWaterTable =
        {
            { 5.0m, 1.516m },
            { 5.5m, 1.498m },
            { 6.0m, 1.470m },
            { 6.5m, 1.449m },
            { 7.0m, 1.428m },
            { 7.5m, 1.407m },
            { 8.0m, 1.387m },
            { 8.5m, 1.367m },
            { 9.0m, 1.347m },
            { 9.5m, 1.328m },
            { 10.0m, 1.310m },
            { 10.5m, 1.292m },
            { 11.0m, 1.274m },
            { 11.5m, 1.256m },
            { 12.0m, 1.239m },
            { 12.5m, 1.223m },
            { 13.0m, 1.206m },
            { 13.5m, 1.188m },
            { 14.0m, 1.175m },
            { 14.5m, 1.160m },
            { 15.0m, 1.144m },
            { 15.5m, 1.130m },
            { 16.0m, 1.115m },
            { 16.5m, 1.101m },
            { 17.0m, 1.088m },
            { 17.5m, 1.074m },
            { 18.0m, 1.061m },
            { 18.5m, 1.048m },
            { 19.0m, 1.035m },
            { 19.5m, 1.022m },
            { 20.0m, 1.010m },
            { 20.5m, 0.998m },
            { 21.0m, 0.986m },
            { 21.5m, 0.974m },
            { 22.0m, 0.963m },
            { 22.5m, 0.952m },
            { 23.0m, 0.941m },
            { 24.0m, 0.919m },
            { 25.0m, 0.899m },
            { 26.0m, 0.879m },
            { 27.0m, 0.859m },
            { 28.0m, 0.841m },
            { 29.0m, 0.823m },
            { 30.0m, 0.806m },
            { 35.0m, 0.721m },
        };

        /// <summary>
        /// 不同温度时水的密度表：温度 T（℃），水的密度 ρw（g/cm³，即水的比重）
        /// </summary>
        private static readonly decimal[,] SGwTable =
        {
            { 5m, 0.99996m },
            { 6m, 0.99994m },
            { 7m, 0.99990m },
            { 8m, 0.99985m },
            { 9m, 0.99978m },
            { 10m, 0.99970m },
            { 11m, 0.99961m },
            { 12m, 0.99950m },
            { 13m, 0.99938m },
            { 14m, 0.99924m },
            { 15m, 0.99910m },
            { 16m, 0.99894m },
            { 17m, 0.99877m },
            { 18m, 0.99860m },
            { 19m, 0.99841m },
            { 20m, 0.99820m },
            { 21m, 0.99799m },
            { 22m, 0.99777m },
            { 23m, 0.99754m },
            { 24m, 0.99730m },
            { 25m, 0.99705m },
            { 26m, 0.99678m },
            { 27m, 0.99651m },
            { 28m, 0.99623m },
            { 29m, 0.99594m },
            { 30m, 0.99565m },
            { 31m, 0.99534m },
            { 32m, 0.99503m },
            { 33m, 0.99470m },
            { 34m, 0.99437m },
            { 35m, 0.99403m },
        };

        /// <summary>
        /// 水温修正系数表（集料密度试验）：水温 T（℃），水温修正系数 αT（从相对密度中减去）
        /// </summary>
        private static readonly decimal[,] CoefCorrectTable =
        {
            { 15m, 0.002m },
            { 16m, 0.003m },
            { 17m, 0.003m },
            { 18m, 0.004m },
            { 19m, 0.004m },
            { 20m, 0.005m },
            { 21m, 0.005m },
            { 22m, 0.006m },
            { 23m, 0.006m },
            { 24m, 0.007m },
            { 25m, 0.007m },
        };

        /// <summary>
        /// 查表：第一列等于 key 的行的第 column 列，没有该行时返回 null
        /// </summary>
        private static decimal? Lookup(decimal[,] table, decimal key, int column)
        {
            // The row count comes from GetLength(0), so adding or removing table rows needs no
            // change here.
            for (int i = 0; i < table.GetLength(0); i++)
            {
                // Decimal equality compares values, not scale, so 2.6m matches the 2.60m row,
                // while 2.65m matches nothing because that table advances in steps of 0.02.
                if (table[i, 0] == key)
                {
                    // Keys in each table are unique and ascending, so the first match is the only
                    // one.
                    return table[i, column];
                }
            }
            // Off-grid and out-of-range keys end here, and callers get null rather than a zero
            // correction.
            return null;
        }

        /// <summary>
        /// The Gs grid runs from 2.50 to 2.88 in steps of 0.02; for example, 2.70 returns 0.989 for
        /// type 甲 and 1.588 for type 乙.
        /// </summary>
        public decimal? GetSGsoilCorrect(decimal sg, DensimeterType type)
        {
            // The enum comparison is the only branch, so any DensimeterType other than 乙 reads the
            // 甲 column.
            return Lookup(SGsoilCorrectTable, sg, type == DensimeterType.乙 ? 2 : 1);
        }

        /// <summary>
        /// The temperature grid runs from 10.0 to 30.0 ℃ in 0.5 steps; 25.0 gives 1.7 for 甲 and
        /// 0.0010 for 乙, and 20.0 gives 0 for both.
        /// </summary>
        public decimal? GetDTCorrect(decimal t, DensimeterType type)
        {
            return Lookup(DTCorrectTable, t, type == DensimeterType.乙 ? 2 : 1);
        }

        /// <summary>
        /// Half-degree steps run only from 5.0 to 23.0 ℃, followed by whole degrees to 30 and a
        /// single 35 row, so 23.5 or 32 returns null, while 18.0 gives 1.061.
        /// </summary>
        public decimal? GetCkvWater(decimal t)
        {
            return Lookup(CkvWaterTable, t, 1);
        }

        /// <summary>
        /// The table has whole degrees from 5 to 35 ℃ only, so 20.5 returns null and 20 returns
        /// 0.99820.
        /// </summary>
        public decimal? GetSGwMap(decimal t)
        {
            return Lookup(SGwTable, t, 1);
        }

        /// <summary>
        /// The table covers 15 to 25 ℃ in whole degrees; 15 gives 0.002, and 14 or 26 returns null.
        /// </summary>
        public decimal? GetCoefCorrect(decimal t)
        {
            return Lookup(CoefCorrectTable, t, 1);
        }
    }
}
