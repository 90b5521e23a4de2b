/*
 * Lets the user pick a gallery image or take a camera photo from one chooser, then decodes the
 * result into a size-limited Bitmap. Camera photos are rotated by their EXIF orientation.
 * RequestImage creates the target file under a MiviNor folder in public Pictures and stores its
 * Uri in _cameraPictureUri, which DecodeImageFromActivityResult reads later. Both calls must
 * therefore go through the same instance. Gallery results are copied from their content URI into a
 * temp file before decoding.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Provider;
using Java.IO;
using Bitmap = Android.Graphics.Bitmap;
using Environment = Android.OS.Environment;
using File = Java.IO.File;
using Path = System.IO.Path;
using Uri = Android.Net.Uri;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.UI.Droid.Infrastructure
{
    class ImageRequestHelper
    {
        private static readonly DateTime UnixEpoch =  new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Set by RequestImage and read when the result arrives, to locate the camera photo.
        /// </summary>
        Uri _cameraPictureUri;

        public void RequestImage(Action<Bitmap> handler, Size? size)
        {
            File picturesFolder = new File(Environment.GetExternalStoragePublicDirectory(Environment.DirectoryPictures), "MiviNor");

            if (!picturesFolder.Exists())
                picturesFolder.Mkdirs();

            // The file name uses whole seconds since the Unix epoch, so two requests within the
            // same second share one file.
            File imageFile = new File(picturesFolder, "Job_" + (GetUnixTimestampNow().ToString(CultureInfo.InvariantCulture)) + ".png");
            _cameraPictureUri = Uri.FromFile(imageFile);

            var cameraIntentList = new List<Intent>();
            var cameraIntent = new Intent(MediaStore.ActionImageCapture);
            // Each camera app gets its own explicit intent, told through ExtraOutput to write into
            // the prepared file.
            var allIntents = MainActivity.Instance.PackageManager.QueryIntentActivities(cameraIntent, PackageInfoFlags.MatchDefaultOnly);
            foreach (var element in allIntents)
            {
                var packageName = element.ActivityInfo.PackageName;
                var specialIntent = new Intent(cameraIntent);
                specialIntent.SetComponent(new ComponentName(element.ActivityInfo.PackageName, element.ActivityInfo.Name));
                specialIntent.SetPackage(packageName);

                specialIntent.PutExtra(MediaStore.ExtraOutput, _cameraPictureUri);
                cameraIntentList.Add(specialIntent);
            }

            var galleryIntent = new Intent();
            galleryIntent.SetType("image/*");
            galleryIntent.SetAction(Intent.ActionGetContent);

            var chooserIntent = Intent.CreateChooser(galleryIntent, ClientLocalizableResources.Resource.EditJobImage);
            // The chooser is built on the gallery GET_CONTENT intent. The camera intents are added
            // as initial intents, so both kinds of source are offered.
            chooserIntent.PutExtra(Intent.ExtraInitialIntents, cameraIntentList.ToArray());
            MainActivity.Instance.StartActivityForResultEx(chooserIntent, (r, i) =>
            {
                // Any result other than Ok gives the handler null.
                if (r == Result.Ok)
                    handler(DecodeImageFromActivityResult(i, size));
                else
                    handler(null);
            });
        }

        private long GetUnixTimestampNow()
        {
            return (long)(DateTime.UtcNow - UnixEpoch).TotalSeconds;
        }
        
        public Bitmap DecodeImageFromActivityResult(Intent data, Size? maxSize)
        {
            // With no size given, decoding is bounded to 2000 by 2000.
            if (maxSize == null)
                maxSize = new Size(2000, 2000);


            // Null data or a capture action is treated as a camera result and read from the stored
            // file. Anything else is read from the returned content URI.
            bool cameraImage = data == null || data.Action == MediaStore.ActionImageCapture;
            string path;
            if (cameraImage)
                path = _cameraPictureUri.Path;
            else
                path = GetPathFromContentUri(data.Data);

            if (path == null)
                return null;

            var serverImage = ImageHelper.DecodeSampledBitmap(path, maxSize.Value.Width, maxSize.Value.Height);
            
            #region Camera photo need the rotation
            if (cameraImage)
            {
                // Only the 90, 180 and 270 degree orientation values are handled. Any other value
                // leaves the bitmap unrotated.
                var originalOrientation = new ExifInterface(path).GetAttributeInt(ExifInterface.TagOrientation, (int)Orientation.Normal);
                int rotationAmount = 0;
                switch (originalOrientation)
                {
                    case ((int)Orientation.Rotate90):
                        rotationAmount = 90;
                        break;

                    case ((int)Orientation.Rotate180):
                        rotationAmount = 180;
                        break;

                    case ((int)Orientation.Rotate270):
                        rotationAmount = 270;
                        break;
                }
                if (rotationAmount != 0)
                {
                    Matrix matrix = new Matrix();
                    matrix.PreRotate((float)rotationAmount);
                    // Builds a rotated, filtered copy of the whole decoded bitmap. Width and
                    // height swap for 90 and 270 degrees.
                    serverImage = Bitmap.CreateBitmap(serverImage, 0, 0, serverImage.Width, serverImage.Height, matrix, true);
                }
            }
            #endregion

            return serverImage;
        }

        string GetPathFromContentUri(Uri contentUri)
        {
            ContentResolver contentResolver = MainActivity.Instance.ContentResolver;
            // The content stream is copied into a new temp file, and its path is returned for
            // decoding.
            String tmpFileName = Path.GetTempFileName();

            using (FileStream FileStream = System.IO.File.Create(tmpFileName))
            {
                contentResolver.OpenInputStream(contentUri).CopyTo(FileStream);
            }
            return tmpFileName;
        }
    }
}
