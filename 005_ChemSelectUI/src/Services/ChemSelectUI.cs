namespace ChemSelectUI.Services;

public class ChemSelectUI
{

}
