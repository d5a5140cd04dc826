/*
 * Links a mixture Guid to an H phrase id, with the phrase object optionally loaded.
 */
namespace ChemSelectLib.ViewModel;

public class Mixture_HPhraseViewModel
{
    public int Id { get; set; }
    public Guid MixtureId { get; set; }
    public string HPhraseId { get; set; } = string.Empty;
    public HPhraseViewModel? HPhrase { get; set; }
}
