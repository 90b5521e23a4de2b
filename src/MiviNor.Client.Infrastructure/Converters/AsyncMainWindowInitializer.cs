/*
 * Prepares the view model hosted in the main window. When the hosted model supports data updates,
 * Content cancels any update still running, starts a new one with a fresh cancellation source and
 * returns either the model or its failure message. Meanwhile Loading shows a single wait model
 * whose message and overlay Content adjusts. Exceptions become an error view model that carries
 * the best message available.
 */
using System;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Converters
{
    public class AsyncMainWindowInitializer : AsyncConverterHelperBase<AsyncMainWindowInitializer, MainWindowDataTransfer>
    {
        public static readonly DependencyProperty ResultContentProperty = CreateAttachedDependencyProperty("ResultContent", ContentControl.ContentProperty);

        public static MainWindowDataTransfer GetResultContent(DependencyObject dependencyObject)
        {
            return (MainWindowDataTransfer)dependencyObject.GetValue(ResultContentProperty);
        }

        public static void SetResultContent(DependencyObject dependencyObject, MainWindowDataTransfer value)
        {
            dependencyObject.SetValue(ResultContentProperty, value);
        }


        /// <summary>
        /// One wait model per instance; Loading returns this same object, so changes Content makes
        /// to it show in the placeholder.
        /// </summary>
        private readonly WaitViewModel _waitModel = new WaitViewModel
        {
            WaitMessage = ClientLocalizableResources.Resource.LoadingData
        };

        /// <summary>
        /// Static, so reading Content on any instance cancels an update another instance started.
        /// </summary>
        private static CancellationTokenSource _cancellationTokenSource;

        public object Content
        {
            get
            {
                try
                {
                    // A null data transfer throws here and ends in the catch as an error view
                    // model.
                    MainWindowDataTransfer dataTransfer = DataSourceObject;
                    if (dataTransfer.HostedViewModel is ISupportsDataUpdate viewModel)
                    {
                        // The wait text comes from the view model being updated.
                        _waitModel.WaitMessage = viewModel.WaitMessage;
                        if (viewModel.SupportsOwnBusyIndicator)
                        {
                            // The view model shows its own busy state, so the shared overlay is
                            // hidden.
                            _waitModel.IsOverlayVisible = false;
                        }
                        // The previous update is cancelled first so that two updates do not run at
                        // once.
                        if (_cancellationTokenSource != null && !_cancellationTokenSource.IsCancellationRequested)
                        {
                            _cancellationTokenSource.Cancel();
                        }

                        _cancellationTokenSource = new CancellationTokenSource();
                        // When UpdateData reports failure, its out message becomes the content in
                        // place of the view model.
                        if (!viewModel.UpdateData(out var message, _cancellationTokenSource))
                        {
                            return message;
                        }
                        return viewModel;
                    }
                    // A hosted model without update support is shown as it is.
                    return dataTransfer.HostedViewModel;
                }
                catch (Exception ex)
                {
                    ExceptionsCollector.Add(ex);
                    // The exception text is the default; a fault whose detail has a non-empty
                    // EndUserMessage replaces it.
                    var message = ex.Message;
                    // if there is a specialized fault exception object 
                    // use existing EndUserMessage property
                    if (ex as FaultException<IMiviNorFault> is var faultEx
                        && faultEx != null && faultEx.Detail != null
                        && !string.IsNullOrEmpty(faultEx.Detail.EndUserMessage))
                    {
                        message = faultEx.Detail.EndUserMessage;
                    }
                    return new ExceptionMessageViewModel { Message = message };
                }

            }
        }

        public override object Loading
        {
            // The same instance Content changes, so the updated message and overlay setting are
            // what the user sees.
            get { return _waitModel; }
        }
    }
}
