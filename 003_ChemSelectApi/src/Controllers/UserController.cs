/*
 * Answers GET requests with the distinct user IDs found across substances, mixtures, suppliers and
 * use cases, queried through the injected database context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using ChemSelectAPI.Database;
using ChemSelectLib.DbModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;


namespace ChemSelectApi.Controllers
{
    [Route("api/v1/[controller]")]
    [ApiController]
    public class UserController : Controller
    {
        private readonly ChemSelectContext _context;
        private readonly ILogger<UserController> _logger;

    public UserController(ChemSelectContext context, ILogger<UserController> logger)
        {
            _context = context;
            _logger = logger;
        }

        [HttpGet]
        public ActionResult<IEnumerable<Guid>> Get()
        {
            var userIdsFromSubstances = _context.Substances.Select(x => x.UserId);
            var userIdsFromMixtures = _context.Mixtures.Select(x => x.UserId);
            var userIdsFromSuppliers = _context.Suppliers.Select(x => x.UserId);
            var userIdsFromUseCases = _context.UseCases.Select(x => x.UserId);

            // Union drops duplicates, so a user owning rows in several tables appears once.
            // Nothing is queried until ToList materialises the combined query.
            var combinedUserIds = userIdsFromSubstances
                .Union(userIdsFromMixtures)
                .Union(userIdsFromSuppliers)
                .Union(userIdsFromUseCases);

            // If all four tables are empty, the endpoint returns an empty list.
            return combinedUserIds.ToList();
        }
    }


}
