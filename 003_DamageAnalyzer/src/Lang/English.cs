namespace DamageAnalyzer.lang
{
    /// <summary>
    /// Default language, used for any setting other than "zh-cn".
    /// </summary>
    internal class English : LanguageBase
    {
        public override string KILL => "Kill!";
        public override string IMMORTAL => "Immortal!";
    }
}
