namespace MiviNor.Enumerations.Data
{
    #region Auto Enum from DB Generator

    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ClientAppPrivateLabelSettingType
    {
        Undefined = 0,
        ActiveBrands = 1,
        ComingSoonBrandLogos = 2,
        InactiveBrands = 3,
        WelcomeTutorialVideoUrl = 4,
        ReleaseNotesUrl = 5,
        AutoAppUpdateEnabled = 6,
        TutorialVideoUrl = 7,
        SubscriptionWebUrl = 8,
        SignupPageUrl = 9,
        TermsOfUseUrl = 10,
        PrivacyPolicyUrl = 11,
        EndUserLicenseAgreementUrl = 12,
        WebClientActiveBrands = 13,
        WebAppSignInUrl = 14,
        CAPLCloudSupportTutorialVideoWeb = 15,
        InActiveBrands = InactiveBrands,
        ComingSoonBrands = 16,
        VideoLibraryUrl = 17,
        UpdateNotesWebPage = 18,
        UserSubscriptionManageUrl = 19,
        LandingPageUrl = 20,
        IsAppAutoUpdateEnabled = 21,
    }

    #endregion Auto Enum from DB Generator
}
