/*
 * Read-only view of one job: id, image, title, number, description, material fields, brands,
 * compatibility version, parent folder and send-job messages, plus activity, status and
 * collaboration state.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContractsInterface
{
    public interface IJobInfo : IActivityInfo, IStatusInfo, ICollaborationStatus
    {
        long Id { get; }
        int ImageId { get; }
        string Title { get; }
        string Number { get; }
        string Description { get; }
        string MaterialGroup { get; }
        string MaterialDescription { get; }
        /// <summary>
        /// MaterialId and MaterialBrand are nullable, so a job may carry material text without an
        /// id or brand.
        /// </summary>
        int? MaterialId { get; }
        string MaterialStandard { get; }
        Brand? MaterialBrand { get; }
        string MaterialName { get; }
        List<Brand> Brands { get; }
        string CompatibilityVersion { get; }
        int ParentFolderId { get; }
        List<ISendJobMessage> SendJobMessages { get; }
    }
}
