/*
 * Holds form state for a Blazor page routed at /substance/shorttrack, with an optional Id segment.
 */
using ChemSelectLib.Models;
using ChemSelectUI.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace ChemSelectUI.Pages
{
    [Route("/substance/shorttrack/{Id?}")]
    public partial class SubstanceShortTrack : ComponentBase
    {
        EditContext? EditContext;
        /// <summary>
        /// Error and Success both start false.
        /// </summary>
        bool Error;
        bool Success;
    }
}
