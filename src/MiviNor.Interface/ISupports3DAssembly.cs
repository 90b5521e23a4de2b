namespace MiviNor.Interface
{
    /// <summary>
    /// Marks a page that shows the assembly in 3D, so the assembly side panel is offered for it.
    /// </summary>
    public interface ISupports3DAssembly
    {
    }
}
