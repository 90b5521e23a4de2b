/*
 * Routes an image path either to a bundled Android drawable or to the FFImageLoading pipeline, and
 * sets up that pipeline with its own HttpClient. SetUrlDrawable sends icon paths through
 * ConvertToResourceId and every other path through GetImageUrl into the view's ImageUrl.
 * Initialize must run first. It stores the context used for bundled icons, builds the loader with
 * its handler and proxy settings, and subscribes to session changes so the session header follows
 * the current session. The static fields are shared by every caller, and UpdateProxy rebuilds the
 * loader state. The remaining methods decode sampled bitmaps, save PNG files, draw arrow bitmaps
 * and parse colors.
 */
using System;
using Android.Graphics.Drawables;
using Android.Net;
using System.IO;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Events;
using static MiviNor.CommonMobile.Logger;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Views;
using Environment = System.Environment;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.UI.Shared;
using System.Net.Http;
using System.Net;
using FFImageLoading;
using FFImageLoading.Config;
using Size = System.Drawing.Size;
using Color = System.Drawing.Color;

namespace MiviNor.UI.Droid
{
    /// <summary>
    /// Every member is static, so the context, handler and session fields below each hold one value
    /// for the whole process. A call to Initialize or UpdateProxy changes what all later image
    /// loads use, not just the loads of one screen or one view.
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// This is null until Initialize runs. Only the bundled-icon branch of SetUrlDrawable reads
        /// it, and it passes it to ContextCompat.GetDrawable. GetImageUrl does not use this field
        /// and asks MainActivity.Instance for resources instead, so the two lookups depend on
        /// different objects being ready.
        /// </summary>
        private static Android.Content.Context _androidContext;
        /// <summary>
        /// Picks the factor the decoder uses to shrink the image. If the image fits in both
        /// required sides it stays 1, so the decode is full size. Otherwise the shorter side is
        /// divided by the matching required side and the fraction is cut off, not rounded.
        /// </summary>
        private static int CalculateInSampleSize(BitmapFactory.Options options, int reqWidth, int reqHeight)
        {
            // Raw height and width of image
            float height = options.OutHeight;
            // Both sides are read as floats from the bounds pass, so the ratio below is a
            // floating-point division. The fraction is kept until the final cast, where it is cut
            // off.
            float width = options.OutWidth;
            // Starting at 1 means no reduction. The value only changes inside the branch below, so
            // an image that fits the request in both sides decodes at its full size.
            double inSampleSize = 1D;

            // Only an image larger than the request in at least one direction is scaled down. An
            // image that is smaller or equal in both directions is never enlarged.
            if (height > reqHeight || width > reqWidth)
            {
                // In a landscape image (4000 x 3000) with a request of 800 x 600, the factor is
                // 3000 / 600 = 5. In a portrait image (3000 x 4000) with the same request, it is
                // 3000 / 800 = 3.75.
                if (width > height)
                    inSampleSize = height / reqHeight;
                else
                    inSampleSize = width / reqWidth;
            }

            // The cast truncates toward zero. A ratio of 3.75 gives 3, and a ratio below 1 (for
            // example 700 / 800) gives 0, which the decoder treats as 1. The decoder may also
            // round the factor down to a power of two, so 5 can decode as 4.
            return (int)inSampleSize;
        }

        /// <summary>
        /// Decodes a file at a reduced resolution in two passes. The first pass reads only the
        /// dimensions, so the full-size image is never held in memory just to measure it.
        /// </summary>
        public static Android.Graphics.Bitmap DecodeSampledBitmap(string filename, int reqWidth, int reqHeight)
        {
            // One options object serves both decode passes. Whatever is set here, InPurgeable
            // included, is still set during the pixel pass. The dimensions written by the first
            // pass stay on the same object for CalculateInSampleSize to read.
            var options = new BitmapFactory.Options
            {
                InJustDecodeBounds = true,
                InPurgeable = true
            };
            // With InJustDecodeBounds set, this call fills OutWidth and OutHeight and returns no
            // bitmap. The return value is ignored on purpose.
            BitmapFactory.DecodeFile(filename, options);
            // The sample size must be set before the second pass. It is worked out from the bounds
            // read just above.
            options.InSampleSize = CalculateInSampleSize(options, reqWidth, reqHeight);
            // This must be cleared, or the second call would again return only bounds instead of
            // pixels.
            options.InJustDecodeBounds = false;
            // The result is null if the file cannot be decoded. Callers must handle that.
            return BitmapFactory.DecodeFile(filename, options);
        }

        /// <summary>
        /// Each InitializeFFImageLoading call makes a fresh handler and stores it here in place of
        /// the old one. The field lets UpdateFFLoadingProxy write proxy settings onto the handler
        /// after the HttpClient that wraps it has been built and handed to the loader.
        /// </summary>
        private static HttpClientHandler _httpClientHandler;

        /// <summary>
        /// Holds the last session id seen by UpdateSessionToken, and is null until the first one
        /// arrives. InitializeFFImageLoading replays it onto each newly built HttpClient, so
        /// rebuilding the loader through UpdateProxy keeps the session header.
        /// </summary>
        private static string _sessionId;

        /// <summary>
        /// Shows an image in the view from one of three sources: a desktop resource path, a bundled
        /// icon path, or a remote or service-relative address. Bundled icons are set directly.
        /// Everything else is handed to the view's URL loader, with placeholder and error images.
        /// </summary>
        public static void SetUrlDrawable(this ImageViewEx imageView, string path, Size? imageSize = null, bool useCenteredPlaceholder = false,
            bool usePlaceholderAtAll = true)
        {

            // Desktop component paths are rewritten to the "/Icons/FromDesktop/" form, so they can
            // be looked up in ConvertToResourceId. A null path skips the search.
            int webPathIndex = path != null ? path.IndexOf("/MiviNorClientImageResources;component/",
                       StringComparison.Ordinal) : -1;
            // IndexOf with Ordinal is case-sensitive, so the marker must appear exactly as
            // written. Everything before the marker is dropped. For example, a path ending in
            // "/MiviNorClientImageResources;component/Arrow.PNG" becomes
            // "/Icons/FromDesktop/arrow.png", which then takes the bundled-icon branch below and
            // resolves to Resource.Drawable.arrow.
            if (webPathIndex >= 0)
            {
                // Only the part after the marker is kept, and it is lower-cased. So a desktop path
                // only matches table keys that are fully lower case.
                path = "/Icons/FromDesktop/" + path.Substring(webPathIndex + "/MiviNorClientImageResources;component/".Length).ToLower();
            }

            // An empty or blank path clears both the background and the image. It does not return
            // here: it falls through, so the placeholder is set and ImageUrl becomes null, because
            // GetImageUrl returns null for blank input.
            if (string.IsNullOrWhiteSpace(path))
            {
                // Clearing the background as well as the image means nothing an earlier call set
                // on this view stays visible. The placeholder path assigned further down is then
                // the only image source set. If usePlaceholderAtAll is false, that path is null
                // too.
                imageView.Background = null;
                imageView.SetImageDrawable(null);
            }
            else if (path?.StartsWith("/Icons/") == true)
            {
                // Bundled icons are set synchronously from the app's resources and skip the URL
                // loader. An unknown icon path still shows the empty picture, because
                // ConvertToResourceId falls back to it. This needs Initialize to have run so that
                // the context is set.
                imageView.SetImageDrawable(ContextCompat.GetDrawable(_androidContext, ConvertToResourceId(path)));
                // Returning here skips the three assignments at the end, so DefaultImagePath,
                // ErrorImagePath and ImageUrl keep whatever values an earlier call left on this
                // view. Paths such as "/Icons/FilterActive.png" start with "/Icons/" but not with
                // "/Icons/FromDesktop/". They land in this branch too and match the last few table
                // entries.
                return;
            }

            // The placeholder is set before ImageUrl, so it is in place when the load starts. The
            // "res:" prefix names a compiled Android drawable by its entry name.
            imageView.DefaultImagePath = usePlaceholderAtAll ? "res:image_placeholder" : null;
            // The error image is set in every case that reaches this point. That includes the case
            // where usePlaceholderAtAll is false and the default image is null.
            imageView.ErrorImagePath = "res:image_error";
            // By this point the path is either blank or does not start with "/Icons/", so
            // GetImageUrl never takes its icon branch from here. A blank path gives null, and a
            // value starting with "http" passes through unchanged. Anything else, such as
            // "img/a.png", becomes an address under the service's File.svc endpoint.
            imageView.ImageUrl = GetImageUrl(path);
        }

