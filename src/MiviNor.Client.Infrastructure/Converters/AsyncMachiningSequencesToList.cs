/*
 * Builds the list of machining-feature sequence view models for a sequence group. It combines the
 * group's data with the current job's tool assembly from the session, and returns a list with an
 * error entry when building fails.
 */
using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using MiviNor.Client.Infrastructure.Factories;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Converters
{
    public class AsyncMachiningSequencesToList : AsyncConverterToListBase<AsyncMachiningSequencesToList, IMachiningSequenceGroup>
    {
        /// <summary>
        /// The field name has no Property suffix, and the accessors below use it as it stands.
        /// </summary>
        public static readonly DependencyProperty SequenceGroup = CreateAttachedDependencyProperty("SequenceGroup", ItemsControl.ItemsSourceProperty);

        public static object GetSequenceGroup(DependencyObject dependencyObject)
        {
            return dependencyObject.GetValue(SequenceGroup);
        }

        public static void SetSequenceGroup(DependencyObject dependencyObject, object value)
        {
            dependencyObject.SetValue(SequenceGroup, value);
        }

        public object ItemsSource
        {
            get
            {
                var sequenceGroup = DataSourceObject;
                // With no group or no session, null is returned before any lookup.
                if (sequenceGroup == null)
                {
                    return null;
                }
                var session = ApplicationObjectsProvider.Instance.Get<ISession>();
                if (session == null)
                {
                    return null;
                }

                try
                {
                    // A null anywhere along this chain throws NullReferenceException, which the
                    // catch below turns into the error list.
                    var job = session.Info.User.CurrentJob;
                    var toolAssembly = job.CurrentToolAssembly;

                    // Every field the factory needs comes from the group: sequences, feature id
                    // and parameters, unit, machine and machine component.
                    return DataToViewModelFactory.CreateMachiningFeatureSequencesViewModels(toolAssembly,
                                                                           sequenceGroup.Sequences,
                                                                           sequenceGroup.FeatureId,
                                                                           sequenceGroup.FeatureParameters,
                                                                           sequenceGroup.Unit, sequenceGroup.MachineId, sequenceGroup.MachineComponentId);
                }
                catch (Exception ex)
                {
                    ExceptionsCollector.Add(ex);
                    // An error list is returned instead of null, so the items control shows the
                    // failure.
                    return DataToViewModelFactory.CreateExceptionMessageViewModelList();
                }
            }
        }
    }
}
