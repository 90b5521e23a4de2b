namespace MiviNor.Enumerations.Enum
{
    public enum CloudMcCatalog
    {
        // The default value, as in the other enumerations here; without a member no ToolAssemblyInfo can be serialized.
        Undefined = 0,
    }
}
