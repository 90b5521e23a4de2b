/*
 * Presents an IJob as a list item by reading title, dates, authors and notes from Job.Info. The
 * image URI is resolved lazily through JobHelper and the image cache service. The shared and
 * locked states depend on the context's current user.
 */
using System;
using MiviNor.Client.Infrastructure.Material;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Common.Core;
using MiviNor.Interface;
using MiviNor.DataContractsInterface;

namespace MiviNor.Client.Infrastructure.ViewModels.Job
{
	public class JobItemViewModel : ItemBaseViewModel
	{
		public override string CreatedBy
		{
			get { return Job.Info.CreatedBy; }
		}

		public override DateTime ModifiedDate
		{
			get { return Job.Info.DateModified; }
		}

		public override DateTime CreatedDate
		{
			get { return Job.Info.DateCreated; }
		}

		public override string Title
		{
			get { return Job.Info.Title; }
		}

		public IJob Job { get; set; }

		private readonly IImageCacheService _imageCacheService;

		private Uri _imageUri;
		private bool _imageLoaded;
		public override Uri ImageUri
		{
			get
			{
				// After the first resolution the result is cached, even a null one. While Job is
				// null nothing is marked loaded, so a later read retries once Job is set.
				if (_imageLoaded || Job == null) return _imageUri;
				_imageUri = JobHelper.GetJobImageUriByImageId(Job.Info.ImageId, _imageCacheService);
				_imageLoaded = true;

				return _imageUri;
			}
		}

		public override bool IsCurrent
		{
			get { return Job.IsCurrent; }
		}

		public override bool IsShared
		{
			get
			{
				var user = Context.GetUser();
				// Users without a workgroup never see a job as shared, whatever the job's IsShared
				// value.
				if (user == null || !user.WorkgroupId.HasValue)
					return false;

				return Job.Info.IsShared != null && Job.Info.IsShared.Value;
			}
		}

		public override bool? IsLocked
		{
			get
			{
				// A job with no lock info or no locking user counts as unlocked.
				if (Job.Info.LockInfo == null || Job.Info.LockInfo.LockedBy == null)
					return false;

				var sessionUser = Context.GetUser();
				// A lock held by the same user in the current session is not shown as locked. For
				// example, the same user id with IsLockedByCurrentSession false, meaning another
				// session, falls through and is reported as locked.
				if (sessionUser != null && Job.Info.LockInfo.LockedBy.UserId == sessionUser.Info.Id && Job.Info.LockInfo.IsLockedByCurrentSession == true)
					return false;

				return Job.Info.LockInfo != null;
			}
		}

		public override string LockedByUserName
		{
			get
			{
				// Null when there is no lock or no locking user, matching the unlocked cases of
				// IsLocked.
				if (Job.Info.LockInfo == null || Job.Info.LockInfo.LockedBy == null)
					return null;
				return Job.Info.LockInfo.LockedBy.DisplayName;
			}
		}

		public override string LastModifiedBy
		{
			get { return Job.Info.ModifiedBy; }
		}

		public string Notes
		{
			get { return Job.Info.Description; }
		}

		public JobItemViewModel(IJob job, IImageCacheService imageCacheService, IContext context, FolderViewModel parent = null)
			: base(context, parent)
		{
			Job = job;
			_imageCacheService = imageCacheService;
		}
	}
}
