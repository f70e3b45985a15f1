namespace DamageAnalyzer.lang
{
    /// <summary>
    /// Selected only when the Language setting is exactly "zh-cn".
    /// </summary>
    internal class SimplifiedChinese : LanguageBase
    {
        public override string KILL => "击杀!";
        public override string IMMORTAL => "无敌!";
    }
}
