namespace MiviNor.Enumerations.Constants
{
    public enum AddressStatus
    {
        /// <summary>
        /// Only ValidAddress and PromptValidatedAddress count as usable addresses.
        /// </summary>
        Undefined = 0,             // 0 bad
        InvalidAddress = 1,        // 1 bad
        ValidAddress = 2,          // 2 good *
        /// <summary>
        /// The user must accept or reject this suggested address before it is used.
        /// </summary>
        PromptValidatedAddress = 3 // 3 good ** prompt the user to accept or reject the address they typed in
    }
}
