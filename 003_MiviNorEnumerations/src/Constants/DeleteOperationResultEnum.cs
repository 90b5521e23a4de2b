namespace MiviNor.Enumerations.Constants
{
    /// <summary>
    /// Success is zero, so a default value reads as success.
    /// </summary>
    public enum DeleteOperationResultEnum
    {
        Success = 0,
        Failed = 1,
    }
}
