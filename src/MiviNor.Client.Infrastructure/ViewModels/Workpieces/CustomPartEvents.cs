/*
 * Declares the handler that receives a workpiece material node view model.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Enumerations.Enum;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Interface;
using MiviNor.Client.Infrastructure.View_Models.Core;

namespace MiviNor.Client.Infrastructure.ViewModels.Workpieces
{
    public delegate void MaterialDescriptionEventHandler(WorkpieceMaterialNodeViewModel material);
}
