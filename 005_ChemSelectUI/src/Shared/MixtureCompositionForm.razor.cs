/*
 * A Blazor form component loads a mixture by its Id, wraps it in an EditContext, and prepares a
 * blank composition entry for it. In add-substance mode, that entry also gets a brand-new
 * substance with preset property codes. OnInitializedAsync loads the data and then calls
 * InitializeNewComposition. Validation-state events set _isValid, CheckInput sets IsValidInput and
 * Message, and CheckInputCasOrEc fills the CLP H-phrase fields. AddComponent saves only when
 * _isValid is true, then calls OnInitializedAsync again so the form starts over with fresh data.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Logging;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Pages;
using ChemSelectUI.Data;


namespace ChemSelectUI.Shared
{
    public partial class MixtureCompositionForm : ComponentBase
    {
        /// <summary>
        /// Created over Mixture in OnInitializedAsync; CheckInput and HandleValidationStateChanged
        /// both use it, so they depend on that load having succeeded.
        /// </summary>
        private EditContext? EditContext;
        /// <summary>
        /// Set only by HandleValidationStateChanged; AddComponent does nothing while this is false.
        /// </summary>
        private bool _isValid = false;
        private bool Success = false;
        private bool Error = false;
        [Parameter] public string? Id { get; set; }
        [Parameter] public bool AddSubstanceMode { get; set; }

        [Inject] private ILogger<MixtureCompositionForm> logger_ { get; set; } = default!;
        [Inject] private SubstanceEvaluation SubsEvaluation { get; set; } = default!;

        [Inject] private Services.AccountService Account { get; set; } = default!;
        [Inject] private NavigationManager Nav { get; set; } = default!;
        [Inject] private IDataService Data { get; set; } = default!;
        [Inject] private Services.LocService Loc { get; set; } = default!;
        private string ErrorMessage = string.Empty;
        private string Message = string.Empty;
        /// <summary>
        /// Filled by CheckInputCasOrEc and passed to AddHPhrasesFromClp when UpdateHphraseOn is
        /// true.
        /// </summary>
        private string[] ArrayClpHPhrases { get; set; } = default!;
        private string HPhrasesOnClpList { get; set; } = string.Empty;
        private bool UpdateHphraseOn { get; set; } = false;
        public bool Busy { get; set; } = false;
        private bool IsValidInput { get; set; } = false;
        private List<SubstanceViewModel> SubstancesList { get; set; } = default!;
        /// <summary>
        /// Starts as the first listed substance; outside add mode it replaces
        /// NewComposition.SubstanceId before the update is sent.
        /// </summary>
        private Guid? SubstancePicklistId { get; set; }
        public MixtureViewModel? Mixture { get; set; }
        public SubstanceViewModel NewSubstance { get; set; } = default!;
        public MixtureSubstanceViewModel NewComposition { get; set; } = default!;
        /// <summary>
        /// Each call makes a new composition with a fresh Guid tied to the current Mixture. In add
        /// mode it also makes a new substance owned by the current user, and the composition links
        /// to it both by Id and by reference.
        /// </summary>
        private void InitializeNewComposition()
        {
            NewComposition = new();
            NewComposition.Id = System.Guid.NewGuid();
            NewComposition.MixtureId = Mixture.Id;
            if (AddSubstanceMode)
            {
                NewSubstance = new();
                NewSubstance.SubstanceName = "";
                NewSubstance.Id = System.Guid.NewGuid();
                NewSubstance.UserId = Account.UserId;
                NewSubstance.IsChanged = true;
                NewSubstance.Substance_HPhrases = new();
                // Three placeholder H-phrase rows with ids "-1" to "-3", each tied to the new
                // substance's Id.
                NewSubstance.Substance_HPhrases.Add(new Substance_HPhraseViewModel() { SubstanceId = NewSubstance.Id, HPhraseId = "-1" });
                NewSubstance.Substance_HPhrases.Add(new Substance_HPhraseViewModel() { SubstanceId = NewSubstance.Id, HPhraseId = "-2" });
                NewSubstance.Substance_HPhrases.Add(new Substance_HPhraseViewModel() { SubstanceId = NewSubstance.Id, HPhraseId = "-3" });
                // Fixed code values assigned as initial property selections for a new substance.
                NewSubstance.Env_PBT_Properties = 301008;
                NewSubstance.Env_PBT_Halflife = 304001;
                NewSubstance.Env_PBT_Degradability = 305001;
                NewSubstance.Env_LongRangeTransport_Proof_Model = 306001;
                NewSubstance.Env_PMT_Properties = 310001;
                NewSubstance.Env_Endokrin = 313001;
                NewSubstance.Expo_ConcentrationMixture = 409001;
                NewSubstance.Expo_ConcentrationProduct = 410001;
                NewSubstance.Expo_VapourPressure = 401001;
                NewSubstance.Expo_Dustiness = 402001;
                NewSubstance.Expo_WaterSolubility = 403001;
                NewSubstance.Expo_EnvironmentStabilityAir = 412001;

                NewComposition.MixtureId = Mixture.Id;
                NewComposition.SubstanceId = NewSubstance.Id;
                NewComposition.Substance = NewSubstance;
            }
        }
        private async Task HandleSubmitAsync(bool valid) { await Task.CompletedTask; }
        /// <summary>
        /// Looks up the CAS and EC numbers in the CLP list; if at least one phrase comes back,
        /// AddComponent will attach those phrases before creating the substance.
        /// </summary>
        private async Task CheckInputCasOrEc()
        {
            (string[]? hphrases, string infotext) = await SubsEvaluation.CheckClpList(NewSubstance.CAS, NewSubstance.EC);
            ArrayClpHPhrases = hphrases;
            HPhrasesOnClpList = infotext;
            UpdateHphraseOn = ArrayClpHPhrases.Length > 0;

        }
        /// <summary>
        /// A substance name of one character or less stops the check early. Otherwise every range
        /// rule is checked and any failure shows one shared message. Comparisons with a null
        /// operand are false, so missing bounds skip those rules. Examples: Min 10 and Max 5 fails;
        /// Concentration 120 fails; Concentration null with Min 20 and Max null fails;
        /// Concentration 50 alone passes.
        /// </summary>
        private void CheckInput()
        {
            Message = "";
            decimal? thisConcentrationMin = NewComposition.ConcentrationMin;
            decimal? thisConcentrationMax = NewComposition.ConcentrationMax;
            decimal? thisConcentration = NewComposition.Concentration;
            if (AddSubstanceMode && NewComposition.Substance.SubstanceName.Length <= 1)
            {
                IsValidInput = false;
                Message = Loc.Localize("MD_Composition_New_ErrorSubstance");
                return;
            }
            bool result = false;
            if ((thisConcentrationMin > 100 || thisConcentrationMax > 100 || thisConcentration > 100))
            {
                result = true;
            }
            if (thisConcentrationMin > thisConcentrationMax)
            {
                result = true;
            }
            if (thisConcentration < thisConcentrationMin)
            {
                result = true;
            }
            if (thisConcentration > thisConcentrationMax)
            {
                result = true;
            }
            if (thisConcentration == null && (thisConcentrationMin == null || thisConcentrationMax == null))
            {
                result = true;
            }
            if (result)
            {
                Message = Loc.Localize("MD_Composition_New_ErrorComposition");
            }
            var isvalid=EditContext.Validate();
            // Input counts as valid only when no range rule failed and the EditContext's
            // data-annotation validation of the model also passes.
            IsValidInput = !(result) && ( EditContext.Validate());
        }
        /// <summary>
        /// Saves only when _isValid is true. In add mode it creates the substance and adds the
        /// component, then rereads the substance and reruns its calculations. Otherwise it updates
        /// the component using the picklist choice.
        /// </summary>
        private async Task AddComponent()
        {
            try
            {
                if (_isValid)
                {
                    if (AddSubstanceMode)
                    {
                        if (NewSubstance != null)
                        {
                            if (UpdateHphraseOn) await SubsEvaluation.AddHPhrasesFromClp(NewSubstance, ArrayClpHPhrases);
                            await Data.substanceCreate(NewSubstance);
                        }
                        await Data.componentAdd(NewComposition);
                        // A failure in the follow-up calculations is only logged; the component is
                        // already saved, and Success is still set.
                        try
                        {
                            var substance = await Data.substanceRead((NewSubstance.Id).ToString());
                            await SubsEvaluation.RunAllCalculations(substance);
                        }
                        catch (Exception ex)
                        {
                            logger_.LogError(ex, "Substance Properties cannot be updated:" + ex.Message);
                        }
                    }
                    else
                    {
                        if (SubstancePicklistId != null)
                        {
                            NewComposition.SubstanceId = (Guid)SubstancePicklistId;
                        }
                        await Data.componentUpdate(NewComposition);
                    }
                    Success = true;
                    Error = false;
                    // Reloads the mixture, builds a new EditContext and creates a fresh
                    // composition, which resets the form.
                    await OnInitializedAsync();
                }
            }
            catch (Exception ex)
            {
                Error = true;
                ErrorMessage = ex.Message;
                Busy = false;
            }
        }

        private void HandleValidationStateChanged(object? o, ValidationStateChangedEventArgs args)
        {
            // Valid exactly when the EditContext currently holds no validation messages.
            if (EditContext.GetValidationMessages().Count() > 0)
            {
                _isValid = false;
            }
            else
            {
                _isValid = true;
            }
            StateHasChanged();
        }
        /// <summary>
        /// Formats with up to six decimals and drops trailing zeros: 12.500 gives "12.5" and
        /// 0.1234567 gives "0.123457"; null gives an empty string.
        /// </summary>
        private string FormatiereAlsString(decimal? d)
        {
            if (d != null)
            {
                return ((decimal)d).ToString("0.######");

            }
            else
            {
                return String.Empty;
            }
        }
        /// <summary>
        /// Nothing loads when Id is null. The mixture must load before the EditContext is built,
        /// and InitializeNewComposition needs Mixture.Id, so it runs last. Any load error is stored
        /// in ErrorMessage and sets Error.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {

            Error = false;
            if (Id != null)
            {
                try
                {
                    Mixture = await Data.mixtureById(Id);
                    EditContext = new EditContext(Mixture);
                    EditContext.OnValidationStateChanged += HandleValidationStateChanged;

                    SubstancesList = await Data.substanceIndex();
                    if (SubstancesList != null && SubstancesList.Count > 0)
                    {
                        SubstancePicklistId = SubstancesList.First().Id;
                    }
                    Error = false;
                    InitializeNewComposition();
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                    Error = true;
                }
            }
        }
    }
}
