using Utlity;

namespace Entry.TestBase.Test04
{
    /// <summary>
    /// 试件形状尺寸计算方式(4.1试件抗压强度（T0502）[试件形状][矩形]；4.4抗弯拉（T0504）[试件形状][矩形]；4.6轴向拉伸；4.8劈裂（T0508）[试件形状][矩形]）
    /// </summary>
    public enum T040104Formula
    {
        /// <summary>
        /// F=a*b
        /// </summary>
        F1=0,

        /// <summary>
        /// F=Π/4*D*D
        /// </summary>
        F2=1,

        /// <summary>
        /// F=(a+b)^2/2
        /// </summary>
        F3=2,

        /// <summary>
        /// F=(H1+H2)/2*b
        /// </summary>
        F4=3,

        /// <summary>
        /// F=a*H+2*(X1+X2)
        /// </summary>
        F5=4,

        /// <summary>
        /// T=(a+b)/2
        /// </summary>
        F6=5,
        Null=6

    }
}
