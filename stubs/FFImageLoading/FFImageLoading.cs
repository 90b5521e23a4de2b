// Stands in for FFImageLoading (Xamarin.FFImageLoading, not available here): it loads nothing. Each
// request made with ImageService.Instance.LoadUrl / LoadFile / LoadCompiledResource(...)
// .Into(view) / .IntoAsync(view) is recorded in ImageService.Instance.Requests and set as the view's
// LoadedRequest; the request then completes (Success and Finish callbacks run) unless
// SetExitTasksEarly(true) is in force, in which case its work comes back cancelled (Finish only).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Util;
using FFImageLoading.Config;
using FFImageLoading.Views;
using FFImageLoading.Work;

namespace FFImageLoading
{
    public class ImageService
    {
        static readonly Lazy<ImageService> _instance = new Lazy<ImageService>(() => new ImageService());
        readonly List<TaskParameter> _requests = new List<TaskParameter>();

        public static ImageService Instance => _instance.Value;

        public Configuration Config { get; private set; } = new Configuration { HttpClient = new HttpClient() };

        public bool ExitTasksEarly { get; private set; }

        /// <summary>Every request put into a view so far, oldest first.</summary>
        public IReadOnlyList<TaskParameter> Requests { get { lock (_requests) return _requests.ToArray(); } }

        public void Initialize(Configuration configuration) => Config = configuration;

        public void SetExitTasksEarly(bool exitTasksEarly) => ExitTasksEarly = exitTasksEarly;

        public TaskParameter LoadUrl(string url, TimeSpan? cacheDuration = null) => new TaskParameter(ImageSource.Url, url);

        public TaskParameter LoadFile(string filepath) => new TaskParameter(ImageSource.Filepath, filepath);

        public TaskParameter LoadCompiledResource(string resourceName) => new TaskParameter(ImageSource.CompiledResource, resourceName);

        internal void Record(TaskParameter request) { lock (_requests) _requests.Add(request); }
    }
}

namespace FFImageLoading.Config
{
    public class Configuration
    {
        public HttpClient HttpClient { get; set; }
        public long MaxMemoryCacheSize { get; set; }
        public bool FadeAnimationEnabled { get; set; } = true;
        public bool FadeAnimationForCachedImages { get; set; } = true;
    }
}

namespace FFImageLoading.Work
{
    public enum ImageSource { Filepath, Url, ApplicationBundle, CompiledResource, Stream }

    public interface IScheduledWork
    {
        void Cancel();
        bool IsCancelled { get; }
        bool IsCompleted { get; }
    }

    public class TaskParameter
    {
        Action<IScheduledWork> _finish;
        Action _success;
        Action<Exception> _error;

        public TaskParameter(ImageSource source, string path)
        {
            Source = source;
            Path = path;
        }

        public ImageSource Source { get; }
        public string Path { get; }
        public string LoadingPlaceholderPath { get; private set; }
        public ImageSource LoadingPlaceholderSource { get; private set; }
        public string ErrorPlaceholderPath { get; private set; }
        public ImageSource ErrorPlaceholderSource { get; private set; }
        /// <summary>The view the request was put into.</summary>
        public ImageViewAsync Target { get; private set; }

        public TaskParameter LoadingPlaceholder(string path, ImageSource source = ImageSource.Filepath)
        {
            LoadingPlaceholderPath = path;
            LoadingPlaceholderSource = source;
            return this;
        }

        public TaskParameter ErrorPlaceholder(string path, ImageSource source = ImageSource.Filepath)
        {
            ErrorPlaceholderPath = path;
            ErrorPlaceholderSource = source;
            return this;
        }

        public TaskParameter Finish(Action<IScheduledWork> action) { _finish = action; return this; }

        public TaskParameter Success(Action action) { _success = action; return this; }

        /// <summary>Kept as given; nothing is loaded, so it is never called.</summary>
        public TaskParameter Error(Action<Exception> action) { _error = action; return this; }

        public IScheduledWork Into(ImageViewAsync imageView)
        {
            Target = imageView;
            imageView.LoadedRequest = this;
            ImageService.Instance.Record(this);
            var work = new ScheduledWork();
            if (ImageService.Instance.ExitTasksEarly) work.Cancel();
            else _success?.Invoke();
            work.IsCompleted = true;
            _finish?.Invoke(work);
            return work;
        }

        public Task<IScheduledWork> IntoAsync(ImageViewAsync imageView) => Task.FromResult(Into(imageView));

        sealed class ScheduledWork : IScheduledWork
        {
            public void Cancel() => IsCancelled = true;
            public bool IsCancelled { get; private set; }
            public bool IsCompleted { get; set; }
        }
    }
}

namespace FFImageLoading.Views
{
    public class ImageViewAsync : Android.Widget.ImageView
    {
        public ImageViewAsync(Context context) : base(context) { }
        public ImageViewAsync(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ImageViewAsync(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The last request put into this view (its Source and Path tell what would be shown).</summary>
        public TaskParameter LoadedRequest { get; internal set; }
    }
}

namespace FFImageLoading.Drawables
{
    public class SelfDisposingBitmapDrawable : Android.Graphics.Drawables.BitmapDrawable
    {
        /// <summary>The cache key of the image shown (never set, as nothing is loaded).</summary>
        public string InCacheKey { get; set; }
    }
}

namespace FFImageLoading.Transformations
{
    /// <summary>Base of image transformations; there are none to apply, as nothing is loaded.</summary>
    public abstract class TransformationBase { }
}

namespace FFImageLoading.Util
{
    /// <summary>Helpers over the recorded requests.</summary>
    public static class RequestRecord
    {
        /// <summary>The path of the last request put into the view, or null.</summary>
        public static string LoadedPath(this ImageViewAsync view) => view.LoadedRequest?.Path;
    }
}