        /// <summary>
        /// Maps a desktop-style icon path to an Android drawable id. Matching is exact and
        /// case-sensitive. Any path not listed, and a null path, is logged and gets the empty
        /// picture.
        /// </summary>
        public static int ConvertToResourceId(string image)
        {
            // A null value skips the switch and goes straight to the fallback at the end.
            if (image != null)
            switch (image)
            {
                // Each case is a full path with its extension, and matching is on the whole
                // string. The order of the cases therefore does not matter, and C# rejects two
                // equal keys. A path with no case of its own falls through to the logged
                // empty-picture fallback at the end, so adding an icon needs both a key here and
                // the drawable it names.
                case "/Icons/FromDesktop/appicon.png":
                    return Resource.Drawable.appicon;
                // Keys ending in ".9.png" map to drawable names without the ".9" part. Android
                // names a nine-patch file by the part before ".9.png", so the resource field
                // carries only that stem, as dialog_full_holo_light does here.
                case "/Icons/FromDesktop/dialog_full_holo_light.9.png":
                    return Resource.Drawable.dialog_full_holo_light;
                case "/Icons/FromDesktop/machining_strategy_tab_active.9.png":
                    return Resource.Drawable.machining_strategy_tab_active;
                case "/Icons/FromDesktop/machining_strategy_tab_inactive.9.png":
                    return Resource.Drawable.machining_strategy_tab_inactive;
                case "/Icons/FromDesktop/shadow.9.png":
                    return Resource.Drawable.shadow;
                case "/Icons/FromDesktop/splash.9.png":
                    return Resource.Drawable.splash;
                case "/Icons/FromDesktop/white_gradient.9.png":
                    return Resource.Drawable.white_gradient;
                case "/Icons/FromDesktop/white_gradient_box.9.png":
                    return Resource.Drawable.white_gradient_box;
                case "/Icons/FromDesktop/addmachineicon.png":
                    return Resource.Drawable.addmachineicon;
                case "/Icons/FromDesktop/addmytools.png":
                    return Resource.Drawable.addmytools;
                case "/Icons/FromDesktop/allstaricon.png":
                    return Resource.Drawable.allstaricon;
                case "/Icons/FromDesktop/apae.png":
                    return Resource.Drawable.apae;
                case "/Icons/FromDesktop/applicationicon.png":
                    return Resource.Drawable.applicationicon;
                case "/Icons/FromDesktop/applicationlogo.png":
                    return Resource.Drawable.applicationlogo;
                case "/Icons/FromDesktop/arrow.png":
                    return Resource.Drawable.arrow;
                case "/Icons/FromDesktop/assembly.png":
                    return Resource.Drawable.assembly;
                case "/Icons/FromDesktop/availability.png":
                    return Resource.Drawable.availability;
                case "/Icons/FromDesktop/back.png":
                    return Resource.Drawable.back;
                case "/Icons/FromDesktop/bell.png":
                    return Resource.Drawable.bell;
                case "/Icons/FromDesktop/bellnewnotification.png":
                    return Resource.Drawable.bellnewnotification;
                case "/Icons/FromDesktop/bestfit.png":
                    return Resource.Drawable.bestfit;
                case "/Icons/FromDesktop/blackcreditcard.png":
                    return Resource.Drawable.blackcreditcard;
                case "/Icons/FromDesktop/blackdetails.png":
                    return Resource.Drawable.blackdetails;
                case "/Icons/FromDesktop/blackfeaturelist.png":
                    return Resource.Drawable.blackfeaturelist;
                case "/Icons/FromDesktop/blackfolder.png":
                    return Resource.Drawable.blackfolder;
                case "/Icons/FromDesktop/blackgroup.png":
                    return Resource.Drawable.blackgroup;
                case "/Icons/FromDesktop/blackhistorycart.png":
                    return Resource.Drawable.blackhistorycart;
                case "/Icons/FromDesktop/blackinventorysystem.png":
                    return Resource.Drawable.blackinventorysystem;
                case "/Icons/FromDesktop/blackmachine.png":
                    return Resource.Drawable.blackmachine;
                case "/Icons/FromDesktop/blackmytools.png":
                    return Resource.Drawable.blackmytools;
                case "/Icons/FromDesktop/blackmytoolslist.png":
                    return Resource.Drawable.blackmytoolslist;
                case "/Icons/FromDesktop/blackmyworkholdings.png":
                    return Resource.Drawable.blackmyworkholdings;
                // This key and the next one differ only by the underscore, and they map to two
                // separate drawables. Because matching is exact, a caller gets the one whose
                // spelling it passes.
                case "/Icons/FromDesktop/blackshipping_account.png":
                    return Resource.Drawable.blackshipping_account;
                case "/Icons/FromDesktop/blackshippingaccount.png":
                    return Resource.Drawable.blackshippingaccount;
                case "/Icons/FromDesktop/blackshoppingcart.png":
                    return Resource.Drawable.blackshoppingcart;
                case "/Icons/FromDesktop/blackusersettings.png":
                    return Resource.Drawable.blackusersettings;
                case "/Icons/FromDesktop/boring_workflow.png":
                    return Resource.Drawable.boring_workflow;
                // In the branding subfolders, each folder slash becomes a double underscore in the
                // drawable name. So "branding/cyteto/logo.png" under FromDesktop gives
                // branding__cyteto__logo. The same file name in different brand folders, such as
                // logo.png, therefore yields separate drawables.
                case "/Icons/FromDesktop/branding/cyteto/artworkbottom.png":
                    return Resource.Drawable.branding__cyteto__artworkbottom;
                case "/Icons/FromDesktop/branding/cyteto/logo.png":
                    return Resource.Drawable.branding__cyteto__logo;
                case "/Icons/FromDesktop/branding/cyteto/tilebottom.png":
                    return Resource.Drawable.branding__cyteto__tilebottom;
                case "/Icons/FromDesktop/branding/cyteto/tilelogoright.png":
                    return Resource.Drawable.branding__cyteto__tilelogoright;
                case "/Icons/FromDesktop/branding/allied/logo.png":
                    return Resource.Drawable.branding__allied__logo;
                case "/Icons/FromDesktop/branding/talrario/logo.png":
                    return Resource.Drawable.branding__talrario__logo;
                case "/Icons/FromDesktop/branding/talrario/tilelogoright.png":
                    return Resource.Drawable.branding__talrario__tilelogoright;
                case "/Icons/FromDesktop/branding/zenlevia/logo.png":
                    return Resource.Drawable.branding__zenlevia__logo;
                case "/Icons/FromDesktop/branding/selratia/logo.png":
                    return Resource.Drawable.branding__selratia__logo;
                case "/Icons/FromDesktop/branding/command/artworkbottom.png":
                    return Resource.Drawable.branding__command__artworkbottom;
                case "/Icons/FromDesktop/branding/command/logo.png":
                    return Resource.Drawable.branding__command__logo;
                case "/Icons/FromDesktop/branding/command/tilebottom.png":
                    return Resource.Drawable.branding__command__tilebottom;
                case "/Icons/FromDesktop/branding/command/tilelogo.png":
                    return Resource.Drawable.branding__command__tilelogo;
                case "/Icons/FromDesktop/branding/garvarix/artworkbottom.png":
                    return Resource.Drawable.branding__garvarix__artworkbottom;
                case "/Icons/FromDesktop/branding/garvarix/logo.png":
                    return Resource.Drawable.branding__garvarix__logo;
                case "/Icons/FromDesktop/branding/garvarix/tilelogo.png":
                    return Resource.Drawable.branding__garvarix__tilelogo;
                case "/Icons/FromDesktop/branding/garvarix/tilelogoright.png":
                    return Resource.Drawable.branding__garvarix__tilelogoright;
                case "/Icons/FromDesktop/branding/selbeno/artworkbottom.png":
                    return Resource.Drawable.branding__selbeno__artworkbottom;
                case "/Icons/FromDesktop/branding/selbeno/logo.png":
                    return Resource.Drawable.branding__selbeno__logo;
                case "/Icons/FromDesktop/branding/selbeno/tilebottom.png":
                    return Resource.Drawable.branding__selbeno__tilebottom;
                case "/Icons/FromDesktop/branding/selbeno/tilelogoright.png":
                    return Resource.Drawable.branding__selbeno__tilelogoright;
                case "/Icons/FromDesktop/branding/destiny/artworkbottom.png":
                    return Resource.Drawable.branding__destiny__artworkbottom;
                case "/Icons/FromDesktop/branding/destiny/logo.png":
                    return Resource.Drawable.branding__destiny__logo;
                case "/Icons/FromDesktop/branding/destiny/tilebottom.png":
                    return Resource.Drawable.branding__destiny__tilebottom;
                case "/Icons/FromDesktop/branding/destiny/tilelogo.png":
                    return Resource.Drawable.branding__destiny__tilelogo;
                case "/Icons/FromDesktop/branding/destiny/tilelogoright.png":
                    return Resource.Drawable.branding__destiny__tilelogoright;
                case "/Icons/FromDesktop/branding/zaltelio/logo.png":
                    return Resource.Drawable.branding__zaltelio__logo;
                case "/Icons/FromDesktop/branding/caltelin/artworkbottom.png":
                    return Resource.Drawable.branding__caltelin__artworkbottom;
                case "/Icons/FromDesktop/branding/caltelin/logo.png":
                    return Resource.Drawable.branding__caltelin__logo;
                case "/Icons/FromDesktop/branding/caltelin/tilelogoright.png":
                    return Resource.Drawable.branding__caltelin__tilelogoright;
                case "/Icons/FromDesktop/branding/ews/artworkbottom.png":
                    return Resource.Drawable.branding__ews__artworkbottom;
                case "/Icons/FromDesktop/branding/ews/logo.png":
                    return Resource.Drawable.branding__ews__logo;
                case "/Icons/FromDesktop/branding/ews/tilebottom.png":
                    return Resource.Drawable.branding__ews__tilebottom;
                case "/Icons/FromDesktop/branding/ews/tilelogobackground.png":
                    return Resource.Drawable.branding__ews__tilelogobackground;
                case "/Icons/FromDesktop/branding/ews/tilelogoright.png":
                    return Resource.Drawable.branding__ews__tilelogoright;
                case "/Icons/FromDesktop/branding/quarofen/logo.png":
                    return Resource.Drawable.branding__quarofen__logo;
                case "/Icons/FromDesktop/branding/braririo/artworkbottom.png":
                    return Resource.Drawable.branding__braririo__artworkbottom;
                case "/Icons/FromDesktop/branding/braririo/logo.png":
                    return Resource.Drawable.branding__braririo__logo;
                case "/Icons/FromDesktop/branding/braririo/tilebottom.png":
                    return Resource.Drawable.branding__braririo__tilebottom;
                case "/Icons/FromDesktop/branding/braririo/tilelogobackground.png":
                    return Resource.Drawable.branding__braririo__tilelogobackground;
                case "/Icons/FromDesktop/branding/braririo/tilelogoright.png":
                    return Resource.Drawable.branding__braririo__tilelogoright;
                case "/Icons/FromDesktop/branding/solriria/artworkbottom.png":
                    return Resource.Drawable.branding__solriria__artworkbottom;
                case "/Icons/FromDesktop/branding/solriria/logo.png":
                    return Resource.Drawable.branding__solriria__logo;
                case "/Icons/FromDesktop/branding/solriria/tilelogo.png":
                    return Resource.Drawable.branding__solriria__tilelogo;
                case "/Icons/FromDesktop/branding/solriria/tilelogoright.png":
                    return Resource.Drawable.branding__solriria__tilelogoright;
                case "/Icons/FromDesktop/branding/briberix/artworkbottom.png":
                    return Resource.Drawable.branding__briberix__artworkbottom;
                case "/Icons/FromDesktop/branding/briberix/logo.png":
                    return Resource.Drawable.branding__briberix__logo;
                case "/Icons/FromDesktop/branding/briberix/tilebottom.png":
                    return Resource.Drawable.branding__briberix__tilebottom;
                case "/Icons/FromDesktop/branding/briberix/tilelogoright.png":
                    return Resource.Drawable.branding__briberix__tilelogoright;
                case "/Icons/FromDesktop/branding/lanmetor/logo.png":
                    return Resource.Drawable.branding__lanmetor__logo;
                case "/Icons/FromDesktop/branding/lanmetor/tilelogo.png":
                    return Resource.Drawable.branding__lanmetor__tilelogo;
                case "/Icons/FromDesktop/branding/lanmetor/tilelogoright.png":
                    return Resource.Drawable.branding__lanmetor__tilelogoright;
                case "/Icons/FromDesktop/branding/draviria/artworkbottom.png":
                    return Resource.Drawable.branding__draviria__artworkbottom;
                case "/Icons/FromDesktop/branding/draviria/logo.png":
                    return Resource.Drawable.branding__draviria__logo;
                case "/Icons/FromDesktop/branding/draviria/tilebottom.png":
                    return Resource.Drawable.branding__draviria__tilebottom;
                case "/Icons/FromDesktop/branding/draviria/tilelogoright.png":
                    return Resource.Drawable.branding__draviria__tilelogoright;
                case "/Icons/FromDesktop/branding/fenvito/artworkbottom.png":
                    return Resource.Drawable.branding__fenvito__artworkbottom;
                case "/Icons/FromDesktop/branding/fenvito/logo.png":
                    return Resource.Drawable.branding__fenvito__logo;
                case "/Icons/FromDesktop/branding/fenvito/tilebottom.png":
                    return Resource.Drawable.branding__fenvito__tilebottom;
                case "/Icons/FromDesktop/branding/fenvito/tilelogoright.png":
                    return Resource.Drawable.branding__fenvito__tilelogoright;
                case "/Icons/FromDesktop/branding/quavarix/artworkbottom.png":
                    return Resource.Drawable.branding__quavarix__artworkbottom;
                // Only some brand folders have a customlogo.png entry, such as this one. It maps
                // by the same double-underscore rule, to branding__quavarix__customlogo here.
                case "/Icons/FromDesktop/branding/quavarix/customlogo.png":
                    return Resource.Drawable.branding__quavarix__customlogo;
                case "/Icons/FromDesktop/branding/quavarix/logo.png":
                    return Resource.Drawable.branding__quavarix__logo;
                case "/Icons/FromDesktop/branding/quavarix/tilelogo.png":
                    return Resource.Drawable.branding__quavarix__tilelogo;
                case "/Icons/FromDesktop/branding/quavarix/tilelogoright.png":
                    return Resource.Drawable.branding__quavarix__tilelogoright;
                case "/Icons/FromDesktop/branding/talrodex/artworkbottom.png":
                    return Resource.Drawable.branding__talrodex__artworkbottom;
                case "/Icons/FromDesktop/branding/talrodex/customlogo.png":
                    return Resource.Drawable.branding__talrodex__customlogo;
                case "/Icons/FromDesktop/branding/talrodex/logo.png":
                    return Resource.Drawable.branding__talrodex__logo;
                case "/Icons/FromDesktop/branding/talrodex/tilebottom.png":
                    return Resource.Drawable.branding__talrodex__tilebottom;
                case "/Icons/FromDesktop/branding/talrodex/tilelogo.png":
                    return Resource.Drawable.branding__talrodex__tilelogo;
                case "/Icons/FromDesktop/branding/talrodex/tilelogoright.png":
                    return Resource.Drawable.branding__talrodex__tilelogoright;
                case "/Icons/FromDesktop/branding/privebex/logo.png":
                    return Resource.Drawable.branding__privebex__logo;
                case "/Icons/FromDesktop/branding/ixrivik/artworkbottom.png":
                    return Resource.Drawable.branding__ixrivik__artworkbottom;
                case "/Icons/FromDesktop/branding/ixrivik/customlogo.png":
                    return Resource.Drawable.branding__ixrivik__customlogo;
                case "/Icons/FromDesktop/branding/ixrivik/logo.png":
                    return Resource.Drawable.branding__ixrivik__logo;
                case "/Icons/FromDesktop/branding/ixrivik/tilebottom.png":
                    return Resource.Drawable.branding__ixrivik__tilebottom;
                case "/Icons/FromDesktop/branding/ixrivik/tilelogo.png":
                    return Resource.Drawable.branding__ixrivik__tilelogo;
                case "/Icons/FromDesktop/branding/ixrivik/tilelogoright.png":
                    return Resource.Drawable.branding__ixrivik__tilelogoright;
                case "/Icons/FromDesktop/branding/cyvinor/logo.png":
                    return Resource.Drawable.branding__cyvinor__logo;
                case "/Icons/FromDesktop/branding/melrodex/artworkbottom.png":
                    return Resource.Drawable.branding__melrodex__artworkbottom;
                case "/Icons/FromDesktop/branding/melrodex/logo.png":
                    return Resource.Drawable.branding__melrodex__logo;
                case "/Icons/FromDesktop/branding/melrodex/tilebottom.png":
                    return Resource.Drawable.branding__melrodex__tilebottom;
                case "/Icons/FromDesktop/branding/melrodex/tilelogoright.png":
                    return Resource.Drawable.branding__melrodex__tilelogoright;
                case "/Icons/FromDesktop/branding/jalrovik/artworkbottom.png":
                    return Resource.Drawable.branding__jalrovik__artworkbottom;
                case "/Icons/FromDesktop/branding/jalrovik/logo.png":
                    return Resource.Drawable.branding__jalrovik__logo;
                case "/Icons/FromDesktop/branding/jalrovik/tilelogo.png":
                    return Resource.Drawable.branding__jalrovik__tilelogo;
                case "/Icons/FromDesktop/branding/jalrovik/tilelogoright.png":
                    return Resource.Drawable.branding__jalrovik__tilelogoright;
                case "/Icons/FromDesktop/branding/jalroviksgs/artworkbottom.png":
                    return Resource.Drawable.branding__jalroviksgs__artworkbottom;
                case "/Icons/FromDesktop/branding/jalroviksgs/logo.png":
                    return Resource.Drawable.branding__jalroviksgs__logo;
                case "/Icons/FromDesktop/branding/jalroviksgs/tilelogo.png":
                    return Resource.Drawable.branding__jalroviksgs__tilelogo;
                case "/Icons/FromDesktop/branding/jalroviksgs/tilelogoright.png":
                    return Resource.Drawable.branding__jalroviksgs__tilelogoright;
                case "/Icons/FromDesktop/branding/lmtonsrud/artworkbottom.png":
                    return Resource.Drawable.branding__lmtonsrud__artworkbottom;
                case "/Icons/FromDesktop/branding/lmtonsrud/logo.png":
                    return Resource.Drawable.branding__lmtonsrud__logo;
                case "/Icons/FromDesktop/branding/lmtonsrud/tilebottom.png":
                    return Resource.Drawable.branding__lmtonsrud__tilebottom;
                case "/Icons/FromDesktop/branding/lmtonsrud/tilelogoright.png":
                    return Resource.Drawable.branding__lmtonsrud__tilelogoright;
                case "/Icons/FromDesktop/branding/miletix/logo.png":
                    return Resource.Drawable.branding__miletix__logo;
                case "/Icons/FromDesktop/branding/miletix/tilebottom.png":
                    return Resource.Drawable.branding__miletix__tilebottom;
                case "/Icons/FromDesktop/branding/ixbelia/artworkbottom.png":
                    return Resource.Drawable.branding__ixbelia__artworkbottom;
                case "/Icons/FromDesktop/branding/ixbelia/logo.png":
                    return Resource.Drawable.branding__ixbelia__logo;
                case "/Icons/FromDesktop/branding/cyrino/logo.png":
                    return Resource.Drawable.branding__cyrino__logo;
                case "/Icons/FromDesktop/branding/cyrino/tilelogoright.png":
                    return Resource.Drawable.branding__cyrino__tilelogoright;
                case "/Icons/FromDesktop/branding/norvavia/artworkbottom.png":
                    return Resource.Drawable.branding__norvavia__artworkbottom;
                case "/Icons/FromDesktop/branding/norvavia/logo.png":
                    return Resource.Drawable.branding__norvavia__logo;
                case "/Icons/FromDesktop/branding/norvavia/tilelogoright.png":
                    return Resource.Drawable.branding__norvavia__tilelogoright;
                case "/Icons/FromDesktop/branding/pelvavel/logo.png":
                    return Resource.Drawable.branding__pelvavel__logo;
                case "/Icons/FromDesktop/branding/melvirix/logo.png":
                    return Resource.Drawable.branding__melvirix__logo;
                case "/Icons/FromDesktop/branding/melvirix/tilebottom.png":
                    return Resource.Drawable.branding__melvirix__tilebottom;
                case "/Icons/FromDesktop/branding/talvivan/logo.png":
                    return Resource.Drawable.branding__talvivan__logo;
                case "/Icons/FromDesktop/branding/osgtool/artworkbottom.png":
                    return Resource.Drawable.branding__osgtool__artworkbottom;
                case "/Icons/FromDesktop/branding/osgtool/logo.png":
                    return Resource.Drawable.branding__osgtool__logo;
                case "/Icons/FromDesktop/branding/osgtool/tilebottom.png":
                    return Resource.Drawable.branding__osgtool__tilebottom;
                case "/Icons/FromDesktop/branding/osgtool/tilelogoright.png":
                    return Resource.Drawable.branding__osgtool__tilelogoright;
                case "/Icons/FromDesktop/branding/zennelia/logo.png":
                    return Resource.Drawable.branding__zennelia__logo;
                case "/Icons/FromDesktop/branding/zennelia/tilelogo.png":
                    return Resource.Drawable.branding__zennelia__tilelogo;
                case "/Icons/FromDesktop/branding/velrazo/logo.png":
                    return Resource.Drawable.branding__velrazo__logo;
                case "/Icons/FromDesktop/branding/raptor/logo.png":
                    return Resource.Drawable.branding__raptor__logo;
                case "/Icons/FromDesktop/branding/raptor/sublogo.png":
                    return Resource.Drawable.branding__raptor__sublogo;
                case "/Icons/FromDesktop/branding/raptor/tilebottom.png":
                    return Resource.Drawable.branding__raptor__tilebottom;
                case "/Icons/FromDesktop/branding/raptor/tilelogo.png":
                    return Resource.Drawable.branding__raptor__tilelogo;
                case "/Icons/FromDesktop/branding/raptor/tilelogoright.png":
                    return Resource.Drawable.branding__raptor__tilelogoright;
                case "/Icons/FromDesktop/branding/redline/artworkbottom.png":
                    return Resource.Drawable.branding__redline__artworkbottom;
                case "/Icons/FromDesktop/branding/redline/logo.png":
                    return Resource.Drawable.branding__redline__logo;
                case "/Icons/FromDesktop/branding/redline/tilebottom.png":
                    return Resource.Drawable.branding__redline__tilebottom;
                case "/Icons/FromDesktop/branding/redline/tilelogo.png":
                    return Resource.Drawable.branding__redline__tilelogo;
                case "/Icons/FromDesktop/branding/redline/tilelogoright.png":
                    return Resource.Drawable.branding__redline__tilelogoright;
                case "/Icons/FromDesktop/branding/meltazo/logo.png":
                    return Resource.Drawable.branding__meltazo__logo;
                case "/Icons/FromDesktop/branding/caltelor/artworkbottom.png":
                    return Resource.Drawable.branding__caltelor__artworkbottom;
                case "/Icons/FromDesktop/branding/caltelor/logo.png":
                    return Resource.Drawable.branding__caltelor__logo;
                case "/Icons/FromDesktop/branding/caltelor/tilebottom.png":
                    return Resource.Drawable.branding__caltelor__tilebottom;
                case "/Icons/FromDesktop/branding/caltelor/tilelogo.png":
                    return Resource.Drawable.branding__caltelor__tilelogo;
                case "/Icons/FromDesktop/branding/caltelor/tilelogoright.png":
                    return Resource.Drawable.branding__caltelor__tilelogoright;
                case "/Icons/FromDesktop/branding/eldatix/artworkbottom.png":
                    return Resource.Drawable.branding__eldatix__artworkbottom;
                // The eldatix folder has no logo.png key, so
                // "/Icons/FromDesktop/branding/eldatix/logo.png" is logged as not found and gets
                // the empty picture. Its other files map as usual.
                case "/Icons/FromDesktop/branding/eldatix/tilebottom.png":
                    return Resource.Drawable.branding__eldatix__tilebottom;
                case "/Icons/FromDesktop/branding/eldatix/tilelogo.png":
                    return Resource.Drawable.branding__eldatix__tilelogo;
                case "/Icons/FromDesktop/branding/eldatix/tilelogoright.png":
                    return Resource.Drawable.branding__eldatix__tilelogoright;
                case "/Icons/FromDesktop/branding/valvilia/artworkbottom.png":
                    return Resource.Drawable.branding__valvilia__artworkbottom;
                case "/Icons/FromDesktop/branding/valvilia/logo.png":
                    return Resource.Drawable.branding__valvilia__logo;
                case "/Icons/FromDesktop/branding/valvilia/tilebottom.png":
                    return Resource.Drawable.branding__valvilia__tilebottom;
                case "/Icons/FromDesktop/branding/valvilia/tilelogo.png":
                    return Resource.Drawable.branding__valvilia__tilelogo;
                case "/Icons/FromDesktop/branding/valvilia/tilelogoright.png":
                    return Resource.Drawable.branding__valvilia__tilelogoright;
                case "/Icons/FromDesktop/branding/soltezo/logo.png":
                    return Resource.Drawable.branding__soltezo__logo;
                case "/Icons/FromDesktop/branding/dalnovio/artworkbottom.png":
                    return Resource.Drawable.branding__dalnovio__artworkbottom;
                case "/Icons/FromDesktop/branding/dalnovio/logo.png":
                    return Resource.Drawable.branding__dalnovio__logo;
                case "/Icons/FromDesktop/branding/dalnovio/tilelogo.png":
                    return Resource.Drawable.branding__dalnovio__tilelogo;
                case "/Icons/FromDesktop/branding/dalnovio/tilelogoright.png":
                    return Resource.Drawable.branding__dalnovio__tilelogoright;
                case "/Icons/FromDesktop/branding/tapextension/artworkbottom.png":
                    return Resource.Drawable.branding__tapextension__artworkbottom;
                case "/Icons/FromDesktop/branding/tapextension/logo.png":
                    return Resource.Drawable.branding__tapextension__logo;
                case "/Icons/FromDesktop/branding/tapextension/tilelogoright.png":
                    return Resource.Drawable.branding__tapextension__tilelogoright;
                case "/Icons/FromDesktop/branding/bridazo/artworkbottom.png":
                    return Resource.Drawable.branding__bridazo__artworkbottom;
                case "/Icons/FromDesktop/branding/bridazo/logo.png":
                    return Resource.Drawable.branding__bridazo__logo;
                case "/Icons/FromDesktop/branding/bridazo/tilebottom.png":
                    return Resource.Drawable.branding__bridazo__tilebottom;
                case "/Icons/FromDesktop/branding/bridazo/tilelogoright.png":
                    return Resource.Drawable.branding__bridazo__tilelogoright;
                case "/Icons/FromDesktop/branding/totem/artworkbottom.png":
                    return Resource.Drawable.branding__totem__artworkbottom;
                case "/Icons/FromDesktop/branding/totem/logo.png":
                    return Resource.Drawable.branding__totem__logo;
                case "/Icons/FromDesktop/branding/totem/tilelogo.png":
                    return Resource.Drawable.branding__totem__tilelogo;
                case "/Icons/FromDesktop/branding/totem/tilelogoright.png":
                    return Resource.Drawable.branding__totem__tilelogoright;
                case "/Icons/FromDesktop/branding/jaltalin/logo.png":
                    return Resource.Drawable.branding__jaltalin__logo;
                case "/Icons/FromDesktop/branding/jaltalin/tilelogo.png":
                    return Resource.Drawable.branding__jaltalin__tilelogo;
                case "/Icons/FromDesktop/branding/jaltalin/tilelogoright.png":
                    return Resource.Drawable.branding__jaltalin__tilelogoright;
                case "/Icons/FromDesktop/branding/zalvivia/artworkbottom.png":
                    return Resource.Drawable.branding__zalvivia__artworkbottom;
                case "/Icons/FromDesktop/branding/zalvivia/logo.png":
                    return Resource.Drawable.branding__zalvivia__logo;
                case "/Icons/FromDesktop/branding/zalvivia/tilebottom.png":
                    return Resource.Drawable.branding__zalvivia__tilebottom;
                case "/Icons/FromDesktop/branding/zalvivia/tilelogo.png":
                    return Resource.Drawable.branding__zalvivia__tilelogo;
                case "/Icons/FromDesktop/branding/zalvivia/tilelogoright.png":
                    return Resource.Drawable.branding__zalvivia__tilelogoright;
                case "/Icons/FromDesktop/branding/dalnovel/artworkbottom.png":
                    return Resource.Drawable.branding__dalnovel__artworkbottom;
                case "/Icons/FromDesktop/branding/dalnovel/customlogo.png":
                    return Resource.Drawable.branding__dalnovel__customlogo;
                case "/Icons/FromDesktop/branding/dalnovel/logo.png":
                    return Resource.Drawable.branding__dalnovel__logo;
                case "/Icons/FromDesktop/branding/dalnovel/tilebottom.png":
                    return Resource.Drawable.branding__dalnovel__tilebottom;
                case "/Icons/FromDesktop/branding/dalnovel/tilelogo.png":
                    return Resource.Drawable.branding__dalnovel__tilelogo;
                case "/Icons/FromDesktop/branding/dalnovel/tilelogoright.png":
                    return Resource.Drawable.branding__dalnovel__tilelogoright;
                case "/Icons/FromDesktop/branding/alviria/logo.png":
                    return Resource.Drawable.branding__alviria__logo;
                case "/Icons/FromDesktop/branding/alviria/tilelogo.png":
                    return Resource.Drawable.branding__alviria__tilelogo;
                case "/Icons/FromDesktop/briefcase.png":
                    return Resource.Drawable.briefcase;
                case "/Icons/FromDesktop/briefcaseadd.png":
                    return Resource.Drawable.briefcaseadd;
                case "/Icons/FromDesktop/briefcaseexit.png":
                    return Resource.Drawable.briefcaseexit;
                case "/Icons/FromDesktop/briefcaseopen.png":
                    return Resource.Drawable.briefcaseopen;
                case "/Icons/FromDesktop/briefcasereturn.png":
                    return Resource.Drawable.briefcasereturn;
                case "/Icons/FromDesktop/cancel.png":
                    return Resource.Drawable.cancel;
                case "/Icons/FromDesktop/cancelcurrentassembly.png":
                    return Resource.Drawable.cancelcurrentassembly;
                case "/Icons/FromDesktop/checkmark.png":
                    return Resource.Drawable.checkmark;
                case "/Icons/FromDesktop/closejob.png":
                    return Resource.Drawable.closejob;
                case "/Icons/FromDesktop/closeshoppingcart.png":
                    return Resource.Drawable.closeshoppingcart;
                case "/Icons/FromDesktop/cms_inch_white_icon.png":
                    return Resource.Drawable.cms_inch_white_icon;
                case "/Icons/FromDesktop/cms_metric_blue_icon.png":
                    return Resource.Drawable.cms_metric_blue_icon;
                case "/Icons/FromDesktop/collapsed.png":
                    return Resource.Drawable.collapsed;
                case "/Icons/FromDesktop/collapsed_hq.png":
                    return Resource.Drawable.collapsed_hq;
                case "/Icons/FromDesktop/configurecustomtoolicon.png":
                    return Resource.Drawable.configurecustomtoolicon;
                case "/Icons/FromDesktop/contactlist.png":
                    return Resource.Drawable.contactlist;
                case "/Icons/FromDesktop/copy.png":
                    return Resource.Drawable.copy;
                case "/Icons/FromDesktop/creditcard.png":
                    return Resource.Drawable.creditcard;
                case "/Icons/FromDesktop/customtool.png":
                    return Resource.Drawable.customtool;
                case "/Icons/FromDesktop/defaultartworkimage.png":
                    return Resource.Drawable.defaultartworkimage;
                case "/Icons/FromDesktop/defaultproductimage.png":
                    return Resource.Drawable.defaultproductimage;
                case "/Icons/FromDesktop/defaultuserprofileimage.png":
                    return Resource.Drawable.defaultuserprofileimage;
                case "/Icons/FromDesktop/delete.png":
                    return Resource.Drawable.delete;
                case "/Icons/FromDesktop/deletegray.png":
                    return Resource.Drawable.deletegray;
                case "/Icons/FromDesktop/details.png":
                    return Resource.Drawable.details;
                case "/Icons/FromDesktop/details_white.png":
                    return Resource.Drawable.details_white;
                // down_pressed and down are separate keys that share a prefix. Because the switch
                // compares whole strings, each one returns its own drawable whatever order the
                // cases are in.
                case "/Icons/FromDesktop/down_pressed.png":
                    return Resource.Drawable.down_pressed;
                case "/Icons/FromDesktop/down.png":
                    return Resource.Drawable.down;
                case "/Icons/FromDesktop/download.png":
                    return Resource.Drawable.download;
                case "/Icons/FromDesktop/downloadimage.png":
                    return Resource.Drawable.downloadimage;
                case "/Icons/FromDesktop/downloadmodel.png":
                    return Resource.Drawable.downloadmodel;
                case "/Icons/FromDesktop/edit.png":
                    return Resource.Drawable.edit;
                case "/Icons/FromDesktop/editmachine.png":
                    return Resource.Drawable.editmachine;
                case "/Icons/FromDesktop/editprojectionlength.png":
                    return Resource.Drawable.editprojectionlength;
                case "/Icons/FromDesktop/editprojectionlengthdialog.png":
                    return Resource.Drawable.editprojectionlengthdialog;
                case "/Icons/FromDesktop/editprojectionlengthdialog_offset.png":
                    return Resource.Drawable.editprojectionlengthdialog_offset;
                case "/Icons/FromDesktop/editshoppingcart.png":
                    return Resource.Drawable.editshoppingcart;
                // This key returns the same id as the not-found fallback. SetUrlDrawable still
                // shows it directly for this path. GetImageUrl, though, treats the id as not found
                // and returns null for it.
                case "/Icons/FromDesktop/emptypic.png":
                    return Resource.Drawable.emptypic;
                case "/Icons/FromDesktop/engineeringdrawinggraphics.png":
                    return Resource.Drawable.engineeringdrawinggraphics;
                case "/Icons/FromDesktop/error.png":
                    return Resource.Drawable.error;
                case "/Icons/FromDesktop/excel.png":
                    return Resource.Drawable.excel;
                case "/Icons/FromDesktop/exclamation.png":
                    return Resource.Drawable.exclamation;
                case "/Icons/FromDesktop/expanded.png":
                    return Resource.Drawable.expanded;
                case "/Icons/FromDesktop/expanded_hq.png":
                    return Resource.Drawable.expanded_hq;
                // This key, like treeCollapsed.png and treeExpanded.png further down, contains
                // capital letters. Desktop paths rewritten by SetUrlDrawable are fully
                // lower-cased, so these entries are only reached when a caller passes the
                // "/Icons/FromDesktop/" form with this exact casing.
                case "/Icons/FromDesktop/expanderHorizontal.png":
                    return Resource.Drawable.expanderHorizontal;
                case "/Icons/FromDesktop/expanderVertical.png":
                    return Resource.Drawable.expanderVertical;
                case "/Icons/FromDesktop/exporttofile.png":
                    return Resource.Drawable.exporttofile;
                case "/Icons/FromDesktop/feature_default.png":
                    return Resource.Drawable.feature_default;
                case "/Icons/FromDesktop/featurecustomtool.png":
                    return Resource.Drawable.featurecustomtool;
                case "/Icons/FromDesktop/feedspeed.png":
                    return Resource.Drawable.feedspeed;
                case "/Icons/FromDesktop/feedsspeeds_arrow.png":
                    return Resource.Drawable.feedsspeeds_arrow;
                case "/Icons/FromDesktop/feedsspeeds_top_arrow.png":
                    return Resource.Drawable.feedsspeeds_top_arrow;
                case "/Icons/FromDesktop/filter_active.png":
                    return Resource.Drawable.filter_active;
                case "/Icons/FromDesktop/filter_available.png":
                    return Resource.Drawable.filter_available;
                case "/Icons/FromDesktop/filterdelete.png":
                    return Resource.Drawable.filterdelete;
                case "/Icons/FromDesktop/filtergray.png":
                    return Resource.Drawable.filtergray;
                case "/Icons/FromDesktop/filters_panel_collapsible_arrow_pressed.png":
                    return Resource.Drawable.filters_panel_collapsible_arrow_pressed;
                case "/Icons/FromDesktop/filters_panel_collapsible_arrow.png":
                    return Resource.Drawable.filters_panel_collapsible_arrow;
                case "/Icons/FromDesktop/firstchoiceicon.png":
                    return Resource.Drawable.firstchoiceicon;
                case "/Icons/FromDesktop/greenlight.png":
                    return Resource.Drawable.greenlight;
                case "/Icons/FromDesktop/greentrashcan.png":
                    return Resource.Drawable.greentrashcan;
                case "/Icons/FromDesktop/group.png":
                    return Resource.Drawable.group;
                case "/Icons/FromDesktop/gtmmodel.png":
                    return Resource.Drawable.gtmmodel;
                case "/Icons/FromDesktop/guidanceresources.png":
                    return Resource.Drawable.guidanceresources;
                case "/Icons/FromDesktop/hand.png":
                    return Resource.Drawable.hand;
                case "/Icons/FromDesktop/help.png":
                    return Resource.Drawable.help;
                case "/Icons/FromDesktop/historycart.png":
                    return Resource.Drawable.historycart;
                case "/Icons/FromDesktop/home.png":
                    return Resource.Drawable.home;
                case "/Icons/FromDesktop/image_error.png":
                    return Resource.Drawable.image_error;
                // image_error and image_placeholder are also the entry names that SetUrlDrawable
                // uses in its "res:" error and placeholder paths. The same two drawables therefore
                // serve both the table and the loader.
                case "/Icons/FromDesktop/image_placeholder.png":
                    return Resource.Drawable.image_placeholder;
                case "/Icons/FromDesktop/importtocloud.png":
                    return Resource.Drawable.importtocloud;
                case "/Icons/FromDesktop/inch.png":
                    return Resource.Drawable.inch;
                case "/Icons/FromDesktop/incompleteassembly.png":
                    return Resource.Drawable.incompleteassembly;
                case "/Icons/FromDesktop/industrysolution.png":
                    return Resource.Drawable.industrysolution;
                case "/Icons/FromDesktop/information.png":
                    return Resource.Drawable.information;
                case "/Icons/FromDesktop/inventorysystem.png":
                    return Resource.Drawable.inventorysystem;
                case "/Icons/FromDesktop/inviteuser.png":
                    return Resource.Drawable.inviteuser;
                case "/Icons/FromDesktop/is_invalid.png":
                    return Resource.Drawable.is_invalid;
                case "/Icons/FromDesktop/is_valid.png":
                    return Resource.Drawable.is_valid;
                case "/Icons/FromDesktop/jobinformation.png":
                    return Resource.Drawable.jobinformation;
                case "/Icons/FromDesktop/jobopen.png":
                    return Resource.Drawable.jobopen;
                case "/Icons/FromDesktop/leavegroup.png":
                    return Resource.Drawable.leavegroup;
                case "/Icons/FromDesktop/list.png":
                    return Resource.Drawable.list;
                case "/Icons/FromDesktop/live_chat.png":
                    return Resource.Drawable.live_chat;
                case "/Icons/FromDesktop/loadimage.png":
                    return Resource.Drawable.loadimage;
                case "/Icons/FromDesktop/lwmmodel.png":
                    return Resource.Drawable.lwmmodel;
                case "/Icons/FromDesktop/machineparameters.png":
                    return Resource.Drawable.machineparameters;
                case "/Icons/FromDesktop/mivinorabout.png":
                    return Resource.Drawable.mivinorabout;
                case "/Icons/FromDesktop/rentafenlogo.png":
                    return Resource.Drawable.rentafenlogo;
                case "/Icons/FromDesktop/maketoorder.png":
                    return Resource.Drawable.maketoorder;
                case "/Icons/FromDesktop/mergecart.png":
                    return Resource.Drawable.mergecart;
                case "/Icons/FromDesktop/messagewarning.png":
                    return Resource.Drawable.messagewarning;
                case "/Icons/FromDesktop/metric.png":
                    return Resource.Drawable.metric;
                // The resources subfolder also has a file with this name further down. It maps to
                // a different drawable, resources_melvirixinchunit, so the folder in the path
                // decides which image is shown.
                case "/Icons/FromDesktop/melvirixinchunit.png":
                    return Resource.Drawable.melvirixinchunit;
                case "/Icons/FromDesktop/melvirixmetricunit.png":
                    return Resource.Drawable.melvirixmetricunit;
                case "/Icons/FromDesktop/move.png":
                    return Resource.Drawable.move;
                case "/Icons/FromDesktop/mymachineicon.png":
                    return Resource.Drawable.mymachineicon;
                case "/Icons/FromDesktop/myshop.png":
                    return Resource.Drawable.myshop;
                case "/Icons/FromDesktop/mytools.png":
                    return Resource.Drawable.mytools;
                case "/Icons/FromDesktop/mytools_small.png":
                    return Resource.Drawable.mytools_small;
                case "/Icons/FromDesktop/mytoolsreturn.png":
                    return Resource.Drawable.mytoolsreturn;
                case "/Icons/FromDesktop/mytoolstojob.png":
                    return Resource.Drawable.mytoolstojob;
                case "/Icons/FromDesktop/myworkholdings.png":
                    return Resource.Drawable.myworkholdings;
                case "/Icons/FromDesktop/myworkholdings_small.png":
                    return Resource.Drawable.myworkholdings_small;
                case "/Icons/FromDesktop/myworkholdingsreturn.png":
                    return Resource.Drawable.myworkholdingsreturn;
                case "/Icons/FromDesktop/myworkholdingstojob.png":
                    return Resource.Drawable.myworkholdingstojob;
                case "/Icons/FromDesktop/new_small.png":
                    return Resource.Drawable.new_small;
                case "/Icons/FromDesktop/new.png":
                    // The drawable field is named new_ rather than new, because new is a reserved
                    // word in C# and cannot be a plain field name.
                    return Resource.Drawable.new_;
                case "/Icons/FromDesktop/newfolder.png":
                    return Resource.Drawable.newfolder;
                case "/Icons/FromDesktop/newsevents.png":
                    return Resource.Drawable.newsevents;
                case "/Icons/FromDesktop/newshoppingcart.png":
                    return Resource.Drawable.newshoppingcart;
                case "/Icons/FromDesktop/next.png":
                    return Resource.Drawable.next;
                case "/Icons/FromDesktop/openpicturefolder.png":
                    return Resource.Drawable.openpicturefolder;
                case "/Icons/FromDesktop/padlock.png":
                    return Resource.Drawable.padlock;
                case "/Icons/FromDesktop/pahelp.png":
                    return Resource.Drawable.pahelp;
                case "/Icons/FromDesktop/pdf.png":
                    return Resource.Drawable.pdf;
                case "/Icons/FromDesktop/placeorder.png":
                    return Resource.Drawable.placeorder;
                case "/Icons/FromDesktop/placequote.png":
                    return Resource.Drawable.placequote;
                case "/Icons/FromDesktop/play_icon.png":
                    return Resource.Drawable.play_icon;
                case "/Icons/FromDesktop/plus.png":
                    return Resource.Drawable.plus;
                case "/Icons/FromDesktop/preferredtoolstar.png":
                    return Resource.Drawable.preferredtoolstar;
                case "/Icons/FromDesktop/preferredtoolstar_hq.png":
                    return Resource.Drawable.preferredtoolstar_hq;
                case "/Icons/FromDesktop/proceedtocheckout.png":
                    return Resource.Drawable.proceedtocheckout;
                case "/Icons/FromDesktop/purchasingaccount.png":
                    return Resource.Drawable.purchasingaccount;
                case "/Icons/FromDesktop/quicksearch.png":
                    return Resource.Drawable.quicksearch;
                // The theme folder has its own rankedactiveicon.png, which maps to
                // theme__rankedactiveicon. The two keys differ only by the "theme/" segment and
                // give different drawables.
                case "/Icons/FromDesktop/rankedactiveicon.png":
                    return Resource.Drawable.rankedactiveicon;
                case "/Icons/FromDesktop/recycleempty.png":
                    return Resource.Drawable.recycleempty;
                case "/Icons/FromDesktop/recyclefull.png":
                    return Resource.Drawable.recyclefull;
                case "/Icons/FromDesktop/recyclingbin.png":
                    return Resource.Drawable.recyclingbin;
                case "/Icons/FromDesktop/red_gradient_box.9.png":
                    return Resource.Drawable.red_gradient_box;
                case "/Icons/FromDesktop/redlight.png":
                    return Resource.Drawable.redlight;
                case "/Icons/FromDesktop/refresh.png":
                    return Resource.Drawable.refresh;
                case "/Icons/FromDesktop/remove.png":
                    return Resource.Drawable.remove;
                case "/Icons/FromDesktop/rename.png":
                    return Resource.Drawable.rename;
                case "/Icons/FromDesktop/request_quote.png":
                    return Resource.Drawable.request_quote;
                // In the resources subfolder, the folder name and the file stem are joined by a
                // single underscore, unlike the double underscores used for branding and theme.
                // For example, "resources/checkit.png" gives resources_checkit.
                case "/Icons/FromDesktop/resources/5thaxis_logo_startmenu.png":
                    return Resource.Drawable.resources_5thaxis_logo_startmenu;
                case "/Icons/FromDesktop/resources/cyteto_logo_startmenu.png":
                    return Resource.Drawable.resources_cyteto_logo_startmenu;
                case "/Icons/FromDesktop/resources/allied_logo_startmenu.png":
                    return Resource.Drawable.resources_allied_logo_startmenu;
                case "/Icons/FromDesktop/resources/ata_logo_startmenu.png":
                    return Resource.Drawable.resources_ata_logo_startmenu;
                case "/Icons/FromDesktop/resources/zenlevia_logo_startmenu.png":
                    return Resource.Drawable.resources_zenlevia_logo_startmenu;
                case "/Icons/FromDesktop/resources/checkit.png":
                    return Resource.Drawable.resources_checkit;
                case "/Icons/FromDesktop/resources/selratia_logo_startmenu.png":
                    return Resource.Drawable.resources_selratia_logo_startmenu;
                case "/Icons/FromDesktop/resources/commandtooling_logo_startmenu.png":
                    return Resource.Drawable.resources_commandtooling_logo_startmenu;
                case "/Icons/FromDesktop/resources/customexportpartner.png":
                    return Resource.Drawable.resources_customexportpartner;
                case "/Icons/FromDesktop/resources/garvarix_logo_startmenu.png":
                    return Resource.Drawable.resources_garvarix_logo_startmenu;
                case "/Icons/FromDesktop/resources/selbeno_logo_startmenu.png":
                    return Resource.Drawable.resources_selbeno_logo_startmenu;
                case "/Icons/FromDesktop/resources/destinytool_logo_startmenu.png":
                    return Resource.Drawable.resources_destinytool_logo_startmenu;
                case "/Icons/FromDesktop/resources/zaltelio_logo_startmenu.png":
                    return Resource.Drawable.resources_zaltelio_logo_startmenu;
                case "/Icons/FromDesktop/resources/caltelin_logo_startmenu.png":
                    return Resource.Drawable.resources_caltelin_logo_startmenu;
                case "/Icons/FromDesktop/resources/esprit.png":
                    return Resource.Drawable.resources_esprit;
                case "/Icons/FromDesktop/resources/ews_logo_startmenu.png":
                    return Resource.Drawable.resources_ews_logo_startmenu;
                case "/Icons/FromDesktop/resources/braririo_logo_startmenu.png":
                    return Resource.Drawable.resources_braririo_logo_startmenu;
                case "/Icons/FromDesktop/resources/solriria_logo_startmenu.png":
                    return Resource.Drawable.resources_solriria_logo_startmenu;
                case "/Icons/FromDesktop/resources/briberix_logo_startmenu.png":
                    return Resource.Drawable.resources_briberix_logo_startmenu;
                case "/Icons/FromDesktop/resources/lanmetor_logo_startmenu.png":
                    return Resource.Drawable.resources_lanmetor_logo_startmenu;
                case "/Icons/FromDesktop/resources/draviria_logo_startmenu.png":
                    return Resource.Drawable.resources_draviria_logo_startmenu;
                case "/Icons/FromDesktop/resources/imcotool_logo_startmenu.png":
                    return Resource.Drawable.resources_imcotool_logo_startmenu;
                case "/Icons/FromDesktop/resources/quavarix_logo_startmenu.png":
                    return Resource.Drawable.resources_quavarix_logo_startmenu;
                case "/Icons/FromDesktop/resources/talrodex_logo_startmenu.png":
                    return Resource.Drawable.resources_talrodex_logo_startmenu;
                case "/Icons/FromDesktop/resources/cyvinor_logo_startmenu.png":
                    return Resource.Drawable.resources_cyvinor_logo_startmenu;
                case "/Icons/FromDesktop/resources/kmt_logo_startmenu.png":
                    return Resource.Drawable.resources_kmt_logo_startmenu;
                case "/Icons/FromDesktop/resources/melrodex_logo_startmenu.png":
                    return Resource.Drawable.resources_melrodex_logo_startmenu;
                case "/Icons/FromDesktop/resources/jalrovik_logo_startmenu.png":
                    return Resource.Drawable.resources_jalrovik_logo_startmenu;
                case "/Icons/FromDesktop/resources/lmtonsrud_logo_startmenu.png":
                    return Resource.Drawable.resources_lmtonsrud_logo_startmenu;
                case "/Icons/FromDesktop/resources/ixbelia_logo_startmenu.png":
                    return Resource.Drawable.resources_ixbelia_logo_startmenu;
                case "/Icons/FromDesktop/resources/cyrino_logo_startmenu.png":
                    return Resource.Drawable.resources_cyrino_logo_startmenu;
                case "/Icons/FromDesktop/resources/mastercam.png":
                    return Resource.Drawable.resources_mastercam;
                case "/Icons/FromDesktop/resources/norvavia_logo_startmenu.png":
                    return Resource.Drawable.resources_norvavia_logo_startmenu;
                case "/Icons/FromDesktop/resources/pelvavel_logo_startmenu.png":
                    return Resource.Drawable.resources_pelvavel_logo_startmenu;
                case "/Icons/FromDesktop/resources/melvirix_logo_startmenu.png":
                    return Resource.Drawable.resources_melvirix_logo_startmenu;
                case "/Icons/FromDesktop/resources/melvirixinchunit.png":
                    return Resource.Drawable.resources_melvirixinchunit;
                case "/Icons/FromDesktop/resources/melvirixmetricunit.png":
                    return Resource.Drawable.resources_melvirixmetricunit;
                case "/Icons/FromDesktop/resources/ncsimul.png":
                    return Resource.Drawable.resources_ncsimul;
                case "/Icons/FromDesktop/resources/talvivantool_logo_startmenu.png":
                    return Resource.Drawable.resources_talvivantool_logo_startmenu;
                case "/Icons/FromDesktop/resources/novooptimize.png":
                    return Resource.Drawable.resources_novooptimize;
                case "/Icons/FromDesktop/resources/osgtool_logo_startmenu.png":
                    return Resource.Drawable.resources_osgtool_logo_startmenu;
                case "/Icons/FromDesktop/resources/zennelia_logo_startmenu.png":
                    return Resource.Drawable.resources_zennelia_logo_startmenu;
                case "/Icons/FromDesktop/resources/velrazo_logo_startmenu.png":
                    return Resource.Drawable.resources_velrazo_logo_startmenu;
                case "/Icons/FromDesktop/resources/raptor_logo_startmenu.png":
                    return Resource.Drawable.resources_raptor_logo_startmenu;
                case "/Icons/FromDesktop/resources/redline_logo_startmenu.png":
                    return Resource.Drawable.resources_redline_logo_startmenu;
                case "/Icons/FromDesktop/resources/meltazo_logo_startmenu.png":
                    return Resource.Drawable.resources_meltazo_logo_startmenu;
                case "/Icons/FromDesktop/resources/caltelor_logo_startmenu.png":
                    return Resource.Drawable.resources_caltelor_logo_startmenu;
                case "/Icons/FromDesktop/resources/eldatix_logo_startmenu.png":
                    return Resource.Drawable.resources_eldatix_logo_startmenu;
                case "/Icons/FromDesktop/resources/solidworks.png":
                    return Resource.Drawable.resources_solidworks;
                case "/Icons/FromDesktop/resources/soltezo_logo_startmenu.png":
                    return Resource.Drawable.resources_soltezo_logo_startmenu;
                case "/Icons/FromDesktop/resources/systeminsights.png":
                    return Resource.Drawable.resources_systeminsights;
                case "/Icons/FromDesktop/resources/dalnovio_logo_startmenu.png":
                    return Resource.Drawable.resources_dalnovio_logo_startmenu;
                case "/Icons/FromDesktop/resources/tap_logo_startmenu.png":
                    return Resource.Drawable.resources_tap_logo_startmenu;
                case "/Icons/FromDesktop/resources/tdmsystems.png":
                    return Resource.Drawable.resources_tdmsystems;
                case "/Icons/FromDesktop/resources/bridazo_logo_startmenu.png":
                    return Resource.Drawable.resources_bridazo_logo_startmenu;
                case "/Icons/FromDesktop/resources/toolboss.png":
                    return Resource.Drawable.resources_toolboss;
                case "/Icons/FromDesktop/resources/toolmanufacturer.png":
                    return Resource.Drawable.resources_toolmanufacturer;
                case "/Icons/FromDesktop/resources/topsolid.png":
                    return Resource.Drawable.resources_topsolid;
                case "/Icons/FromDesktop/resources/totem_logo_startmenu.png":
                    return Resource.Drawable.resources_totem_logo_startmenu;
                case "/Icons/FromDesktop/resources/jaltalininchunit.png":
                    return Resource.Drawable.resources_jaltalininchunit;
                case "/Icons/FromDesktop/resources/jaltalinmetricunit.png":
                    return Resource.Drawable.resources_jaltalinmetricunit;
                case "/Icons/FromDesktop/resources/vericut_cgtech.png":
                    return Resource.Drawable.resources_vericut_cgtech;
                case "/Icons/FromDesktop/resources/zalvivia_logo_startmenu.png":
                    return Resource.Drawable.resources_zalvivia_logo_startmenu;
                case "/Icons/FromDesktop/resources/dalnovel_logo_startmenu.png":
                    return Resource.Drawable.resources_dalnovel_logo_startmenu;
                case "/Icons/FromDesktop/resources/lanrinor_rgb.png":
                    return Resource.Drawable.resources_lanrinor_rgb;
                case "/Icons/FromDesktop/resources/alviria_logo_startmenu.png":
                    return Resource.Drawable.resources_alviria_logo_startmenu;
                case "/Icons/FromDesktop/resources/zoller.png":
                    return Resource.Drawable.resources_zoller;
                case "/Icons/FromDesktop/rotate.png":
                    return Resource.Drawable.rotate;
                case "/Icons/FromDesktop/save.png":
                    return Resource.Drawable.save;
                case "/Icons/FromDesktop/search.png":
                    return Resource.Drawable.search;
                case "/Icons/FromDesktop/searchbyproduct.png":
                    return Resource.Drawable.searchbyproduct;
                case "/Icons/FromDesktop/searchgray.png":
                    return Resource.Drawable.searchgray;
                case "/Icons/FromDesktop/searchwithgenius.png":
                    return Resource.Drawable.searchwithgenius;
                case "/Icons/FromDesktop/sendcart.png":
                    return Resource.Drawable.sendcart;
                case "/Icons/FromDesktop/sendjob.png":
                    return Resource.Drawable.sendjob;
                case "/Icons/FromDesktop/sendjobbriefcase.png":
                    return Resource.Drawable.sendjobbriefcase;
                case "/Icons/FromDesktop/sendmachine.png":
                    return Resource.Drawable.sendmachine;
                case "/Icons/FromDesktop/sendpdf.png":
                    return Resource.Drawable.sendpdf;
                case "/Icons/FromDesktop/sharedok.png":
                    return Resource.Drawable.sharedok;
                case "/Icons/FromDesktop/shipping_account.png":
                    return Resource.Drawable.shipping_account;
                case "/Icons/FromDesktop/shippingaccountreturn.png":
                    return Resource.Drawable.shippingaccountreturn;
                case "/Icons/FromDesktop/shoppingcart.png":
                    return Resource.Drawable.shoppingcart;
                case "/Icons/FromDesktop/shoppingcartadd.png":
                    return Resource.Drawable.shoppingcartadd;
                case "/Icons/FromDesktop/shoppingcartreturn.png":
                    return Resource.Drawable.shoppingcartreturn;
                case "/Icons/FromDesktop/shoppingcartreview.png":
                    return Resource.Drawable.shoppingcartreview;
                case "/Icons/FromDesktop/sign_out.png":
                    return Resource.Drawable.sign_out;
                case "/Icons/FromDesktop/split.png":
                    return Resource.Drawable.split;
                case "/Icons/FromDesktop/startnewjob.png":
                    return Resource.Drawable.startnewjob;
                case "/Icons/FromDesktop/syncmytools.png":
                    return Resource.Drawable.syncmytools;
                case "/Icons/FromDesktop/technicalinformationsmall.png":
                    return Resource.Drawable.technicalinformationsmall;
                case "/Icons/FromDesktop/theme/bluebackview.png":
                    // The theme icons below all return fixed numeric ids instead of
                    // Resource.Drawable fields.
                    return Resource.Drawable.theme__bluebackview;
                // Theme paths use the same double-underscore joining as branding paths, so
                // "theme/bluebottomview.png" under FromDesktop gives theme__bluebottomview.
                case "/Icons/FromDesktop/theme/bluebottomview.png":
                    return Resource.Drawable.theme__bluebottomview;
                case "/Icons/FromDesktop/theme/bluefrontview.png":
                    return Resource.Drawable.theme__bluefrontview;
                case "/Icons/FromDesktop/theme/bluegtmmodel.png":
                    return Resource.Drawable.theme__bluegtmmodel;
                case "/Icons/FromDesktop/theme/blueleftview.png":
                    return Resource.Drawable.theme__blueleftview;
                case "/Icons/FromDesktop/theme/bluelwmmodel.png":
                    return Resource.Drawable.theme__bluelwmmodel;
                case "/Icons/FromDesktop/theme/bluemove.png":
                    return Resource.Drawable.theme__bluemove;
                case "/Icons/FromDesktop/theme/blueperspectiveview.png":
                    return Resource.Drawable.theme__blueperspectiveview;
                case "/Icons/FromDesktop/theme/bluerightview.png":
                    return Resource.Drawable.theme__bluerightview;
                case "/Icons/FromDesktop/theme/bluerotate.png":
                    return Resource.Drawable.theme__bluerotate;
                case "/Icons/FromDesktop/theme/bluetopview.png":
                    return Resource.Drawable.theme__bluetopview;
                case "/Icons/FromDesktop/theme/blueview.png":
                    return Resource.Drawable.theme__blueview;
                case "/Icons/FromDesktop/theme/bluezoomplus.png":
                    return Resource.Drawable.theme__bluezoomplus;
                case "/Icons/FromDesktop/theme/copyblue.png":
                    return Resource.Drawable.theme__copyblue;
                case "/Icons/FromDesktop/theme/deleteblue.png":
                    return Resource.Drawable.theme__deleteblue;
                case "/Icons/FromDesktop/theme/jobaddblue.png":
                    return Resource.Drawable.theme__jobaddblue;
                case "/Icons/FromDesktop/theme/jobexitblue.png":
                    return Resource.Drawable.theme__jobexitblue;
                case "/Icons/FromDesktop/theme/openfolderblue.png":
                    return Resource.Drawable.theme__openfolderblue;
                case "/Icons/FromDesktop/theme/rankedactiveicon.png":
                    return Resource.Drawable.theme__rankedactiveicon;
                case "/Icons/FromDesktop/theme/refreshblue.png":
                    return Resource.Drawable.theme__refreshblue;
                case "/Icons/FromDesktop/theme/sendblue.png":
                    return Resource.Drawable.theme__sendblue;
                case "/Icons/FromDesktop/theme/taskmenubaraddtojobassembly.png":
                    return Resource.Drawable.theme__taskmenubaraddtojobassembly;
                case "/Icons/FromDesktop/theme/taskmenubarcancelassembly.png":
                    return Resource.Drawable.theme__taskmenubarcancelassembly;
                case "/Icons/FromDesktop/theme/taskmenubarchat.png":
                    return Resource.Drawable.theme__taskmenubarchat;
                case "/Icons/FromDesktop/theme/taskmenubarhelp.png":
                    return Resource.Drawable.theme__taskmenubarhelp;
                case "/Icons/FromDesktop/theme/taskmenubarhome.png":
                    return Resource.Drawable.theme__taskmenubarhome;
                case "/Icons/FromDesktop/theme/taskmenubarindustrysolution.png":
                    return Resource.Drawable.theme__taskmenubarindustrysolution;
                case "/Icons/FromDesktop/theme/taskmenubarjob.png":
                    return Resource.Drawable.theme__taskmenubarjob;
                case "/Icons/FromDesktop/theme/taskmenubarjobexit.png":
                    return Resource.Drawable.theme__taskmenubarjobexit;
                case "/Icons/FromDesktop/theme/taskmenubarjobreturn.png":
                    return Resource.Drawable.theme__taskmenubarjobreturn;
                case "/Icons/FromDesktop/theme/taskmenubarmyshop.png":
                    return Resource.Drawable.theme__taskmenubarmyshop;
                case "/Icons/FromDesktop/theme/taskmenubarquicksearch.png":
                    return Resource.Drawable.theme__taskmenubarquicksearch;
                case "/Icons/FromDesktop/theme/taskmenubarreturntojob.png":
                    return Resource.Drawable.theme__taskmenubarreturntojob;
                case "/Icons/FromDesktop/theme/taskmenubarreturntomytools.png":
                    return Resource.Drawable.theme__taskmenubarreturntomytools;
                case "/Icons/FromDesktop/theme/taskmenubarreturntomyworkholdings.png":
                    return Resource.Drawable.theme__taskmenubarreturntomyworkholdings;
                case "/Icons/FromDesktop/theme/taskmenubarsearch.png":
                    return Resource.Drawable.theme__taskmenubarsearch;
                case "/Icons/FromDesktop/theme/taskmenubarsearchbyproduct.png":
                    return Resource.Drawable.theme__taskmenubarsearchbyproduct;
                case "/Icons/FromDesktop/theme/taskmenubarsearchwithgenius.png":
                    return Resource.Drawable.theme__taskmenubarsearchwithgenius;
                case "/Icons/FromDesktop/theme/taskmenubarshoppingcart.png":
                    return Resource.Drawable.theme__taskmenubarshoppingcart;
                case "/Icons/FromDesktop/theme/taskmenubarshoppingcartreturn.png":
                    return Resource.Drawable.theme__taskmenubarshoppingcartreturn;
                case "/Icons/FromDesktop/theme/taskmenubarsupport.png":
                    return Resource.Drawable.theme__taskmenubarsupport;
                case "/Icons/FromDesktop/theme/taskmenubartips.png":
                    return Resource.Drawable.theme__taskmenubartips;
                case "/Icons/FromDesktop/theme/taskmenubartoolassembly.png":
                    return Resource.Drawable.theme__taskmenubartoolassembly;
                case "/Icons/FromDesktop/theme/taskmenubarvideo.png":
                    return Resource.Drawable.theme__taskmenubarvideo;
                case "/Icons/FromDesktop/theme/tilesactiveicon.png":
                    return Resource.Drawable.theme__tilesactiveicon;
                case "/Icons/FromDesktop/theme/whitefrontview.png":
                    return Resource.Drawable.theme__whitefrontview;
                case "/Icons/FromDesktop/theme/whitegtmmodel.png":
                    return Resource.Drawable.theme__whitegtmmodel;
                case "/Icons/FromDesktop/theme/whitelwmmodel.png":
                    return Resource.Drawable.theme__whitelwmmodel;
                case "/Icons/FromDesktop/theme/whitemove.png":
                    return Resource.Drawable.theme__whitemove;
                case "/Icons/FromDesktop/theme/whiteperspectiveview.png":
                    return Resource.Drawable.theme__whiteperspectiveview;
                case "/Icons/FromDesktop/theme/whiterankedactiveicon.png":
                    return Resource.Drawable.theme__whiterankedactiveicon;
                case "/Icons/FromDesktop/theme/whiterotate.png":
                    return Resource.Drawable.theme__whiterotate;
                case "/Icons/FromDesktop/theme/whitetilesactiveicon.png":
                    return Resource.Drawable.theme__whitetilesactiveicon;
                case "/Icons/FromDesktop/theme/whitezoomplus.png":
                    return Resource.Drawable.theme__whitezoomplus;
                case "/Icons/FromDesktop/theme/zoomtofitwhite.png":
                    return Resource.Drawable.theme__zoomtofitwhite;
                // This top-level tilesactiveicon.png is separate from theme/tilesactiveicon.png
                // and theme/whitetilesactiveicon.png above. Each of the three maps to its own
                // drawable.
                case "/Icons/FromDesktop/tilesactiveicon.png":
                    return Resource.Drawable.tilesactiveicon;
                case "/Icons/FromDesktop/tips.png":
                    return Resource.Drawable.tips;
                case "/Icons/FromDesktop/tooladvisor.png":
                    return Resource.Drawable.tooladvisor;
                case "/Icons/FromDesktop/toolcopy.png":
                    return Resource.Drawable.toolcopy;
                case "/Icons/FromDesktop/toollist.png":
                    return Resource.Drawable.toollist;
                case "/Icons/FromDesktop/toolmanufacturer.png":
                    return Resource.Drawable.toolmanufacturer;
                case "/Icons/FromDesktop/toolopen.png":
                    return Resource.Drawable.toolopen;
                case "/Icons/FromDesktop/toolreport.png":
                    return Resource.Drawable.toolreport;
                case "/Icons/FromDesktop/tools.png":
                    return Resource.Drawable.tools;
                case "/Icons/FromDesktop/toolselectorlogo.png":
                    return Resource.Drawable.toolselectorlogo;
                case "/Icons/FromDesktop/treeCollapsed.png":
                    return Resource.Drawable.treeCollapsed;
                case "/Icons/FromDesktop/treeExpanded.png":
                    return Resource.Drawable.treeExpanded;
                // These top-level unit icons also exist under resources/. There they map to
                // resources_jaltalininchunit and resources_jaltalinmetricunit instead of these
                // drawables.
                case "/Icons/FromDesktop/jaltalininchunit.png":
                    return Resource.Drawable.jaltalininchunit;
                case "/Icons/FromDesktop/jaltalinmetricunit.png":
                    return Resource.Drawable.jaltalinmetricunit;
                case "/Icons/FromDesktop/up_pressed.png":
                    return Resource.Drawable.up_pressed;
                case "/Icons/FromDesktop/up.png":
                    return Resource.Drawable.up;
                case "/Icons/FromDesktop/updateavailable.png":
                    return Resource.Drawable.updateavailable;
                case "/Icons/FromDesktop/user.png":
                    return Resource.Drawable.user;
                case "/Icons/FromDesktop/userlogout.png":
                    return Resource.Drawable.userlogout;
                case "/Icons/FromDesktop/userpreferences.png":
                    return Resource.Drawable.userpreferences;
                case "/Icons/FromDesktop/usersettings.png":
                    return Resource.Drawable.usersettings;
                case "/Icons/FromDesktop/viewtoolpackage.png":
                    return Resource.Drawable.viewtoolpackage;
                case "/Icons/FromDesktop/warning_circle.png":
                    return Resource.Drawable.warning_circle;
                case "/Icons/FromDesktop/warning.png":
                    return Resource.Drawable.warning;
                case "/Icons/FromDesktop/warningred.png":
                    return Resource.Drawable.warningred;
                case "/Icons/FromDesktop/youtubelogo.png":
                    return Resource.Drawable.youtubelogo;
                case "/Icons/FromDesktop/zoomplus.png":
                    return Resource.Drawable.zoomplus;
                case "/Icons/FromDesktop/zoomtofit.png":
                    return Resource.Drawable.zoomtofit;
                // These last entries are not under FromDesktop. They map other icon folders onto
                // drawables that are already used above.
                case "/Icons/Jobs/EngineeringDrawingGraphics.png":
                    // This key keeps capital letters and sits outside FromDesktop, so it only
                    // matches a caller that passes it in exactly this form. It maps to the same
                    // drawable as "/Icons/FromDesktop/engineeringdrawinggraphics.png", so both
                    // paths show one image.
                    return Resource.Drawable.engineeringdrawinggraphics;
                case "/Icons/Artwork/DefaultProductImage.png":
                    return Resource.Drawable.defaultproductimage;
                case "/Icons/FilterActive.png":
                    // FilterActive.png and FilterAvailable.png sit directly under /Icons/. They
                    // reuse the filter_active and filter_available drawables of the matching
                    // FromDesktop entries.
                    return Resource.Drawable.filter_active;
                case "/Icons/FilterAvailable.png":
                    return Resource.Drawable.filter_available;
            }

            // The log line is the only sign of a missing mapping. The caller still gets a valid
            // drawable.
            Log.Error("not found: " + image);
            // Callers compare against this value to detect "not found". A real request for
            // "emptypic.png" returns the same id and cannot be told apart.
            return Resource.Drawable.emptypic;
        }

