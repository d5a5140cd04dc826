/*
 * Shows a fixed legend for the colored evaluation circles: a heading and a five-row table that
 * pairs a label with a numbered circle. All the text is German and is written directly in the
 * markup.
 */
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;


namespace ChemSelectUI.Shared
{
    /// <summary>
    /// The markup takes no parameters, so every instance renders the same output.
    /// </summary>
    public class EvaluationLegend : ComponentBase
    {
        [Inject]
        private LocService Loc { get; set; } = null!;
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The heading is a plain h6 that names the legend.
            __builder.AddMarkupContent(0, "<h6>Legende der Bewertungsfarbkreise</h6>\n");
            // Each circle is a 20px box with a 10px radius and a color with a number: green 1,
            // yellow 3, red 5, pink 0 and dark grey -1. The numbers are drawn in #303030 rather
            // than the white set on the box, and each number has a title that appears as a hover
            // tooltip.
            __builder.AddMarkupContent(1, "<div class=\"mt-1\"><table><tr><td>Kein Handlungsbedarf</td>\n            <td><div style=\"float:right;margin-left:12px; width:20px;height:20px;border-radius:10px;line-height:18px;text-align:center; background-color:green; color:white;\"><label title=\"Bewertung Grün\" style=\"font-size:1em;color:#303030;\">1</label></div></td></tr>\n        <tr><td>Handlungsbedarf</td>\n            <td><div style=\"float:right;margin-left:12px; width:20px;height:20px;border-radius:10px;line-height:18px;text-align:center; background-color:yellow; color:white;\"><label title=\"Bewertung Gelb\" style=\"font-size:1em;color:#303030;\">3</label></div></td></tr>\n        <tr><td>Hoher Handlungsbedarf</td>\n            <td><div style=\"float:right;margin-left:12px; width:20px;height:20px;border-radius:10px;line-height:18px;text-align:center; background-color:red; color:white;\"><label title=\"Bewertung Rot\" style=\"font-size:1em;color:#303030;\">5</label></div></td></tr>\n        <tr><td>Keine Information vorhanden</td>\n            <td><div style=\"float:right;margin-left:12px; width:20px;height:20px;border-radius:10px;line-height:18px;text-align:center; background-color:pink; color:white;\"><label title=\"Keine Information vorhanden\" style=\"font-size:1em;color:#303030;\">0</label></div></td></tr>\n        <tr><td>Nicht bearbeitet</td>\n            <td><div style=\"float:right;margin-left:12px; width:20px;height:20px;border-radius:10px;line-height:18px;text-align:center; background-color:darkgrey; color:white;\"><label title=\"Nicht bearbeitet\" style=\"font-size:1em;color:#303030;\">-1</label></div></td></tr></table></div>");
        }

    }
}
