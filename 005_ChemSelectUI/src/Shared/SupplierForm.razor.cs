/*
 * Renders the supplier form by hand through the render tree builder, in one of two modes chosen by
 * IsAdd. In edit mode every change to the name or to a rating runs SubmitForm, which validates the
 * captured EditForm's context and passes the result to SaveIfValid, which calls
 * Data.supplierUpdate. In add mode only the submit button reaches SaveIfValid, through
 * OnValidSubmit; it then calls Data.supplierCreate and replaces Supplier with a blank model. Busy
 * and SavePending make saves run one at a time, and a change made during a save is replayed after
 * it. Deletion first counts dependent substances, then waits on a TaskCompletionSource that the
 * confirmation dialog completes.
 */
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using ChemSelectLib.ViewModel;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.VisualBasic;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ChemSelectUI.Shared
{
    /// <summary>
    /// Everything the component shows is produced in BuildRenderTree; the fields below decide which
    /// blocks appear on each render.
    /// </summary>
    public class SupplierForm : ComponentBase
    {
       /// <summary>
       /// While this is null only the page title renders. After a successful add it is replaced
       /// with a fresh model, so the parent's instance is no longer the one being edited.
       /// </summary>
       [Parameter] public SupplierViewModel Supplier { get; set; } = null!; // supplier for this column
        /// <summary>
        /// Captured before the create call because Supplier is replaced right after it; the success
        /// alert puts this name in place of "xx" in the localized text.
        /// </summary>
        private string LastSupplierName {get; set; }= string.Empty; // names are sent back from the server

        /// <summary>
        /// Set by the reference capture during rendering, so it stays null until the form has
        /// rendered once with a non-null Supplier. SubmitForm reads its EditContext, and only
        /// inputs inside that form call SubmitForm.
        /// </summary>
        private EditForm EditForm = null!;      // access to edit form for validation
        /// <summary>
        /// Filled from a caught exception's Message and shown in parentheses after the localized
        /// error text.
        /// </summary>
        private string ErrorMessage = string.Empty;     // error messages brought int here to be sent to UI
        /// <summary>
        /// Shown in the paragraph under the header; it is set only when a delete is blocked by
        /// dependent substances.
        /// </summary>
        private string Message = string.Empty;

        /// <summary>
        /// True from the start of a save until it finishes or fails. It also disables every button
        /// and makes DeleteAsync do nothing.
        /// </summary>
        public bool Busy { get; set; } = false; // to make only one save call possible
        private bool SavePending = false; // a change arrived while a save was running
        /// <summary>
        /// Although this is a parameter, SaveIfValid and DeleteAsync also set it; when true the
        /// danger alert renders.
        /// </summary>
        [Parameter] public bool Error { get; set; } = false; // error handling
        /// <summary>
        /// True shows the submit and cancel buttons and creates on submit. False shows delete and
        /// back-to-list, adds the NavArrow and saves each change at once.
        /// </summary>
        [Parameter] public bool IsAdd { get; set; } = false;
        private bool showDialog = false;
        /// <summary>
        /// Created anew by each ShowDialog call and completed by HandleDialogClose; DeleteAsync
        /// awaits its task to learn the user's answer.
        /// </summary>
        private TaskCompletionSource<bool> tcs;
        // ================================ Service Injections
        [Inject] private AccountService Account { get; set; } = null!;
        [Inject] private CurrentSupplierService CurrentSupplierService { get; set; } = null!;
        [Inject] private SubstanceEvaluation SubsEvaluation { get; set; } = null!;
        [Inject] private IJSRuntime JSRuntime { get; set; } = null!;
        [Inject] private NavigationManager Nav { get; set; } = null!;
        [Inject] private IDataService Data { get; set; } = null!;
        [Inject] private LocService Loc { get; set; } = null!;

        /// <summary>
        /// Only read when IsAdd is true, to show the success alert after a create.
        /// </summary>
        private bool Success = false;

        // =============================================== Layout
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The page title text depends on IsAdd, so it is chosen on every render.
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
                title.AddContent(0, Loc.Localize(IsAdd ? "SU_NewPageTitle" : "SU_UpdatePageTitle"))));
            builder.CloseComponent();

            // Nothing below the title renders while Supplier is null, which also leaves EditForm
            // unset.
            if (Supplier != null)
            {
                builder.OpenComponent<EditForm>(2);
                builder.AddAttribute(3, "Model", Supplier);
                // OnValidSubmit fires only after the form's validation passes, so true is passed
                // straight on; this is the path the add-mode submit button takes.
                builder.AddAttribute(4, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, () => SaveIfValid(true)));
                builder.AddAttribute(5, "class", "container-fluid m-0 p-0");
                // The EditContext argument is not used; the fragment is just BuildFormContent,
                // whose sequence numbers start again at 0 inside this child content.
                builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
                // Keeps the EditForm instance so SubmitForm can call Validate on its EditContext
                // outside a submit.
                builder.AddComponentReferenceCapture(7, value => EditForm = (EditForm)value);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Sequence numbers are fixed literals, including inside the conditional blocks, so the
        /// renderer can match elements between renders whichever blocks are present.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder builder)
        {
            // Hooks the model's data-annotation attributes into the EditContext; without it
            // Validate and OnValidSubmit would have no rules to check.
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();
            builder.OpenComponent<ValidationSummary>(1);
            builder.CloseComponent();

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row m-0 p-0");
            builder.AddAttribute(4, "style", "height: calc(100vh - 6rem); overflow-y: auto;");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "container-fluid m-0");
            builder.AddAttribute(7, "style", "font-size:0.8em;margin-top:4px;");

            // header bar
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "row m-0 p-0");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "col col-12 d-flex align-items-center m-0 mt-1 p-0 pe-1 rounded bg-zenterix-dunkelgrau text-white");
            builder.OpenElement(12, "h1");
            builder.AddAttribute(13, "class", "h5 m-1 ms-2 me-auto");
            builder.AddContent(14, Loc.Localize(IsAdd ? "SU_Add" : "SU_Edit"));
            builder.CloseElement();
            // The back arrow appears only when editing, since add mode has its own cancel button.
            if (!IsAdd)
            {
                builder.OpenComponent<NavArrow>(15);
                builder.AddAttribute(16, "id", "LinkToList");
                builder.AddAttribute(17, "NavigationPath", "/supplier");
                builder.AddAttribute(18, "TitleString", Loc.Localize("SU_ButtonBackToListTitle"));
                builder.AddAttribute(19, "Oi_Icon", "oi-arrow-left");
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(20, "p");
            builder.AddAttribute(21, "class", "p-1 m-0 fg-zenterix-dunkelfuchsia h5");
            // Empty unless DeleteAsync found dependents, in which case the blocked-delete text
            // stays here.
            builder.AddContent(22, Message);
            builder.CloseElement();

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "container-fluid row col col-12 col-sm-12  px-0  ms-0 mt-1");
            builder.AddAttribute(25, "style", "font-size:0.9em;");

            builder.OpenComponent<CustomInputComponent>(26);
            builder.AddAttribute(27, "InputName", "inputSupplier");
            builder.AddAttribute(28, "BootstrapWidthClass", "col-7");
            builder.AddAttribute(29, "LabelText", Loc.Localize("SU_SupplierName"));
            // The name textarea is passed as child content so the wrapper supplies the label and
            // the col-7 width.
            builder.AddAttribute(30, "ChildContent", (RenderFragment)BuildSupplierNameInput);
            builder.CloseComponent();

            // responsibility sections
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "m-0 ps-0");
            builder.AddAttribute(33, "style", "max-height: calc(100vh - 17rem); overflow:auto;");
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "row m-0 p-0");
            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "class", "col col-12  p-1 ps-2 mx-0 my-1 rounded-1 bg-zenterix-dunkelgrau text-white");
            builder.OpenElement(38, "h2");
            builder.AddAttribute(39, "class", "h6 mb-0");
            builder.AddContent(40, Loc.Localize("SU_Section_Header"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<CustomInfoText>(41);
            builder.AddAttribute(42, "Text", Loc.Localize("SU_Info1"));
            builder.AddAttribute(43, "Color", "fg-zenterix-dunkelblau");
            builder.AddAttribute(44, "Icon", "info");
            builder.CloseComponent();

            // Each section gets its own sequence (45, 46, 47) that opens a region, so the three
            // calls can reuse the same inner numbers. The ids are the prefix plus each key, for
            // example "inputWorker" + "Problems" gives "inputWorkerProblems". Only the worker
            // section's labels are rendered as HTML.
            BuildRatingSection(builder, 45, "col col-12 p-1 mt-1 rounded", "SU_Worker_Section_Aria", "SU_Worker_Header",
                "inputGroupWorker", Supplier.ResponsibilityWorker, value => Supplier.ResponsibilityWorker = value,
                () => Supplier.ResponsibilityWorker, "inputWorker", "form-check ms-2 mb-0",
                new[] { "Problems", "SystemApplied", "CertifiedSystemApplied" },
                new[] { LocalizedHtml("SU_Worker_Red"), LocalizedHtml("SU_Worker_Yellow"), LocalizedHtml("SU_Worker_Green") });

            // The environment section uses "form-check ms-2" for its first option, without mb-0,
            // unlike the other two sections.
            BuildRatingSection(builder, 46, "col col-12 p-1 mt-2 rounded", "SU_Environment_Section_Aria", "SU_Environment_Header",
                "inputGroupEnvironment", Supplier.ResponsibilityEnvironment, value => Supplier.ResponsibilityEnvironment = value,
                () => Supplier.ResponsibilityEnvironment, "inputEnv", "form-check ms-2",
                new[] { "Problems", "PossibleProblems", "Certified" },
                new[] { LocalizedText("SU_Environment_Red"), LocalizedText("SU_Environment_Yellow"), LocalizedText("SU_Environment_Green") });

            BuildRatingSection(builder, 47, "col col-12 p-1 mt-2 rounded", "SU_Social_Section_Aria", "SU_Social_Header",
                "inputGroupSocial", Supplier.ResponsibilitySocial, value => Supplier.ResponsibilitySocial = value,
                () => Supplier.ResponsibilitySocial, "inputSoc", "form-check ms-2 mb-0",
                new[] { "Problems", "PossibleProblems", "Certified" },
                new[] { LocalizedText("SU_Social_Red"), LocalizedText("SU_Social_Yellow"), LocalizedText("SU_Social_Green") });

            // Closes the scrolling responsibility container opened above the section header.
            builder.CloseElement();

            // buttons
            if (!IsAdd)
            {
                builder.OpenElement(48, "section");
                builder.AddAttribute(49, "class", "d-flex flex-row  mt-2 py-1 bg-zenterix-hellgrau");
                builder.AddAttribute(50, "aria-label", "Delete or back to list");
                builder.OpenElement(51, "button");
                // Binding disabled to Busy keeps the user from deleting or leaving while a save is
                // running.
                builder.AddAttribute(52, "disabled", Busy);
                builder.AddAttribute(53, "type", "button");
                builder.AddAttribute(54, "class", "btn btn-outline-danger standardbutton ms-1");
                // DeleteAsync checks for dependents and asks for confirmation before anything is
                // removed.
                builder.AddAttribute(55, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(DeleteAsync)));
                builder.AddContent(56, Loc.Localize("SU_DeleteButton"));
                builder.CloseElement();
                builder.OpenElement(57, "button");
                builder.AddAttribute(58, "disabled", Busy);
                builder.AddAttribute(59, "type", "button");
                builder.AddAttribute(60, "class", "btn btn-outline-dark standardbutton ms-2 me-auto");
                builder.AddAttribute(61, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(BackToList)));
                builder.AddContent(62, Loc.Localize("SU_ButtonBackToListTitle"));
                builder.CloseElement();
                builder.CloseElement();
            }
            if (IsAdd)
            {
                builder.OpenElement(63, "section");
                builder.AddAttribute(64, "class", "d-flex flex-row-reverse mt-1");
                builder.AddAttribute(65, "aria-label", "Submit or Cancel");
                builder.OpenElement(66, "button");
                builder.AddAttribute(67, "disabled", Busy);
                // A submit-type button inside the EditForm starts the form's validation, and
                // OnValidSubmit then runs only if it passes.
                builder.AddAttribute(68, "type", "submit");
                builder.AddAttribute(69, "class", "btn btn-sm btn-outline-success");
                builder.AddAttribute(70, "style", "min-width:160px");
                builder.AddContent(71, Loc.Localize("SU_Submit"));
                builder.CloseElement();
                builder.OpenElement(72, "button");
                builder.AddAttribute(73, "disabled", Busy);
                builder.AddAttribute(74, "type", "button");
                builder.AddAttribute(75, "class", "btn btn-sm btn-outline-dark me-3");
                builder.AddAttribute(76, "style", "min-width:160px");
                builder.AddAttribute(77, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(Cancel)));
                builder.AddContent(78, Loc.Localize("SU_Cancel"));
                builder.CloseElement();
                builder.CloseElement();
            }

            // messages
            if (Success && IsAdd)
            {
                // Shown only in add mode after a create. Because Supplier has already been reset,
                // the name comes from LastSupplierName.
                builder.AddMarkupContent(79, "<br>");
                builder.OpenElement(80, "div");
                builder.AddAttribute(81, "class", "alert alert-success mt-1");
                builder.AddContent(82, Loc.Localize("SU_MessageAdd").ToString().Replace("xx", LastSupplierName));
                builder.CloseElement();
            }
            if (Error)
            {
                // Also shown after a failed delete, since DeleteAsync sets Error too.
                builder.AddMarkupContent(83, "<br>");
                builder.OpenElement(84, "div");
                builder.AddAttribute(85, "class", "alert alert-danger mt-1");
                builder.AddContent(86, Loc.Localize("SU_MessageError"));
                builder.AddContent(87, " (");
                builder.AddContent(88, ErrorMessage);
                builder.AddContent(89, ").");
                builder.CloseElement();
            }

            // These three closes end, in order, the fields container, the font-size container and
            // the outer scrolling row.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // The dialog renders only while a delete is waiting for an answer; its close callback
            // sends the answer back to DeleteAsync through the task source.
            if (showDialog)
            {
                builder.OpenComponent<DialogComponent>(90);
                builder.AddAttribute(91, "Title", "Deletion");
                builder.AddAttribute(92, "Message", Loc.Localize("SD_SupplierConfirmDeletion"));
                builder.AddAttribute(93, "OnDialogClose", EventCallback.Factory.Create<bool>(this, new Func<bool, Task>(HandleDialogClose)));
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// The new text is written to the model and SubmitForm runs at once. In add mode that call
        /// does nothing, so the value waits for the submit button.
        /// </summary>
        private void BuildSupplierNameInput(RenderTreeBuilder builder)
        {
            builder.OpenComponent<InputTextArea>(0);
            builder.AddAttribute(1, "id", "inputSupplier");
            builder.AddAttribute(2, "class", "form-control form-control-sm m-0 border border-2 border-secondary");
            builder.AddAttribute(3, "Value", Supplier.SupplierName);
            builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<string>(this, new Func<string, Task>(async changed =>
            {
                Supplier.SupplierName = changed;
                await SubmitForm();     // edits are saved right away
            })));
            // The input components need this expression to tie their validation messages and field
            // state to SupplierName in the EditContext.
            builder.AddAttribute(5, "ValueExpression", (Expression<Func<string>>)(() => Supplier.SupplierName));
            builder.CloseComponent();
        }

        // one block of radio buttons for a responsibility rating
        private void BuildRatingSection(RenderTreeBuilder builder, int sequence, string sectionClass, string ariaKey, string headerKey,
            string groupId, int value, Action<int> setValue, Expression<Func<int>> valueExpression,
            string idPrefix, string firstCheckClass, string[] ratedIds, RenderFragment[] ratedLabels)
        {
            // The region gives the block its own sequence space. The value passed in checks the
            // matching option, and setValue plus valueExpression let the group write back and
            // validate the same property. Both arrays must have at least three entries, because
            // indexes 0 to 2 are read.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", sectionClass);
            builder.AddAttribute(2, "style", "background-color:#FAFAFA");
            builder.AddAttribute(3, "aria-label", Loc.Localize(ariaKey));
            builder.OpenElement(4, "h3");
            builder.AddAttribute(5, "class", "mb-1 fw-bold fg-zenterix-dunkelgrau border-bottom border-2 border-secondary fs-6");
            builder.AddContent(6, Loc.Localize(headerKey));
            builder.CloseElement();
            builder.OpenElement(7, "fieldset");
            builder.AddAttribute(8, "class", "border-0");
            builder.OpenElement(9, "legend");
            builder.AddAttribute(10, "class", "visually-hidden");
            builder.AddContent(11, Loc.Localize(headerKey));
            builder.CloseElement();

            // The group holds the current int and hands its ValueChanged to each InputRadio inside
            // it.
            builder.OpenComponent<InputRadioGroup<int>>(12);
            builder.AddAttribute(13, "id", groupId);
            builder.AddAttribute(14, "Value", value);
            builder.AddAttribute(15, "ValueChanged", EventCallback.Factory.Create<int>(this, new Func<int, Task>(async changed =>
            {
                // The model is written before SubmitForm, so validation and the save both see the
                // new rating.
                setValue(changed);
                await SubmitForm();     // edits are saved right away
            })));
            builder.AddAttribute(16, "ValueExpression", valueExpression);
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(options =>
            {
                options.OpenElement(0, "div");
                options.AddAttribute(1, "class", "row");
                options.OpenElement(2, "div");
                options.AddAttribute(3, "class", "col col-8");
                // The three rated options carry the values 5, 3 and 1 for ratedIds index 0, 1 and
                // 2, in that order. Only the first uses the caller's class.
                BuildRadioOption(options, 4, firstCheckClass, 5, idPrefix + ratedIds[0], ratedLabels[0]);
                BuildRadioOption(options, 5, "form-check ms-2 mb-0", 3, idPrefix + ratedIds[1], ratedLabels[1]);
                BuildRadioOption(options, 6, "form-check ms-2 mb-0", 1, idPrefix + ratedIds[2], ratedLabels[2]);
                options.CloseElement();
                options.OpenElement(7, "div");
                options.AddAttribute(8, "class", "col col-4");
                // The right column holds the values 4 for unknown and -1 for not edited; the blank
                // model made after an add starts all three ratings at -1, so "not edited" is
                // checked.
                BuildRadioOption(options, 9, "form-check ms-2 mb-0", 4, idPrefix + "NoInformation", LocalizedText("SU_Unknown"));
                BuildRadioOption(options, 10, "form-check ms-2 mb-0", -1, idPrefix + "NoInput", LocalizedText("SU_NotEdited"));
                options.CloseElement();
                options.CloseElement();
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps one radio and its label in its own region; the same inputId goes on the input and
        /// on the label's for attribute, so clicking the label selects the radio.
        /// </summary>
        private void BuildRadioOption(RenderTreeBuilder builder, int sequence, string checkClass, int value, string inputId, RenderFragment label)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", checkClass);
            builder.OpenComponent<InputRadio<int>>(2);
            builder.AddAttribute(3, "Value", value);
            builder.AddAttribute(4, "id", inputId);
            builder.AddAttribute(5, "class", "form-check-input fs-6");
            builder.CloseComponent();
            builder.OpenElement(6, "label");
            builder.AddAttribute(7, "class", "radioLabel");
            builder.AddAttribute(8, "for", inputId);
            builder.AddContent(9, label);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds the localized string as text, so any markup in it is encoded.
        /// </summary>
        private RenderFragment LocalizedText(string key) => builder => builder.AddContent(0, Loc.Localize(key));

        /// <summary>
        /// Casting to MarkupString makes the localized HTML render as markup rather than as encoded
        /// text.
        /// </summary>
        private RenderFragment LocalizedHtml(string key) => builder => builder.AddContent(0, (MarkupString)Loc.LocalizeHtml(key));

        // =============================================== Dialog 
        private void ShowDialog()
        {
            // A new task source per dialog means an answer from an earlier dialog cannot complete
            // this wait. StateHasChanged is needed because DeleteAsync is mid-await and no event
            // would otherwise trigger a render.
            showDialog = true;
            tcs = new TaskCompletionSource<bool>();
            StateHasChanged();
        }
        private async Task HandleDialogClose(bool confirmed)
        {
            // The dialog is hidden before the result is set, so the render that follows no longer
            // shows it.
            showDialog = false;
            // Completing the task resumes DeleteAsync; false makes it return without deleting.
            tcs?.SetResult(confirmed);
            await Task.CompletedTask;
            StateHasChanged();
        }



        // =============================================== Validation 
        private async Task SubmitForm()
        {
            // In add mode changes are not saved one by one; only the submit button saves.
            if (! IsAdd)
            {
                
                // Validate runs the data-annotation rules and refreshes the messages. A false
                // result reaches SaveIfValid, which clears both alerts and skips the save.
                bool success = EditForm.EditContext.Validate();
                await SaveIfValid(success);
            }  
        }

        // =============================================== Save
        private async Task SaveIfValid(bool success)
            {
            // Only one save runs at a time. A change that arrives while a save is still awaiting
            // the data service is marked as pending and sent once the running save finishes.
            if (Busy)        //  if we are already saving... 
            {
                // This check comes before the validity check, so even an invalid change is marked.
                // The replay validates again with whatever values the model holds then.
                SavePending = true;
                return; 
            }


                // An invalid state hides both the success and error alerts instead of showing
                // either.
                if (!success)
                {
                    Success = false;
                    Error = false;
                    return;
                }


                // Set before the first await, so any ValueChanged handled while the service call
                // is awaiting sees Busy and only sets SavePending.
                Busy = true;

                if (Supplier != null)           // this means we wish to add or edit
                {
                    try
                    {
                        if (IsAdd)      // it's supposed to be a new supplier
                        {

                            // The name is stored before the call because the model is replaced
                            // once the call returns.
                            LastSupplierName = Supplier.SupplierName;                      // store for message later
                            await Data.supplierCreate(Supplier);  // do it


                        // This branch resets Busy and returns itself, so the pending check further
                        // down is not reached after a create.
                        Success = true;               
                            Error = false;

                            // do this so that nothing gets overwritten afterwards
                            Supplier = new SupplierViewModel
                            {
                                UserId = Account.UserId
                                ,ResponsibilityEnvironment=-1
                                ,ResponsibilitySocial=-1
                                ,ResponsibilityWorker=-1
                            }; // start over

                            Busy = false;
                            return;
                        }


                    // Edit mode sends the whole current model, so one update carries every field
                    // changed so far.
                    await Data.supplierUpdate(Supplier);  // do it

                    Success = true;               // this was an edit or an add
                        Error = false;

                        Busy = false;
                    }
                    catch (Exception ex)
                    {
                        // A failed save still clears Busy, so later edits can try again, and the
                        // message appears in the error alert.
                        Success = false;
                        Error = true;
                        ErrorMessage = ex.Message;
                        Busy = false;
                    }

                    // A change that arrived during this save is sent now with the current values.
                    if (SavePending)
                    {
                        // This runs after a successful update and after a failure alike. Because
                        // Busy is already false, SubmitForm saves at once. For example, if a
                        // worker rating changed during a name save, the second save sends both
                        // values. A change during that save sets the flag again, so the replay
                        // repeats.
                        SavePending = false;
                        await SubmitForm();
                    }
                }  // == else nix tun
            
        }


        // ======================================= Cancel
        private void Cancel()
        {
            // Leaves the add form without saving; the two booleans are forceLoad and replace, both
            // off.
            Nav.NavigateTo("/supplier", false, false);
        }
        private void BackToList()
        {
            // Same target as Cancel. In edit mode every change has already been saved, so nothing
            // is lost.
            Nav.NavigateTo("/supplier", false, false);
        }
        private async Task DeleteAsync()
        {
            // Nothing happens while a save is running or when there is no supplier.
            if(Supplier != null && !Busy)
            {
                // check first if there are dependents on this ...
                var substances = await Data.substanceIndex();
                // All substances are loaded and those whose SupplierId equals this supplier's Id
                // are counted; any count above zero blocks the delete.
                int dependents = substances.Where(x => x.SupplierId == Supplier.Id).Count();
                if (dependents > 0 )
                {
                    // The count is given as the format argument of the second localized string and
                    // joined to the first with a space.
                    string message = Loc.Localize("SU_MessageDeleteNotPossible") + " "+
                        String.Format(Loc.Localize("SU_MessageDeleteNotPossible2"), dependents.ToString());
                    Message = message;
                    return;
                }
                // attention : here it goes

                ShowDialog();

                // Execution waits here until the dialog's close callback sets the result through
                // HandleDialogClose.
                bool confirmed = await tcs.Task;
                if (!confirmed) return;

                // perform deletion
                try
                {
                // Navigation happens only after the delete call returns without an exception.
                await Data.supplierDelete(Supplier);
                Nav.NavigateTo("/Supplier", false, false);
                
                }
                catch(Exception ex) 
                { 
                // The dialog is already closed, so the failure shows only in the error alert and
                // the form stays open.
                ErrorMessage = ex.Message;
                Error = true;
                }
                
            }
            
        }

    }
}
