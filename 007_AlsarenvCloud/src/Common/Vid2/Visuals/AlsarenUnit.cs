namespace Alsaren.vCloud.Common.Vid2.Visuals
{
    /// <summary>
    /// 物理量测量单位（为了与本系统C友好，不允许出现项目已有的单位名字）
    /// </summary>
    public enum AlsarenUnit
    {
        /// <summary>
        /// 无单位
        /// </summary>
        None=0,

        /// <summary>
        /// %
        /// </summary>
        percent,

        // The client logic's (013) names of cm and mm. Declared before them, ToString (a line's text) gives cm and mm.
        Centimeter = cm,
        Millimeter = mm,

        /// <summary>
        /// 厘米
        /// </summary>
        cm=10,

        /// <summary>
        /// 毫米
        /// </summary>
        mm,

        /// <summary>
        /// 英寸
        /// </summary>
        inch,

        /// <summary>
        /// 英尺
        /// </summary>
        ft,

        /// <summary>
        /// 秒
        /// </summary>
        s=20,

        /// <summary>
        /// 分钟
        /// </summary>
        minute,

        /// <summary>
        /// 小时
        /// </summary>
        hour,

        /// <summary>
        /// 天
        /// </summary>
        day,

        /// <summary>
        /// 周
        /// </summary>
        week,

        /// <summary>
        /// 周天
        /// </summary>
        week_day,

        /// <summary>
        /// 滴答，时间的一种单位
        /// </summary>
        Tick,

        /// <summary>
        /// 毫秒
        /// </summary>
        msec,

        /// <summary>
        /// 度
        /// </summary>
        degree=30,

        /// <summary>
        /// 弧度
        /// </summary>
        radian,

        /// <summary>
        /// 克
        /// </summary>
        g=40,

        /// <summary>
        /// 毫克
        /// </summary>
        mg,

        /// <summary>
        /// 纳克
        /// </summary>
        ng,

        /// <summary>
        /// 千克
        /// </summary>
        kg,

        /// <summary>
        /// 盎司
        /// </summary>
        oz,

        /// <summary>
        /// 磅
        /// </summary>
        lb,

        /// <summary>
        /// 平方厘米
        /// </summary>
        cm2=50,

        /// <summary>
        /// 平方毫米
        /// </summary>
        mm2,

        /// <summary>
        /// 平方米
        /// </summary>
        m2,

        /// <summary>
        /// 立方厘米
        /// </summary>
        cm3=60,

        /// <summary>
        /// 立方毫米
        /// </summary>
        mm3,

        /// <summary>
        /// 毫升
        /// </summary>
        ml,

        /// <summary>
        /// 升
        /// </summary>
        L,

        /// <summary>
        /// 厘米/秒
        /// </summary>
        cms=70,

        /// <summary>
        /// 毫米/秒
        /// </summary>
        mms,

        /// <summary>
        /// 米/秒
        /// </summary>
        ms,

        /// <summary>
        /// 厘米/二次方秒
        /// </summary>
        cms2=80,

        /// <summary>
        /// 毫米/二次方秒
        /// </summary>
        mms2,

        /// <summary>
        /// 立方厘米/秒
        /// </summary>
        cm3s=90,

        /// <summary>
        /// 毫升/秒
        /// </summary>
        mls,

        /// <summary>
        /// 毫升/分钟
        /// </summary>
        mlmin,

        /// <summary>
        /// 升/分钟
        /// </summary>
        Lmin,

        /// <summary>
        /// 克/立方厘米
        /// </summary>
        gcm3=100,

        /// <summary>
        /// 克/毫升
        /// </summary>
        gml,

        /// <summary>
        /// 纳克/毫升
        /// </summary>
        ngml,

        /// <summary>
        /// 毫米汞柱
        /// </summary>
        mmHg=110,

        /// <summary>
        /// 毫伏
        /// </summary>
        mV=120,

        /// <summary>
        /// 赫兹
        /// </summary>
        Hz=130,

        /// <summary>
        /// 千赫兹
        /// </summary>
        KHz,

        /// <summary>
        /// 心率
        /// </summary>
        HR,

        /// <summary>
        /// 立方厘米/平方米
        /// </summary>
        cm3m2=140,

        /// <summary>
        /// 毫升/平方米
        /// </summary>
        mlm2,

        /// <summary>
        /// 立方厘米/秒/平方米
        /// </summary>
        cm3sm2=150,

        /// <summary>
        /// 毫升/秒/平方米
        /// </summary>
        mlsm2,

        /// <summary>
        /// 立方厘米/分钟/平方米
        /// </summary>
        cm3minm2=153,

        /// <summary>
        /// 毫升/分钟/平方米
        /// </summary>
        mlminm2,

        /// <summary>
        /// 升/分钟/平方米
        /// </summary>
        Lminm2,

        /// <summary>
        /// 圈/秒
        /// </summary>
        circs=160,

        /// <summary>
        /// 毫升/搏
        /// </summary>
        mlbeat=170,

        /// <summary>
        /// 二次方毫米/帕斯卡
        /// </summary>
        mm2pa=180,

        /// <summary>
        /// 1/毫帕斯卡
        /// </summary>
        d1mpa,

        /// <summary>
        /// 千帕
        /// </summary>
        kpa,

        /// <summary>
        /// 毫米汞柱/秒
        /// </summary>
        mmHgs=190,

        /// <summary>
        /// 克/平方米
        /// </summary>
        gm2=200,

        /// <summary>
        /// 厘米二次方/平方米
        /// </summary>
        cm2m2=210,
        // A member the client logic (013) uses.
        Micrometer,
    }
}
