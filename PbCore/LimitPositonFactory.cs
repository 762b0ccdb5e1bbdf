namespace PbCore
{
    /// <summary>
    /// Makes the position limit of a rule.
    /// </summary>
    internal static class LimitPositonFactory
    {
        /// <summary>
        /// The limit of the rule; null for LimitRules.Free (no limit).
        /// </summary>
        /// <param name="rule">The rule</param>
        /// <returns>The limit, or null</returns>
        public static ILimitPositon Create(LimitRules rule)
        {
            if (LimitRules.ForeInWorkArea == rule)
            {
                return new LimitPositon();
            }

            // Every rule other than ForeInWorkArea gets null here, not only Free.
            return null;
        }
    }
}
