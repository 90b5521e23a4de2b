/*
 * Pairs a material with an optional standard, refusing a null, empty or whitespace-only material
 * at construction; both properties can be changed afterwards without that check.
 */
using MiviNor.Interface;
using System;

namespace MiviNor.Data
{
    public class ToolMaterial : IToolMaterial
    {
        public string Standard { get; set; }
        public string Material { get; set; }

        public ToolMaterial(string standard, string material)
        {
            if (String.IsNullOrWhiteSpace(material))
            {
                throw new ArgumentNullException(nameof(material));
            }

            Standard = standard;
            Material = material;
        }
    }
}
