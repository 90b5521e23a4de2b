/*
 * Plain settings bag for workpiece main material selection; each flag defaults to false and
 * nothing here acts on the values.
 */
using System.Collections.Generic;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class WorkpieceMainMaterialContainer
    {
        public bool                      WithChildren              { get; set; }
        /// <summary>
        /// Null until a caller assigns a list.
        /// </summary>
        public List<IMaterialInfo> AdditionalMaterialInfo     { get; set; }
        public bool                      DisplayGroupCode          { get; set; }
        public bool                      UseJobMaterial            { get; set; }
        public bool                      UseFirstMaterialAsDefault { get; set; }
        public bool                      HideParentGroups          { get; set; }
        public bool                      HideAdvancedInfo          { get; set; }
    }
}
