namespace MiviNor.Enumerations.Enum
{
    public enum CloudMcCatalog
    {
    }
}
