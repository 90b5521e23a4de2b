/*
 * Describes a selectable display item keyed by a PropId. It carries a property map, text and an
 * image name, and raises PropertyChanged so bindings can follow changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface
{
    public interface IKeyValueModel
    {
        string ImageName { get; set; }

        string FirstKeyValue { get; }

        string Text { get; set; }

        PropId ModelKey { get; }

        Dictionary<PropId, string> ModelProperties { get; set; }

        bool IsSelected { get; set; }

        event PropertyChangedEventHandler PropertyChanged;
    }
}