        /// <summary>
        /// This must be called before any icon lookup: it stores the context that SetUrlDrawable
        /// uses to load drawables. It also sets up the image loader with its HTTP client.
        /// </summary>
        public static void Initialize(Android.Content.Context ctx)
        {
            // The context is stored before the loader is built. Calling Initialize again replaces
            // the context and also rebuilds the loader, so every side effect of
            // InitializeFFImageLoading, its event subscription included, repeats on each call.
            _androidContext = ctx;
            // The loader setup needs no context. It builds the HTTP client, applies the proxy from
            // Setup, replays any stored session id and hooks the session event.
            InitializeFFImageLoading();
        }

        /// <summary>
        /// Turns a path into an address for the loader. Bundled icons become "res:&lt;entry
        /// name&gt;". Absolute addresses pass through unchanged. Anything else is made relative to
        /// the service's File.svc endpoint. The result is null for blank input or an unknown icon.
        /// </summary>
        private static string GetImageUrl(string image)
        {
            // Null, empty and whitespace-only input all return null here, and the view receives
            // that null as its ImageUrl.
            if (string.IsNullOrWhiteSpace(image))
                return null;

            // A value starting with "/Icons/" is resolved locally and is never turned into a
            // service address, even when the table has no entry for it.
            if (image.StartsWith("/Icons/"))
            {
                // For an unknown path, ConvertToResourceId writes its "not found" log line before
                // returning the empty-picture id. An unknown icon therefore produces both a log
                // line and a null result here.
                var drawableId = ConvertToResourceId(image);
                // The empty-picture id is the not-found sentinel. An unknown icon gives null, so
                // the view shows its placeholder and not the empty picture.
                if (drawableId != Resource.Drawable.emptypic)
                {
                    // The loader resolves "res:" by entry name, so the numeric id is turned back
                    // into its name here.
                    string resource = MainActivity.Instance.ApplicationContext.Resources.GetResourceEntryName(drawableId);
                    // For example, "/Icons/FromDesktop/arrow.png" gives Resource.Drawable.arrow,
                    // whose entry name is "arrow", so the result is "res:arrow". This matches the
                    // "res:" form of the placeholder and error paths in SetUrlDrawable. The lookup
                    // goes through MainActivity.Instance, so that instance must exist when this
                    // runs.
                    return "res:" + resource;
                }

                return null;
            }

            // Any value starting with "http", including "https", is treated as a full address.
            if (image.StartsWith("http"))
                return image;

            // Example: "products/123.png" becomes "<service url>/File.svc/products/123.png". No
            // slash is added or removed, so a leading slash in the input gives a double slash.
            image = ServiceWrapper.MiviNorServiceUrl + "/File.svc/" + image;
            // ServiceWrapper.MiviNorServiceUrl is read at call time. A later change to it affects
            // only later calls, not addresses already assigned to views.
            return image;
        }

