using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// Pages through images one at a time, wrapping round at either end; the pager is shown
    /// only when there is more than one image.
    /// </summary>
    public class ToolImagePagerViewModel : NotifyObject
    {
        private List<ToolImageViewModel> _images = new List<ToolImageViewModel>();
        private int _index;

        public ToolImagePagerViewModel()
        {
            GoToPreviousCommand = new SimpleCommand(p => Show(_index - 1), p => IsVisible);
            GoToNextCommand = new SimpleCommand(p => Show(_index + 1), p => IsVisible);
        }

        /// <summary>Null when there are no images.</summary>
        public ToolImageViewModel CurrentToolImage => _images.Count > 0 ? _images[_index] : null;

        /// <summary>"2/3" for the second of three images.</summary>
        public string PagerDisplay => _images.Count > 0 ? $"{_index + 1}/{_images.Count}" : string.Empty;

        public bool IsVisible => _images.Count > 1;

        public SimpleCommand GoToPreviousCommand { get; }

        public SimpleCommand GoToNextCommand { get; }

        /// <summary>Replaces the images and shows the first.</summary>
        public void SetImages(List<ToolImageViewModel> images)
        {
            _images = images;
            RaisePropertyChanged(nameof(IsVisible));
            Show(0);
        }

        private void Show(int index)
        {
            _index = _images.Count > 0 ? (index + _images.Count) % _images.Count : 0;
            RaisePropertyChanged(nameof(CurrentToolImage));
            RaisePropertyChanged(nameof(PagerDisplay));
        }
    }
}
