/*
 * Backs a Blazor page at /mixture/physicalchemical whose optional Id route parameter selects a
 * mixture. On initialization it loads that mixture through the injected data service. It then
 * keeps the mixture's H-phrases in the "200" series for display and passes the mixture to the
 * mixture evaluation service's SaveCriteriumPC. Any failure in these steps is caught and shown
 * through ErrorMessage and Error.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ChemSelectUI.Pages
{
    [Route("/mixture/physicalchemical/{Id?}")]
    public partial class MixturePhysicalChemical : ComponentBase
    {
        private EditForm editForm;
        private bool Error = false;
        public MixtureViewModel Mixture { get; set; }

        [Parameter]
        public string Id { get; set; }

        private string ErrorMessage = string.Empty;
        public bool Busy { get; set; }
        private string Message { get; set; } = string.Empty;

        protected override async Task OnInitializedAsync()
        {
            // Without an Id nothing is loaded, so Mixture and PhysChemHphrases stay null and Error
            // stays false.
            if (Id != null)
            {
                try
                {
                    this.Mixture = await this.Data.mixtureById(this.Id);
                    // Keeps only the HPhrase objects whose Serie equals "200", dropping the link
                    // records that wrap them.
                    PhysChemHphrases = this.Mixture.Mixture_HPhrases.Where(x=>x.HPhrase.Serie == "200")
                        .Select(x=>x.HPhrase).ToList();

                    await MixEvaluation.SaveCriteriumPC(this.Mixture);
                }
                catch (Exception e)
                {
                    // If mixtureById throws, Mixture stays null. If SaveCriteriumPC throws,
                    // Mixture and the filtered list are already set.
                    ErrorMessage = e.Message;
                    Error = true;
                }
            }
        }

        List<HPhraseViewModel> PhysChemHphrases;

        [Inject] private MixtureEvaluation MixEvaluation { get; set; }
        [Inject] private SubstanceEvaluation SubsEvaluation { get; set; }
        [Inject] private NavigationManager Nav { get; set; }
        [Inject] private IDataService Data { get; set; }
        [Inject] private LocService Loc { get; set; }
    }
}
