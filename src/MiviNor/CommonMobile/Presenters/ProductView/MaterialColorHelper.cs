/*
 * Maps a material item to a display colour through a shared static letter table. Inactive items
 * get a fixed inactive colour whatever their letter, and letters missing from the table get
 * transparent.
 */
using System.Collections.Generic;
using MiviNor.CommonMobile.Models;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
    public class MaterialColorHelper
    {
        /// <summary>
        /// Fills the table once, before the first use of any static member.
        /// </summary>
        static MaterialColorHelper()
        {
            Colors = new Dictionary<string, Color> {
                 {"P", Color.SteelMaterial},
                 {"M", Color.Yellow},
                 {"K", Color.CastIron},
                 {"N", Color.NonFerrous},
                 {"S", Color.HighTempAlloys},
                 {"H", Color.Hardened},
                 {"C", Color.CFRPMaterials},
                 {"O", Color.OMaterials}
             };
        }

        public static Dictionary<string, Color> Colors { get; private set; }

        /// <summary>
        /// Builds a new colour value on each read.
        /// </summary>
        public static Color InactiveColor { get { return Color.FromRgb(235, 235, 235, 255); } }

        /// <summary>
        /// The item's active flag is checked before its letter, so an inactive item never gets its
        /// table colour.
        /// </summary>
        public static Color ColorForMaterial(MaterialItem materialItem)
        {
            if (materialItem.IsActive == false) return InactiveColor;
            
            // The letter is upper-cased, so "p" and "P" both get the steel colour. A letter with
            // no entry, such as "X", falls through to transparent.
            var letter = materialItem.Letter.ToUpperInvariant();
            if (Colors.ContainsKey(letter)) return Colors[letter];
            
            return Color.Transparent;
        }
    }
}