        /// <summary>
        /// Remote images are requested with the current session as a default header on the loader's
        /// client, so every later image request carries it.
        /// </summary>
        private static void UpdateSessionToken(string sessionId)
        {
            // The id is stored before the client is touched. A later InitializeFFImageLoading call
            // can then replay it onto a new HttpClient, even if the header update below throws.
            _sessionId = sessionId;
            // The old value is removed first. Add on request headers appends instead of replacing,
            // so without this step the header would collect one value per session change.
            FFImageLoading.ImageService.Instance.Config.HttpClient.DefaultRequestHeaders.Remove("MiviNorSessionToken");
            // The header goes onto the HttpClient that InitializeFFImageLoading passed in through
            // its Configuration. After UpdateProxy swaps in a new client, the replay of _sessionId
            // there puts the header on that new client.
            FFImageLoading.ImageService.Instance.Config.HttpClient.DefaultRequestHeaders.Add("MiviNorSessionToken", sessionId);
        }

        /// <summary>
        /// Sets up the loader with a new HttpClient, so that session headers can be added to that
        /// client later. It also turns off fade-in for both fresh and cached images.
        /// </summary>
        private static void InitializeFFImageLoading()
        {
            // Each call makes a new handler and client, and the field now points at the new
            // handler. The handler must exist before UpdateFFLoadingProxy runs, because that
            // method returns early while the field is null.
            _httpClientHandler = new HttpClientHandler();
            // The client is built on this handler. UpdateFFLoadingProxy writes the proxy settings
            // onto the same handler a few lines below, so the handler, not the client, carries the
            // proxy.
            HttpClient httpClient = new HttpClient(_httpClientHandler);
            // MaxMemoryCacheSize is 1024 * 8000 = 8,192,000 bytes, which is about 7.8 MiB.
            ImageService.Instance.Initialize(new Configuration
            {
                HttpClient = httpClient,
                MaxMemoryCacheSize = 1024 * 8000,
                FadeAnimationForCachedImages = false,
                FadeAnimationEnabled = false
            });

            // The proxy step only changes the stored handler and returns early while the handler
            // is null. The HttpClient created above is built with it.
            UpdateFFLoadingProxy();

            // On the first call _sessionId is still null, because only UpdateSessionToken writes
            // it. The step is then skipped, and the subscription below supplies the header once a
            // session event arrives. On later calls, such as through UpdateProxy, the stored id is
            // copied onto the new client.
            if (_sessionId != null)
                UpdateSessionToken(_sessionId);

            // The subscription keeps the session header current after initialization. Every call
            // to this method adds another handler.
            EventAggregator.Hub.Subscribe<SessionChangedEvent>(x => UpdateSessionToken(x.SessionId));
        }

