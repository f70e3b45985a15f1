namespace DamageAnalyzer.lang
{
    /// <summary>
    /// Holds the notice texts; one instance is chosen at startup from the Language setting.
    /// </summary>
    public abstract class LanguageBase
    {
        public abstract string KILL { get; }

        public abstract string IMMORTAL { get; }
    }
}
