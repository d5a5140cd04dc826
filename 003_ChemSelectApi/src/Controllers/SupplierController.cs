/*
 * Exposes supplier records over REST through the injected database context. Callers can list all
 * suppliers or one user's suppliers (both sorted by SupplierName), fetch one by id, create or
 * update through PUT, and delete. Ids arrive as strings and are parsed into Guids inside each
 * action. A malformed id therefore throws a FormatException from the Guid constructor rather than
 * yielding a not-found result. PUT takes the record's identity from the body, not from the route.
 */
using ChemSelectAPI.Database;
using ChemSelectLib.DbModel;
using ChemSelectLib.ViewModel;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace ChemSelectAPI.Controllers
{
    [Route("api/v1/[controller]")]
    [ApiController]
    public class SupplierController : Controller
    {
        private readonly ChemSelectContext _context;
        private readonly ILogger<SupplierController> _logger;
        public SupplierController(ChemSelectContext context, ILogger<SupplierController> logger)
        {
            _context = context;
            _logger = logger;
        }

        // GET: api/Supplier
        [HttpGet]
        public ActionResult<IEnumerable<Supplier>> GetSupplier()
        {
            DbSet<Supplier>? suppliers = _context.Suppliers;
            if (suppliers is not null)
            {
                // Sorting happens in the query and ToList materialises it, so the caller gets a
                // finished list rather than a live query.
                return suppliers.OrderBy(x => x.SupplierName).ToList();
            }
            else
            {
                return new List<Supplier>();
            }
        }

        // GET: api/Supplier/user/5
        [HttpGet("User/{userId}")]
        public ActionResult<IEnumerable<Supplier>> GetSupplierByUser(string userId)
        {
            // A malformed userId throws here, before any query runs. Guid.Empty short-circuits to
            // an empty list.
            Guid id = new(userId);
            if (id == Guid.Empty)
            {
                return new List<Supplier>();
            }
            IQueryable<Supplier> dbSupplier = _context.Suppliers.Where(x => x.UserId == id);
            if (dbSupplier is not null)
            {
                return dbSupplier.OrderBy(x => x.SupplierName).ToList();
            }
            else
            {
                return new List<Supplier>();
            }
        }


        // GET api/<SupplierController>/5
        [HttpGet("{id}")]
        public ActionResult<Supplier> Get(string id)
        {
            DbSet<Supplier>? suppliers = _context.Suppliers;
            Guid guidId = Guid.NewGuid();
            if (suppliers is not null)
            {
                // Parsing throws on a malformed id. An unknown but well-formed id falls through to
                // NotFound.
                guidId = new(id);
                Supplier? dbSupplier = suppliers.FirstOrDefault(x => x.Id == guidId);
                if (dbSupplier is not null)
                {
                    return dbSupplier;
                }
            }
            return NotFound();
        }

        // PUT api/<SupplierController>/5
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(string id, [FromBody] SupplierViewModel? content)
        {
            // A null body skips to the 500 response at the end of the method.
            if (content != null)
            {
                try
                {
                    DbSet<Supplier>? suppliers = _context.Suppliers;
                    if (suppliers is not null)
                    {
                        // Upsert step: a match on content.Id updates the row in place, and no
                        // match falls through to creating a new one.
                        Supplier? supplier = suppliers.FirstOrDefault(x => x.Id == content.Id);
                        if (supplier is not null)
                        {
                            // Only the name and the three responsibility fields change; UserId
                            // keeps its stored value on update.
                            supplier.SupplierName = content.SupplierName;
                            supplier.ResponsibilitySocial = content.ResponsibilitySocial;
                            supplier.ResponsibilityWorker = content.ResponsibilityWorker;
                            supplier.ResponsibilityEnvironment = content.ResponsibilityEnvironment;
                            await _context.SaveChangesAsync();
                            return Ok();
                        }
                    }
                    // content.Id is not copied, so the new row's Id comes from whatever the model
                    // or database assigns, not from the request.
                    Supplier newSupplier = new()
                    {
                        SupplierName = content.SupplierName,
                        UserId = content.UserId,
                        ResponsibilityEnvironment = content.ResponsibilityEnvironment,
                        ResponsibilitySocial = content.ResponsibilitySocial,
                        ResponsibilityWorker = content.ResponsibilityWorker
                    };
                    _context.Add(newSupplier);
                    await _context.SaveChangesAsync();
                    return Ok();
                }
                catch (Exception ex)
                {
                    // Any exception from the lookup or the save becomes a 500 whose body carries
                    // the exception message.
                    _logger.LogError("Cannot store Supplier: " + ex.Message);
                    return StatusCode(500, new ErrorViewModel<string>("Cannot store Supplier: " + ex.Message));
                }
            }
            _logger.LogError("No content for supplier " + id);
            return StatusCode(500, new ErrorViewModel<string>("No content for supplier " + id));
        }

        // DELETE api/<SupplierController>/5
        [HttpDelete("{id}")]
        public void Delete(string id)
        {
            // A malformed id throws before the lookup. A well-formed id with no matching supplier
            // makes the call a silent no-op.
            Guid guidId = new(id);
            Supplier? supplier = _context.Suppliers?.Where(x => x.Id == guidId).FirstOrDefault();

            if (supplier is not null)
            {
                _context.Remove<Supplier>(supplier);
                _context.SaveChanges();
            }
        }
    }
}