        /// <summary>
        /// Applies proxy settings by running the whole loader setup again, which also replaces the
        /// HTTP client.
        /// </summary>
        public static void UpdateProxy()
        {
            // Rebuilding creates a new handler and client, applies the proxy from Setup again and
            // replays the stored session id. Each call also adds one more SessionChangedEvent
            // subscription. After Initialize and two UpdateProxy calls, a session change runs
            // UpdateSessionToken three times. Each run removes the header before adding it, so the
            // header still ends with one value.
            InitializeFFImageLoading();
        }

        /// <summary>
        /// Resolves a special folder to its path, then saves the bitmap there as a PNG. Returns the
        /// path actually written.
        /// </summary>
        public static string SaveBitmap(Android.Graphics.Bitmap image, string fileName, Environment.SpecialFolder folder, bool generateUniqueName = true)
        {
            // Environment is System.Environment through the alias at the top, not
            // Android.OS.Environment, so the folder is resolved by the .NET GetFolderPath. If that
            // returns an empty string, Path.Combine in the overload below yields just the file
            // name.
            var filePath = Environment.GetFolderPath(folder);
            return SaveBitmap(image, fileName, filePath, generateUniqueName);
        }

        /// <summary>
        /// Saves the bitmap as a PNG file. Returns the full path used, which can differ from
        /// filePath + fileName when a unique name is generated.
        /// </summary>
        public static string SaveBitmap(Android.Graphics.Bitmap image, string fileName, string filePath, bool generateUniqueName = true)
        {
            // Path.Combine returns fileName alone when it is a rooted path, so a rooted fileName
            // ignores filePath. Otherwise it joins the two with a separator. For example, filePath
            // "/data/x" and fileName "a.png" give "/data/x/a.png".
            var fullFilePath = System.IO.Path.Combine(filePath, fileName);
            // With generateUniqueName false, an existing file of the same name is overwritten,
            // because FileMode.Create truncates it.
            if (generateUniqueName)
                fullFilePath = Utils.BuildUniqueFileName(fullFilePath);

            // FileMode.Create creates the file or truncates an existing one, but the folder must
            // already exist. A missing folder makes the FileStream constructor throw, and nothing
            // here catches it. The using block closes the stream even if Compress throws.
            using (var stream = new FileStream(fullFilePath, FileMode.Create))
            {
                // PNG is lossless, so the quality value of 100 has no effect on the output.
                image.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, stream);
            }

