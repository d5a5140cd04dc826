/*
 * Data holder for one picklist entry with ids, an Order_ and an Evaluation integer, and nullable
 * text fields; the explicit constructor does nothing.
 */
namespace ChemSelectLib.ViewModel;

public class PicklistViewModel
{
    public PicklistViewModel()
    {
    }

    public int Id { get; set; }

    public int PicklistId { get; set; }
    public string? Picklist { get; set; }
    public string? Content { get; set; }
    public int Order_ { get; set; }
    public int Evaluation { get; set; }
    public string? IdLocalize { get; set; }
    public string? Remarks { get; set; }
}
