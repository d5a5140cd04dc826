/*
 * Data holder for one list entry; List is an int, and every text field is nullable with no
 * default.
 */
namespace ChemSelectLib.ViewModel;

public class EdListViewModel
{
    public int List { get; set; }    
    public string? NameAndAbbreviation { get; set; }
    public string? CAS { get; set; }
    public string? EC { get; set; }
    public string? Health { get; set; }
    public string? Environment { get; set; }
}
