/*
 * Wraps one template job for display: the title, dates and description are read straight from the
 * job's info on every get, while the image URI is loaded lazily. The first read of ImageName
 * starts a background task that resolves the URI through the image cache service. The result is
 * then assigned back through the ImageName setter on the dispatcher, so the change notification is
 * raised there.
 */
using System;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Factories;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Enumerations.Mcd;
using MiviNor.Interface;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.Client.Infrastructure.View_Models.IndustrySolution
{
    public class IndustrySolutionJobTemplateViewModel : ViewModelBase
    {
        private readonly IJob _job;
        private Uri _imageName;
        private readonly IImageCacheService _imageService;
        private readonly IDispatcherContext _dispatcherContext;
        private readonly IContext _context;

        public string Name
        {
            get
            {
                return _job.Info.Title;
            }
        }

        public IJob Job
        {
            get
            {
                return _job;
            }
        }

        public Uri ImageName
        {
            get
            {
                // Every read while _imageName is still null starts a load, including reads made
                // before an earlier load has assigned its result, and the getter returns null
                // until then.
                if (_imageName == null)
                {
                    LoadImageAsync();
                }

                return _imageName;
            }
            set
            {
                this.SetProperty(ref _imageName, value, () => ImageName);
            }
        }

        public DateTime CreatedDate
        {
            get
            {
                return _job.Info.DateCreated;
            }
        }

        public DateTime ModifiedDate
        {
            get
            {
                return _job.Info.DateModified;
            }
        }

        public string Description
        {
            get
            {
                return _job.Info.Description;
            }
        }

        private void LoadImageAsync()
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // Runs on a thread-pool thread, so the lookup does not block the caller of the
                // ImageName getter.
                var imageUri = ImageHelper.GetJobImageUriByImageId(_job.Info.ImageId, _imageService);

                // Assigning through the property setter rather than the field raises the change
                // notification, and doing it via BeginInvoke keeps that assignment on the
                // dispatcher.
                _dispatcherContext.BeginInvoke(() => { ImageName = imageUri; });
            });
        }

        public IndustrySolutionJobTemplateViewModel(IContext context, IJob job)
        {
            // The image cache and dispatcher services are resolved once here, so the context must
            // already provide both when the view model is constructed.
            _context = context;
            _job = job;
            _imageService = _context.Get<IImageCacheService>();
            _dispatcherContext = _context.Get<IDispatcherContext>();
        }
    }
}
