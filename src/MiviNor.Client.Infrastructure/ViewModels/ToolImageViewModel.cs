/*
 * Holds the URI of a tool image, set in the constructor and changeable only by derived classes.
 */
namespace MiviNor.Client.Infrastructure.ViewModels
{
    using System;

    public class ToolImageViewModel
    {
        public Uri ImageName { get; protected set; }

        public ToolImageViewModel(Uri imageName)
        {
            ImageName = imageName;
        }
    }
}
