/*
 * Serves the add route by rendering MixtureCompositionForm alone, passing it the route Id and
 * AddSubstanceMode false; the form component carries all the behaviour.
 */
using ChemSelectUI.Services;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ChemSelectUI.Pages
{
	/*********The Razor page for adding an ingredient to a mixture************/
	[Route("/mixture/composition/add/{Id?}")]
	public class MixtureCompositionAdd : ComponentBase
	{
		[Parameter]
		public string Id { get; set; } = default!;

		[Inject]
		private LocService Loc { get; set; } = default!;

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MixtureCompositionForm>(0);
			builder.AddComponentParameter(1, "Id", Id);
			// False is the only difference from the addnew page, which renders the same form with
			// true.
			builder.AddComponentParameter(2, "AddSubstanceMode", false);
			builder.CloseComponent();
		}
    }
}
