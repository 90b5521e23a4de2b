/*
 * Delegate that carries a machining operation together with a source pre-assembly view model.
 */
using MiviNor.Client.Infrastructure.View_Models.Machining;

namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    public delegate void PreconditionRecalculationHandler(MachiningOperationViewModel operation, PreAssemblyViewModel sourceAssembly);
}
