/*
 * Resolves per-brand image assets for WPF display. Each public getter checks that the brand is in
 * the keyed collection given at construction. It then reads one string property from that brand's
 * ImageResources and passes it to the shared converter. The converter returns a BitmapImage, or
 * null when the property is null.
 */
using System;
using System.Xml.Serialization;
using MiviNor.Client.BrandInterface;
using MiviNor.Enumerations.Enum;
using MiviNor.Client.ServicesInterface.Branding;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MiviNor.Client.Services.Branding
{
    public class BrandCatalogImageResources :
        IBrandCatalogImageResources
    {
        /// <summary>
        /// This is the only state the class holds, so every lookup reflects what the collection
        /// contains at the moment of the call.
        /// </summary>
        readonly BrandCatalogKeyedCollection _pluginCollection;

        /// <summary>
        /// There is no null check here; a null collection shows up as a NullReferenceException on
        /// the first getter call.
        /// </summary>
        public BrandCatalogImageResources(BrandCatalogKeyedCollection pluginCollection)
        {
            _pluginCollection = pluginCollection;
        }

        /// <summary>
        /// For a brand that is not in the collection, this throws a plain Exception rather than
        /// returning null. Every other getter below repeats the same check-then-read pattern with a
        /// different ImageResources property.
        /// </summary>
        public ImageSource GetArtworkBottom(Brand brand)
        {
            // Checking Contains first makes a missing brand raise this message rather than
            // whatever the indexer would raise.
            if (!_pluginCollection.Contains(brand))
            {
                throw new Exception("Encountered unloaded brand");
            }

            // This value may be null, which gives a null image rather than an error.
            var stream = _pluginCollection[brand].ImageResources.ArtworkBottom;
            return ConvertStreamToBitmapImage(stream);
        }

        public ImageSource GetLogo(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                throw new Exception("Encountered unloaded brand");
            }

            var stream = _pluginCollection[brand].ImageResources.Logo;
            return ConvertStreamToBitmapImage(stream);
        }

        public ImageSource GetSubLogo(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                throw new Exception("Encountered unloaded brand");
            }

            var stream = _pluginCollection[brand].ImageResources.SubLogo;
            return ConvertStreamToBitmapImage(stream);
        }

        public ImageSource GetTileBottom(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                throw new Exception("Encountered unloaded brand");
            }

            var stream = _pluginCollection[brand].ImageResources.TileBottom;
            return ConvertStreamToBitmapImage(stream);
        }

        public ImageSource GetTileLogo(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                throw new Exception("Encountered unloaded brand");
            }

            var stream = _pluginCollection[brand].ImageResources.TileLogo;
            return ConvertStreamToBitmapImage(stream);
        }

        public ImageSource GetTileLogoRight(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                throw new Exception("Encountered unloaded brand");
            }

            var stream = _pluginCollection[brand].ImageResources.TileLogoRight;
            return ConvertStreamToBitmapImage(stream);
        }

        public ImageSource GetTileLogoBackground(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                throw new Exception("Encountered unloaded brand");
            }

            var stream = _pluginCollection[brand].ImageResources.TileLogoBackground;
            return ConvertStreamToBitmapImage(stream);
        }

        /// <summary>
        /// A brand with no custom logo set gets null back, the same as the other optional images.
        /// </summary>
        public ImageSource GetCustomLogo(Brand brand)
        {
            if (!_pluginCollection.Contains(brand))
            {
                throw new Exception("Encountered unloaded brand");
            }

            var stream = _pluginCollection[brand].ImageResources.CustomLogo;
            return ConvertStreamToBitmapImage(stream);
        }

        /// <summary>
        /// Despite the parameter name, the input is a URI string, not a stream. Null maps to null
        /// so callers can leave optional artwork empty. Any non-null value must be an absolute URI,
        /// because the single-argument Uri constructor throws UriFormatException for relative text
        /// such as "images/logo.png".
        /// </summary>
        private BitmapImage ConvertStreamToBitmapImage(string stream)
        {
            if (stream == null)
            {
                return null;
            }

            // Nothing is cached here, so each call builds a new BitmapImage from the URI.
            return new BitmapImage(new Uri(stream));
        }
    }
}
