/*
 * Loads a mixture by the optional route Id and derives its human-health colours from its
 * substances. On initialization the page builds localized info text, fetches the mixture, then
 * runs CalculateResult. That method computes four sub-criterion colours (CMR, hormone, dermal,
 * other) and combines them into tempHH. Any exception during loading or calculation is caught, and
 * its message is stored for display.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using NLog;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace ChemSelectUI.Pages
{
    [Route("/mixture/humanhazard/{Id?}")]
    public partial class MixtureHumanHazard
    {
        #region Parameter

        private EditForm editForm = null;
        private bool Error = false;
        private bool Success = false;
        private string ErrorMessage = string.Empty;
        private string Message { get; set; } = string.Empty;
        private string strInfo = string.Empty;

        public MixtureViewModel Mixture { get; set; } = null;
        [Parameter] public string Id { get; set; } = null;
        public bool Busy { get; set; } = false;

        #endregion

        #region Color Results

        /// <summary>
        /// Each colour stays -1 until CalculateResult runs, so it keeps that value when no Id is
        /// given or loading fails.
        /// </summary>
        private int tempColorCMR { get; set; } = -1;
        private int tempColorHormone { get; set; } = -1;
        private int tempColorDermal { get; set; } = -1;
        private int tempColorOther { get; set; } = -1;
        private int tempHH { get; set; } = -1;

        #endregion

        #region ini

        //Functions get Colors
        private void CalculateResult()
        {
            // Each substance becomes a pair of its fixed-or-maximum concentration (0 when missing)
            // and its CMR evaluation. A substance with no evaluation gets -2, so a missing rating
            // stays distinguishable from any real rating. For example, a substance at 5 with no
            // CMR value yields (5, -2).
            var subCMR = Mixture.MixtureSubstances.Select(x => new Tuple<decimal, int>(x.ConcentrationFixOrMax.GetValueOrDefault(), x.Substance.Evaluation_HH_CMR.HasValue ? x.Substance.Evaluation_HH_CMR.GetValueOrDefault() : -2)).ToList();
            tempColorCMR = MixEvaluation.CalculateSubcriteriaRedFirst(subCMR);

            var subHormone = Mixture.MixtureSubstances.Select(x => new Tuple<decimal, int>(x.ConcentrationFixOrMax.GetValueOrDefault(), x.Substance.Evaluation_HH_Endokrin.HasValue ? x.Substance.Evaluation_HH_Endokrin.GetValueOrDefault() : -2)).ToList();
            tempColorHormone = MixEvaluation.CalculateSubcriteriaRedFirst(subHormone);

            var subDermal = Mixture.MixtureSubstances.Select(x => new Tuple<decimal, int>(x.ConcentrationFixOrMax.GetValueOrDefault(), x.Substance.Evaluation_HH_Dermal.HasValue ? x.Substance.Evaluation_HH_Dermal.GetValueOrDefault() : -2)).ToList();
            tempColorDermal = MixEvaluation.CalculateSubcriteriaRedFirst(subDermal);

            var subOthers = Mixture.MixtureSubstances.Select(x => new Tuple<decimal, int>(x.ConcentrationFixOrMax.GetValueOrDefault(), x.Substance.Evaluation_HH_OtherRisks.HasValue ? x.Substance.Evaluation_HH_OtherRisks.GetValueOrDefault() : -2)).ToList();
            tempColorOther = MixEvaluation.CalculateSubcriteriaRedFirst(subOthers);

            // The four sub-criterion colours are combined in the order CMR, dermal, hormone,
            // other.
            tempHH = MixEvaluation.CalculateMixtureColorByRedFirst(new int[] { tempColorCMR, tempColorDermal, tempColorHormone, tempColorOther });

            // The whole mixture is passed here as well, after the page's own colour fields are
            // set.
            MixEvaluation.CalculateHumanHealth(Mixture);
        }

        protected override async Task OnInitializedAsync()
        {
            // Without an Id nothing is loaded, and Mixture stays null.
            if (Id != null)
            {
                try
                {
                    //add two html components in strInfo
                    strInfo = Loc.Localize("MD_Humantox_InfoEvaluationA") + "<br />" + Loc.Localize("MD_Humantox_InfoEvaluationB") + "<br />" + Loc.Localize("MD_Humantox_InfoEvaluationC"); //Info text explaining the result color

                    Success = false;
                    // If this returns null, reading MixtureSubstances in CalculateResult throws,
                    // and the catch below reports that error.
                    Mixture = await Data.mixtureById(Id);

                    CalculateResult();
                }
                catch (System.Exception error)
                {
                    // Only the exception message is kept for display.
                    ErrorMessage = error.Message;
                    Error = true;
                }
            }
        }
        #endregion
    }
}
