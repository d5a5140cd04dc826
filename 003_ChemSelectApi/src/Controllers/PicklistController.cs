/*
 * Serves picklist entries stored in a JSON file. Each request rereads and deserializes the whole
 * file, and the second action keeps only the entries whose picklist id equals the requested
 * numeric id.
 */
using ChemSelectLib.ViewModel;
using Microsoft.AspNetCore.Mvc;
using System.Text.Json;

namespace ChemSelectAPI.Controllers
{
  [Route("api/v1/[controller]")]
  [ApiController]
  public class PicklistController : Controller
  {

    [HttpGet]
    public ActionResult<IEnumerable<PicklistViewModel>> Get()
    {

      string PicklistJson = System.IO.File.ReadAllText(@"DataSource/BaseData/Picklist.json");
      if (PicklistJson != null)
      {
        List<PicklistViewModel> picklistJson = JsonSerializer.Deserialize<List<PicklistViewModel>>(PicklistJson);
        if (picklistJson != null)
        {
          return picklistJson;
        }
      }
      return new List<PicklistViewModel>();

    }

    [HttpGet("{id}")]
    public ActionResult<IEnumerable<PicklistViewModel>> GetByPicklistId(string id)
    {
      string picklistJson = System.IO.File.ReadAllText(@"DataSource/BaseData/Picklist.json");
      if (picklistJson != null)
      {
        var picklistDeserialized = JsonSerializer.Deserialize<List<PicklistViewModel>>(picklistJson);
        if (picklistDeserialized != null)
        {
          // The id is converted inside the filter, so it is never parsed when the list is empty;
          // otherwise a non-numeric id such as "abc" makes Convert.ToInt32 throw FormatException,
          // which propagates out of this action.
          return picklistDeserialized.Where(x => x.PicklistId == Convert.ToInt32(id)).ToList();
        }
      }
      return new List<PicklistViewModel>();
    }
  }
}
