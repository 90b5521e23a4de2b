namespace MiviNor.DataContracts
{
    /// <summary>
    /// The XML namespaces of the data contracts. A contract's namespace is part of its wire name.
    /// </summary>
    public static class MiviNorDataContractUtility
    {
        public const string DCNS = "MiviNor.DataContracts";
    }

    public static class Ns
    {
        public const string MiviNorDataContracts = MiviNorDataContractUtility.DCNS;
    }

    public static class Namespaces
    {
        public const string SharedDCNamespace = MiviNorDataContractUtility.DCNS;
        public const string ModelsDCNamespace = MiviNorDataContractUtility.DCNS + ".Models";
        public const string FeedAndSpeedDataContractsNamespace = MiviNorDataContractUtility.DCNS + ".FeedAndSpeed";
        public const string PaymentDataContractsNamespace = MiviNorDataContractUtility.DCNS + ".McSubscription";
    }
}
