// Stands in for the hit parameter types of the GoogleAnalyticsTracker.Core library (Measurement
// Protocol hits), which no served package gives to a net10.0 library.
namespace GoogleAnalyticsTracker.Core.TrackerParameters.Interface
{
}

namespace GoogleAnalyticsTracker.Core.TrackerParameters
{
    using System.Collections.Generic;

    public enum SessionControl
    {
        Start,
        End
    }

    /// <summary>
    /// Fields shared by every hit; ToQuery writes the set ones as Measurement Protocol pairs.
    /// </summary>
    public abstract class GeneralParameters
    {
        protected abstract string HitType { get; }
        public string CacheBuster { get; set; }
        public string UserId { get; set; }
        public string UserLanguage { get; set; }
        public string ScreenResolution { get; set; }
        public string DocumentTitle { get; set; }
        public string DocumentPath { get; set; }
        public SessionControl? SessionControl { get; set; }
        public string CustomDimensions1 { get; set; }
        public string CustomDimensions2 { get; set; }
        public string CustomDimensions3 { get; set; }
        public string CustomDimensions4 { get; set; }
        public string CustomDimensions5 { get; set; }
        public string CustomDimensions6 { get; set; }
        public string CustomDimensions7 { get; set; }
        public string CustomDimensions8 { get; set; }

        public virtual IDictionary<string, string> ToQuery()
        {
            var q = new Dictionary<string, string>
            {
                ["t"] = HitType, ["z"] = CacheBuster, ["uid"] = UserId, ["ul"] = UserLanguage, ["sr"] = ScreenResolution,
                ["dt"] = DocumentTitle, ["dp"] = DocumentPath,
                ["sc"] = SessionControl == null ? null : SessionControl.ToString().ToLowerInvariant(),
                ["cd1"] = CustomDimensions1, ["cd2"] = CustomDimensions2, ["cd3"] = CustomDimensions3, ["cd4"] = CustomDimensions4,
                ["cd5"] = CustomDimensions5, ["cd6"] = CustomDimensions6, ["cd7"] = CustomDimensions7, ["cd8"] = CustomDimensions8
            };
            return q;
        }
    }

    public class PageView : GeneralParameters
    {
        protected override string HitType => "pageview";
    }

    public class EventTracking : GeneralParameters
    {
        protected override string HitType => "event";
        public string Action { get; set; }
        public string Category { get; set; }
        public string Label { get; set; }
        public long? Value { get; set; }

        public override IDictionary<string, string> ToQuery()
        {
            var q = base.ToQuery();
            q["ea"] = Action;
            q["ec"] = Category;
            q["el"] = Label;
            q["ev"] = Value?.ToString();
            return q;
        }
    }
}
