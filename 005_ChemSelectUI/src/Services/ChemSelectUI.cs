/*
 * Empty type whose assembly the localization service uses for resource lookup.
 */
namespace ChemSelectUI.Services;

public class ChemSelectUIMarker
{

}