            // The returned path is the one actually written. When a unique name was generated,
            // this value is the only way for the caller to find the file again.
            return fullFilePath;
        }

        /// <summary>
        /// Draws a filled arrowhead of 25 x 30 pixels on a transparent background. A null color
        /// means black. Y grows downward, so the "top" arrow has its tip at the bottom edge.
        /// </summary>
        public static Android.Graphics.Bitmap GetArrow(bool topArrow, Android.Graphics.Color? color)
        {
            // The path uses bitmap pixel coordinates, with (0, 0) at the top left of the 25 x 30
            // bitmap created below.
            Android.Graphics.Path p = new Android.Graphics.Path();
            if (topArrow)
            {
                // The tip is at (12.5, 30) and the notch at (12.5, 12.5). The outer corners sit at
                // x = 1 and x = 24, which leaves a 1-pixel margin for the 2-pixel stroke.
                p.MoveTo(1, 1);
                // Each arrow has four points: two outer corners, the tip and an inner notch. The
                // filled shape is therefore a dart with a cut-in back edge, not a plain triangle.
                p.LineTo(12.5f, 30);
                p.LineTo(24.0f, 1);
                // The notch pulls the back edge inward. At the sides the shape starts at y = 1,
                // but along the center line it only covers y = 12.5 to 30.
                p.LineTo(12.5f, 12.5f);
                // Close adds the last edge back to (1, 1), so the outline is complete for both the
                // fill and the stroke.
                p.Close();
            }
            else
            {
                // This is the mirror shape: the tip is at (12.5, 1) and the notch at (12.5, 18.5),
                // which is 30 - 11.5 to match the top arrow's depth.
                p.MoveTo(1, 30);
                // The bottom arrow maps every y value to 31 - y: 30 becomes 1, 1 becomes 30, and
                // 12.5 becomes 18.5. The x values stay the same.
                p.LineTo(12.5f, 1);
                p.LineTo(24.0f, 30);
                p.LineTo(12.5f, 18.5f);
                p.Close();
            }

            // Argb8888 keeps the alpha channel, which the transparent background needs.
            Android.Graphics.Bitmap bitmap = Android.Graphics.Bitmap.CreateBitmap(25, 30, Android.Graphics.Bitmap.Config.Argb8888)
                ;
            // The canvas draws straight into this bitmap, so the path drawn below changes the
            // pixels of the bitmap that is returned.
            Android.Graphics.Canvas canvas = new Android.Graphics.Canvas(bitmap);
            // With DstOver, transparent is placed under any existing pixels. The new bitmap is
            // already clear, so it stays fully transparent.
            canvas.DrawColor(Android.Graphics.Color.Transparent, Android.Graphics.PorterDuff.Mode.DstOver);

            // A null color falls back to opaque black through the ?? operator. AntiAlias smooths
            // the sloped edges, so edge pixels are partly transparent instead of hard steps.
            Android.Graphics.Paint paint = new Android.Graphics.Paint
            {
                Color = color ?? Android.Graphics.Color.Black,
                StrokeWidth = 2,
                AntiAlias = true
            };
            // The shape is filled and also stroked, so its edges grow by half the stroke width (1
            // pixel).
            paint.SetStyle(Paint.Style.FillAndStroke);
            // The shape is drawn once and the canvas is not kept. The caller owns the returned
            // bitmap.
            canvas.DrawPath(p, paint);
            return bitmap;
        }

        /// <summary>
        /// Accepts the formats Android's Color.ParseColor takes, such as "#RRGGBB" or "#AARRGGBB".
        /// An unknown string throws instead of returning a default.
        /// </summary>
        public static Android.Graphics.Color ParseColor(string color)
        {
            // The full type name is needed because the alias at the top makes plain Color mean
            // System.Drawing.Color. Android also accepts some color names, such as "red", and any
            // string it does not accept throws.
            return Android.Graphics.Color.ParseColor(color);
        }

        /// <summary>
        /// Copies the proxy from Setup onto the stored handler. An empty address turns the proxy
        /// off. Any error is logged and swallowed, so a proxy problem never stops image loading
        /// from starting.
        /// </summary>
        private static void UpdateFFLoadingProxy()
        {
            // The try covers both reading Setup and building the proxy. A failure in either leaves
            // the handler with the proxy settings it already had, which for a newly built handler
            // are its defaults.
            try
            {
                // InitializeFFImageLoading, the caller here, sets the handler just before this
                // call, so on that path the field is not null.
                if (_httpClientHandler == null)
                    return;

                string proxyAddress;
                int port;

                // Setup.GetProxy fills both values. The port is only used when the address is not
                // empty.
                Setup.GetProxy(out proxyAddress, out port);

                // IsNullOrEmpty does not count a whitespace-only address as empty, so such a value
                // goes on to WebProxy. If WebProxy throws for it, the catch below logs the
                // exception and the handler keeps its previous settings.
                if (!String.IsNullOrEmpty(proxyAddress))
                {
                    // The proxy uses the default credentials of the process, so no user name or
                    // password is set here.
                    _httpClientHandler.Proxy = new WebProxy(proxyAddress, port) { UseDefaultCredentials = true };
                    // UseProxy is set together with Proxy so that the handler routes its requests
                    // through the proxy just assigned.
                    _httpClientHandler.UseProxy = true;
                }
                else
                {
                    // With no address, Proxy and UseProxy are both reset, so requests go out
                    // without a proxy.
                    _httpClientHandler.Proxy = null;
                    _httpClientHandler.UseProxy = false;
                }
            }
            catch (Exception ex)
            {
                // The exception object is passed as the format argument, so the log line contains
                // its text. The method then returns normally, and InitializeFFImageLoading goes on
                // to the session replay and the subscription.
                Log.Error("Error setting proxy {0}", ex);
            }
        }
    }
}
