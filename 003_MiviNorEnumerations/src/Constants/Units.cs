namespace MiviNor.Enumerations.Constants
{
    /// <summary>
    /// Either (4) is its own value; it is not a combination of Imperial and Metric.
    /// </summary>
    public enum Units
    {
        Undefined   = 0,
        Imperial    = 1,
        Metric      = 2,
        Fraction      = 3,
        Either      = 4,
    }
}
