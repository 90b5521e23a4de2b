namespace MiviNor.Enumerations.Constants
{
    /// <summary>
    /// Values 1 to 4 are local development setups and 5 to 11 are hosted tiers. Comparing by number
    /// relies on keeping this order.
    /// </summary>
    public enum ServerType
    {
        Undefined               = 0,
        LocalIIsDevelopment     = 1,
        FiddlerIIsDevelopment   = 2,
        LocalMsvs               = 3,
        FiddlerMsvs             = 4,

        /// <summary>
        /// The hosted tiers climb toward Production at 11.
        /// </summary>
        Development             = 5,
        Build                   = 6,
        QA                      = 7,
        Stage                   = 8,
        PreProduction           = 9,
        InternalProduction      = 10,
        Production              = 11,
    }
}
