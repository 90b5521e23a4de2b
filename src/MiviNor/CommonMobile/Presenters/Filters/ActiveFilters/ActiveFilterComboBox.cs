/*
 * Builds the display form of an active list filter. The filter's name is paired with one entry per
 * current value, holding the value's description and an optional small-image path. ToString joins
 * the descriptions after the name.
 */
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Interface.ApplicationData;
using System.Collections.Generic;
using System.Linq;


namespace MiviNor.CommonMobile.Presenters.Filters.ActiveFilters
{
    public class ActiveFilterComboBoxValue
    {
        public string Image { get; internal set; }
        public string Text { get; internal set; }
    }

    public class ActiveFilterComboBox : ActiveFilterBase
    {
        public string PropertyName { get; internal set; }
        public List<ActiveFilterComboBoxValue> SelectedValues { get; internal set; }
       
        public ActiveFilterComboBox(IFilterBase filter) : base(filter)
        {
            SelectedValues = new List<ActiveFilterComboBoxValue>();

            PropertyName = filter.Name;

            const Enumerations.Pub.ImageSize imageSize = Enumerations.Pub.ImageSize.SMALLQUESTION;
            foreach (var valueInfo in filter.CurrentValueInformation)
            {
                // A path is made only when the map has the small size with a non-zero id. For
                // example, id 42 gives "Ixrivik/42", while a missing map, a missing key or id 0
                // gives null.
                var hasImage = valueInfo.Images != null && valueInfo.Images.ContainsKey(imageSize) && valueInfo.Images[imageSize] != 0;

                var v = new ActiveFilterComboBoxValue
                {
                    Image = hasImage ? "Ixrivik/" + valueInfo.Images[imageSize] : null,
                    Text = valueInfo.Description
                };

                SelectedValues.Add(v);
            }
        }

        public override string ToString()
        {
            // For example, "Color: Red, Blue". With no current values it yields "Color: ".
            return string.Format("{0}: {1}", PropertyName, string.Join(", ", SelectedValues.Select(x=>x.Text)));
        }
    }
}
