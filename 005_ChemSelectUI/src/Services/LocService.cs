using System;
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.Localization; // IStringLocalizerFactory

namespace ChemSelectUI.Services
{
    /// <summary>
    /// Wraps a string localizer and turns placeholder markers in translated strings into HTML.
    /// </summary>
    public class LocService
    {
        private readonly IStringLocalizer _loc;

        public LocService(IStringLocalizerFactory factory)
        {
            // "Goal" is based on some class. For real applications we should think about a convention.
            var type = typeof(ChemSelectUIMarker);
            string name = type.GetTypeInfo().Assembly.FullName;
            AssemblyName an = new AssemblyName(type.GetTypeInfo().Assembly.FullName);
            // Uses the resource base name "ChemSelectUI" in the assembly that contains
            // ChemSelectUIMarker.
            this._loc = factory.Create("ChemSelectUI", an.Name);
        }

        // IStringLocalizer does not look at current thread culture!
        // https://github.com/aspnet/Localization/issues/129
        public LocalizedString LocalizeLiteral(string key)
        {
            // Returns the raw entry without any HTML substitution.
            return _loc[key];
        }

        // Localize a string literal at the server
        // a number of strings from the server is tagged for localization
        // this method converts the tag into the string for the current language
        // subsequently {o} and {c} are replaced by the angle brackets
        // and the English language markers by span tags
        public string Localize(string key)
        {
            var result = LocalizeHtml(key);
            return result;

        }

        public string LocalizeHtml(string key)
        {
            var s = _loc[key].ToString();
            // Example: "{o}b{c}x{o}/b{c}" becomes "<b>x</b>". The result is raw HTML markup.
            s = s.Replace("{o}", "<").Replace("{c}", ">");
            s = s.Replace("LANGENGLISHSTART", "<span lang=\"en\">").Replace("LANGENGLISHEND", "</span>");
            return s;
        }
    }
}
