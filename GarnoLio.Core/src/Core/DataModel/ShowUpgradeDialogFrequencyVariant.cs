namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Variants of A/B test for recurring upgrade persuasion frequency
    /// </summary>
    public enum ShowUpgradeDialogFrequencyVariant
    {
        /// <summary>
        /// First member, so an unset value (0) reads as not assigned.
        /// </summary>
        NotAssigned,
        /// <summary>
        /// Existing and new users get separate variants.
        /// </summary>
        ExistingUserDontShowUpgradeDialog,
        ExistingUserEvery14Days,
        NewUserDontShowUpgradeDialog,
        NewUserEvery14Days,
        NewUserSecondDayThenEvery14Days
    }
}
