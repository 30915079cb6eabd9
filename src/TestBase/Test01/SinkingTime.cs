/*
 * Sinking-time points whose values equal their number, except ST05, which is stored as -5.
 */
using Utlity;

namespace Entry.TestBase.Test01
{
   // 沉入时间
    public enum SinkingTime
    {
        ST05 = -5,
        ST1 = 1, 
        ST5 = 5, 
        ST15 = 15, 
        ST30 = 30, 
        ST60 = 60,
        ST120 = 120, 
        ST240 = 240, 
        ST1440 = 1440
    }
}
