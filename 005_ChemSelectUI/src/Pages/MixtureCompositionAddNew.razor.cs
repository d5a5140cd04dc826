/*
 * Serves the addnew route by rendering MixtureCompositionForm alone, with the route Id and
 * AddSubstanceMode true.
 */
using ChemSelectUI.Services;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ChemSelectUI.Pages
{
	/*********The Razor page for adding a new ingredient to a mixture************/
	[Route("/mixture/composition/addnew/{Id?}")]
	public class MixtureCompositionAddNew : ComponentBase
	{
		[Parameter]
		public string Id { get; set; } = default!;

		[Inject]
		private LocService Loc { get; set; } = default!;

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MixtureCompositionForm>(0);
			// When the URL omits the Id segment, the property keeps its default value and that is
			// forwarded unchanged.
			builder.AddComponentParameter(1, "Id", Id);
			builder.AddComponentParameter(2, "AddSubstanceMode", true);
			builder.CloseComponent();
		}
    }
}
